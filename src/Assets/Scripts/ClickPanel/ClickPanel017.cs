/*
 * Fills panel000 with randomly placed enemies and restocks it when it empties. Awake fetches
 * player data, clears old children and spawns enemyCount enemies of two kinds, sometimes adding
 * one of three hidden visitors. OnEnable restores the enemy GameData holds for this map, destroys
 * children that are still inactive, and respawns when only one child is left. OnClickPanel000
 * hides both panels and clears every child except MesText.
 */
using UnityEngine;

public class ClickPanel017 : MonoBehaviour
{
    public GameObject mapsPanel;
    public GameObject panel000;
    /// <summary>
    /// Sets how many regular enemies spawn, and is also the exclusive upper bound of the roll that
    /// picks each one's kind.
    /// </summary>
    private int enemyCount = Content.MAP_ENEMY_COUNT;
    private int maxX = Content.MAP_MAX_X;
    private int minX = Content.MAP_MIN_X;
    private int maxY = Content.MAP_MAX_Y;
    private int minY = Content.MAP_MIN_Y;

    public enemy049 enemy001Prefab;
    public enemy050 enemy002Prefab;
    /// <summary>
    /// No prefab pairs with it. Its level gates the hidden spawn, and it is passed to
    /// GameData.UpdateEnemyData along with the visitor's data.
    /// </summary>
    public EnemyData enemy003Data;

    public enemy901 enemy901Prefab;
    public enemy902 enemy902Prefab;
    public enemy903 enemy903Prefab;

    public PlayerDataEntity player;

    private void Awake()
    {
        player = GameData.Instance.GetPlayerData();
        ClearEnemys();
        CreateNewEnemys();
    }

    private void CreateNewEnemys()
    {
        for (int i = 0; i < enemyCount; i++)
        {
            // num runs from 0 to enemyCount - 1. With a count of 10, values 0–7 give the first
            // kind and 8–9 the second; a count of 8 or less never yields the second kind.
            int num = UnityEngine.Random.Range(0, enemyCount);
            if (num <= 7)
            {
                CreateNewEnemy001();
            }
            else
            {
                CreateNewEnemy002();
            }
        }
        // Needs three things: a positive hide, the player at most five levels above enemy003Data,
        // and hide at least a 0–1 roll. For example, with data level 16, player level 21 gives -5
        // and passes, but 22 fails. A hide of 0.4 passes the roll about 40% of the time.
        if (player.hide > 0 && enemy003Data.level - player.level >= -5 &&
            player.hide >= UnityEngine.Random.Range(0f, 1f))
        {
            CreateHideEnemy();
        }
    }

    private void CreateNewEnemy001()
    {
        //脫隊插入一個new item
        var item = Instantiate<enemy049>(enemy001Prefab, panel000.transform.position, Quaternion.identity);
        item.gameObject.transform.SetParent(panel000.transform);
        // SetParent keeps the world transform, which alters local scale to cancel the parent's.
        // Resetting it makes the enemy follow the panel's scale.
        item.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        // Integer Range excludes the top value, so x falls in minX to maxX - 1 and y in minY to
        // maxY - 1.
        item.gameObject.transform.localPosition = new Vector3(
            UnityEngine.Random.Range(minX, maxX), UnityEngine.Random.Range(minY, maxY), 1f);
    }

    private void CreateNewEnemy002()
    {
        //脫隊插入一個new item
        var item = Instantiate<enemy050>(enemy002Prefab, panel000.transform.position, Quaternion.identity);
        item.gameObject.transform.SetParent(panel000.transform);
        item.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        item.gameObject.transform.localPosition = new Vector3(
            UnityEngine.Random.Range(minX, maxX), UnityEngine.Random.Range(minY, maxY), 1f);
    }

    private void CreateHideEnemy()
    {
        // The thresholds give roughly 30% Enemy901, 30% Enemy902 and 40% Enemy903. Every branch
        // sets name, so the matching data asset loads below.
        float v = UnityEngine.Random.Range(0, 1f);
        string name = "";
        //0.5-0.2=0.3,0.3
        //0.5-0.15=0.35,0.6
        //0.5-0.1=0.4,1
        if (v <= 0.3f)
        {
            name = "Enemy901";
            CreateNewEnemy901();
        }
        else if (v <= 0.6f)
        {
            name = "Enemy902";
            CreateNewEnemy902();
        }
        else
        {
            name = "Enemy903";
            CreateNewEnemy903();
        }
        var enemyData = Resources.Load<EnemyData>("Prefabs/EnemyData/" + name);
        GameData.Instance.UpdateEnemyData(enemyData, enemy003Data);
    }

    private void OnEnable()
    {
        // Reactivated before the sweep so it counts as active and survives. Clearing the reference
        // keeps it from being restored again.
        var obj = GameData.Instance.GetCurrEnemyByMap();
        if (obj != null)
        {
            obj.gameObject.SetActive(true);
            GameData.Instance.SetCurrEnemyByMap(null);
        }
        //移除掉已不使用了的enemy
        int left = panel000.transform.childCount; // Destroy 到帧末才生效 , 自己数留下的子物体
        // Indexing by i stays valid because destroyed children stay in the hierarchy until the end
        // of the frame.
        for (int i = 0; i < panel000.transform.childCount; i++)
        {
            if (panel000.transform.childCount == 0)
            {
                break;
            }
            var item = panel000.transform.GetChild(i).gameObject;
            if (!item.activeSelf)
            {
                Destroy(item.gameObject);
                left--;
            }
        }

        if (left == 1)
        {//只有一個顯示訊息用的預設值
            CreateNewEnemys();
        }
    }

    private void ClearEnemys()
    {
        //移除掉已不使用了的enemy
        for (int i = 0; i < panel000.transform.childCount; i++)
        {
            if (panel000.transform.childCount == 0)
            {
                break;
            }
            var item = panel000.transform.GetChild(i).gameObject;
            // Only MesText is spared, so after a clear the single child left is the one OnEnable's
            // left == 1 test expects.
            if (!"MesText".Equals(item.name))
            {
                Destroy(panel000.transform.GetChild(i).gameObject);
            }
        }
    }

    private void CreateNewEnemy901()
    {
        //脫隊插入一個new item
        var item = Instantiate<enemy901>(enemy901Prefab, panel000.transform.position, Quaternion.identity);
        item.gameObject.transform.SetParent(panel000.transform);
        item.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        item.gameObject.transform.localPosition = new Vector3(
            UnityEngine.Random.Range(minX, maxX), UnityEngine.Random.Range(minY, maxY), 1f);
    }

    private void CreateNewEnemy902()
    {
        //脫隊插入一個new item
        var item = Instantiate<enemy902>(enemy902Prefab, panel000.transform.position, Quaternion.identity);
        item.gameObject.transform.SetParent(panel000.transform);
        item.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        item.gameObject.transform.localPosition = new Vector3(
            UnityEngine.Random.Range(minX, maxX), UnityEngine.Random.Range(minY, maxY), 1f);
    }

    private void CreateNewEnemy903()
    {
        //脫隊插入一個new item
        var item = Instantiate<enemy903>(enemy903Prefab, panel000.transform.position, Quaternion.identity);
        item.gameObject.transform.SetParent(panel000.transform);
        item.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        item.gameObject.transform.localPosition = new Vector3(
            UnityEngine.Random.Range(minX, maxX), UnityEngine.Random.Range(minY, maxY), 1f);
    }


    public void OnClickPanel000()
    {
        panel000.SetActive(false);
        this.mapsPanel.SetActive(false);
        ClearEnemys();
    }
}
