/*
 * Keeps panel000 populated with randomly placed enemies while the panel is toggled. Awake removes
 * leftover children and spawns a first wave. On each later enable, the enemy GameData holds for
 * the map is shown again, deactivated children are destroyed, and a fresh wave is spawned when
 * exactly one child is left. Each wave has a fixed number of regular enemies from three prefabs
 * and may add one extra enemy from three more, gated by the player's hide value and level.
 * OnClickPanel000 hides both panels and clears the container.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ClickPanel031 : MonoBehaviour
{

    public GameObject mapsPanel;
    public GameObject panel000;

    public enemy090 enemy001Prefab;
    public enemy091 enemy002Prefab;
    public enemy092 enemy003Prefab;
    /// <summary>
    /// Its level decides whether the extra enemy may appear, and it goes to GameData with the extra
    /// enemy's loaded data.
    /// </summary>
    public EnemyData enemy003Data;

    public enemy901 enemy901Prefab;
    public enemy902 enemy902Prefab;
    public enemy903 enemy903Prefab;

    public PlayerDataEntity player;

    /// <summary>
    /// Taken from Content when the component is built; X and Y pairs bound where enemies are placed
    /// locally.
    /// </summary>
    int enemyCount = Content.MAP_ENEMY_COUNT;
    int maxX = Content.MAP_MAX_X;
    int minX = Content.MAP_MIN_X;
    int maxY = Content.MAP_MAX_Y;
    int minY = Content.MAP_MIN_Y;

    void Awake()
    {
        player = GameData.Instance.GetPlayerData();

        ClearEnemys();
        CreateNewEnemys();
    }

    void CreateNewEnemys()
    {

 

        for (int i = 0; i < enemyCount; i++)
        {
            // Separate draws in [0, enemyCount): with a count of 10, 0.4 of spawns are type 001,
            // 0.6 * 0.7 = 0.42 are type 002, and 0.18 are type 003.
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

        // The extra enemy requires hide above zero, a player within five levels above
        // enemy003Data, and a roll in [0, 1] at most hide; a hide of 0.1 passes about one time in
        // ten, and 1 or more always passes.
        if(player.hide > 0 && (enemy003Data.level - player.level >= -5) && (player.hide >= Random.Range(0f, 1f)))
        {
            CreateHideEnemy();
        }
    }

    void CreateNewEnemy001()
    {
        var obj = Instantiate(enemy001Prefab, panel000.transform.position, Quaternion.identity);
        obj.gameObject.transform.SetParent(panel000.transform);
        // SetParent preserves world scale by default, which can change local scale, so it is reset
        // to 1.
        obj.gameObject.transform.localScale = new Vector3(1, 1, 1);
        // The maximum of the integer Range is excluded: X in [minX, maxX-1], Y in [minY, maxY-1],
        // z fixed at 1.
        obj.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);
    }

    void CreateNewEnemy002()
    {
        var obj = Instantiate(enemy002Prefab, panel000.transform.position, Quaternion.identity);
        obj.gameObject.transform.SetParent(panel000.transform);
        obj.gameObject.transform.localScale = new Vector3(1, 1, 1);
        obj.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);
    }


    void CreateNewEnemy003()
    {
        var obj = Instantiate(enemy003Prefab, panel000.transform.position, Quaternion.identity);
        obj.gameObject.transform.SetParent(panel000.transform);
        obj.gameObject.transform.localScale = new Vector3(1, 1, 1);
        obj.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);
    }

    void CreateHideEnemy()
    {

        var randomNum = Random.Range(0f, 1f);
        string enemyName = "";
        // Up to 0.3 gives 901, up to 0.6 gives 902, otherwise 903, so the odds are about 30/30/40.
        if (randomNum <= 0.3)
        {
            enemyName = "Enemy901";
            CreateNewEnemy901();
        }
        else if (randomNum <= 0.6)
        {
            enemyName = "Enemy902";
            CreateNewEnemy902();
        }
        else
        {

            enemyName = "Enemy903";
            CreateNewEnemy903();
        }

        // Resolved from Resources by name, so each of the three names needs an EnemyData asset at
        // this path.
        var enemyData = Resources.Load<EnemyData>("Prefabs/EnemyData/" + enemyName);
        GameData.Instance.UpdateEnemyData(enemyData, enemy003Data);
    }


    /// <summary>
    /// Awake has run before the first enable, so the first wave is counted here too.
    /// </summary>
    void OnEnable()
    {
        // Restoring the stored enemy and clearing the slot before counting makes it one of the
        // remaining children.
        var obj = GameData.Instance.GetCurrEnemyByMap();
        if (obj != null)
        {
            obj.gameObject.SetActive(true);
            GameData.Instance.SetCurrEnemyByMap(null);
        }

      

        int left = panel000.transform.childCount; // Destroy 到帧末才生效 , 自己数留下的子物体
        for (int i = 0; i < panel000.transform.childCount; i++)
        {

            if (panel000.transform.childCount == 0)
                break;

            // Destroys only deactivated children; the index stays valid because the child list
            // does not shrink in this loop.
            if (!panel000.transform.GetChild(i).gameObject.activeSelf)
            {
                Destroy(panel000.transform.GetChild(i).gameObject);
                left--;
            }
        }

        // Exactly one leftover child spawns a new wave; any other count spawns nothing.
        if (left == 1)
        {
            CreateNewEnemys();
        }



    }




    /// <summary>
    /// Destroys each child not named MesText; destruction is deferred, so indexing still walks
    /// every child.
    /// </summary>
    void ClearEnemys()
    {

        for (int i = 0; i < panel000.transform.childCount; i++)
        {

            if (panel000.transform.childCount == 0)
                break;

            var obj = panel000.transform.GetChild(i).gameObject;
            if (!"MesText".Equals(obj.name))
            {

                Destroy(panel000.transform.GetChild(i).gameObject);
            }
        }

    }
    void CreateNewEnemy901()
    {
        var obj = Instantiate(enemy901Prefab, panel000.transform.position, Quaternion.identity);
        obj.gameObject.transform.SetParent(panel000.transform);
        obj.gameObject.transform.localScale = new Vector3(1, 1, 1);
        obj.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);
    }

    void CreateNewEnemy902()
    {
        var obj = Instantiate(enemy902Prefab, panel000.transform.position, Quaternion.identity);
        obj.gameObject.transform.SetParent(panel000.transform);
        obj.gameObject.transform.localScale = new Vector3(1, 1, 1);
        obj.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);
    }

    void CreateNewEnemy903()
    {
        var obj = Instantiate(enemy903Prefab, panel000.transform.position, Quaternion.identity);
        obj.gameObject.transform.SetParent(panel000.transform);
        obj.gameObject.transform.localScale = new Vector3(1, 1, 1);
        obj.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);
    }

    /// <summary>
    /// Hides the panels, then clears; Destroy works on inactive objects, so no enemy survives to
    /// the next enable.
    /// </summary>
    public void OnClickPanel000()
    {
        panel000.SetActive(false);
        mapsPanel.SetActive(false);
        ClearEnemys();
    }


}
