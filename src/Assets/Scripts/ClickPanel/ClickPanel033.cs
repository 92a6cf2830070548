/*
 * Spawns enemy prefabs at random spots as children of panel000 and sometimes adds one hidden
 * enemy. Awake loads the player data, clears old enemies and spawns a set. OnEnable reactivates
 * the enemy GameData holds for the map, destroys inactive children and respawns once only one
 * child is left. A hidden enemy's EnemyData is loaded from Resources and passed to GameData
 * together with enemy003Data.
 */
using UnityEngine;

public class ClickPanel033 : MonoBehaviour
{
    public GameObject mapsPanel;
    public GameObject panel000;
    /// <summary>
    /// The spawn count and local-position bounds are copied from Content's constants when the
    /// component is created.
    /// </summary>
    private int enemyCount = Content.MAP_ENEMY_COUNT;
    private int maxX = Content.MAP_MAX_X;
    private int minX = Content.MAP_MIN_X;
    private int maxY = Content.MAP_MAX_Y;
    private int minY = Content.MAP_MIN_Y;

    public enemy096 enemy001Prefab;
    public enemy097 enemy002Prefab;
    public enemy098 enemy003Prefab;
    /// <summary>
    /// Its level gates the hidden-enemy roll, and it is passed to GameData.UpdateEnemyData.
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
            // Each slot makes up to two separate int draws from 0 to enemyCount-1. With enemyCount
            // 10, enemy001 comes at 4/10. enemy002 needs a fresh draw of 0–6, so 6/10 × 7/10 =
            // 42%. enemy003 takes the remaining 18%.
            if (Random.Range(0, enemyCount) <= 3)
            {
                CreateNewEnemy001();
            }
            else if (Random.Range(0, enemyCount) <= 6)
            {
                CreateNewEnemy002();
            }
            else
            {
                CreateNewEnemy003();
            }
        }
        // The player must be at most 5 levels above enemy003Data: enemy 20 against player 25
        // passes, player 26 fails. hide must also reach a 0–1 roll, so hide 0.2 succeeds about 20%
        // of the time.
        if (player.hide > 0 && (enemy003Data.level-player.level )>= -5 && player.hide >= Random.Range(0f,1f))
        {//判断是否出现隐藏怪物
            CreateHideEnemy();
        }
        
    }

    private void CreateNewEnemy001()
    {//创建怪物1
        Component enemy1 = Instantiate(enemy001Prefab, panel000.transform.position, Quaternion.identity);
        enemy1.gameObject.transform.SetParent(panel000.transform);
        enemy1.gameObject.transform.localScale = new Vector3(1, 1, 1);
        // SetParent keeps world scale, so local scale is reset to 1. The int Random.Range gives x
        // from minX to maxX-1 and y likewise, with z fixed at 1.
        enemy1.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);
    }

    private void CreateNewEnemy002()
    {//创建怪物2
        Component enemy2 = Instantiate(enemy002Prefab, panel000.transform.position, Quaternion.identity);
        enemy2.gameObject.transform.SetParent(panel000.transform);
        enemy2.gameObject.transform.localScale = new Vector3(1, 1, 1);
        enemy2.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);
    }

    private void CreateNewEnemy003()
    {//创建怪物3
        Component enemy3 = Instantiate(enemy003Prefab, panel000.transform.position, Quaternion.identity);
        enemy3.gameObject.transform.SetParent(panel000.transform);
        enemy3.gameObject.transform.localScale = new Vector3(1, 1, 1);
        enemy3.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);

    }

    private void CreateHideEnemy()
    {//创建隐藏怪物
        // The float roll includes both ends. Up to 0.3 gives Enemy901 and up to 0.6 gives
        // Enemy902, otherwise Enemy903, about 30/30/40.
        float r = Random.Range(0, 1f);
        string path = "";
        if (r <= 0.3f)
        {
            path = "Enemy901";
            CreateNewEnemy901();
        }
        else if (r <= 0.6f)
        {
            path = "Enemy902";
            CreateNewEnemy902();
        }
        else
        {
            path = "Enemy903";
            CreateNewEnemy903();
        }
        EnemyData newEnemyData = Resources.Load<EnemyData>("Prefabs/EnemyData/" + path);
        GameData.Instance.UpdateEnemyData(newEnemyData, enemy003Data);
      
    }

    private void OnEnable()
    {
        GameObject go = GameData.Instance.GetCurrEnemyByMap();//判断是否有死亡的怪物
        if (go != null)
        {//将死亡的怪物复原到可以出现的状态
            go.gameObject.SetActive(true);
            GameData.Instance.SetCurrEnemyByMap(null);
        }
        int left = panel000.transform.childCount; // Destroy 到帧末才生效 , 自己数留下的子物体
        // Destroyed children stay in the hierarchy until frame end, so indices don't shift while
        // this loop runs.
        for (int i = 0; i < panel000.transform.childCount; i++)
        {
            if (panel000.transform.childCount == 0)
            {
                break;
            }
            if (!panel000.transform.GetChild(i).gameObject.activeSelf)
            {
                Destroy(panel000.transform.GetChild(i).gameObject);
                left--;
            }
        }

        // One remaining child, such as the MesText child that ClearEnemys spares, means every
        // enemy is gone, so a new set is spawned.
        if (left == 1)
        {
            CreateNewEnemys();
        }

    }

    private void ClearEnemys()
    {//清空所有的怪物
        for (int i = 0; i < panel000.transform.childCount; i++)
        {
            if (panel000.transform.childCount == 0)
            {
                break;
            }
            GameObject go = panel000.transform.GetChild(i).gameObject;
            // The child named MesText is kept. Every other child is destroyed at frame end, so the
            // index loop still visits each one.
            if (!"MesText".Equals(go.name))
            {
                Destroy(panel000.transform.GetChild(i).gameObject);
            }
        }
    }


    private void CreateNewEnemy901()
    {//创建怪物4
        Component enemy4 = Instantiate(enemy901Prefab, panel000.transform.position, Quaternion.identity);
        enemy4.gameObject.transform.SetParent(panel000.transform);
        enemy4.gameObject.transform.localScale = new Vector3(1, 1, 1);
        enemy4.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);
    }

    private void CreateNewEnemy902()
    {//创建怪物5
        Component enemy5 = Instantiate(enemy902Prefab, panel000.transform.position, Quaternion.identity);
        enemy5.gameObject.transform.SetParent(panel000.transform);
        enemy5.gameObject.transform.localScale = new Vector3(1, 1, 1);
        enemy5.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);

    }

    private void CreateNewEnemy903()
    {//创建怪物6
        Component enemy6 = Instantiate(enemy903Prefab, panel000.transform.position, Quaternion.identity);
        enemy6.gameObject.transform.SetParent(panel000.transform);
        enemy6.gameObject.transform.localScale = new Vector3(1, 1, 1);
        enemy6.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);

    }

    public void OnClickPanel000()
    {
        panel000.SetActive(false);
        mapsPanel.SetActive(false);
        // Once destruction completes, only any MesText child is left, so a later OnEnable counts
        // one child and spawns a fresh set.
        ClearEnemys();
    }
}
