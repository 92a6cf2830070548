/*
 * Spawns randomly chosen enemy prefabs at random spots inside panel000 and refills the panel when
 * it runs low. Awake clears old children and calls CreateNewEnemys, which places enemyCount
 * regular enemies and may add one hidden enemy through CreateHideEnemy. OnEnable restores the map
 * enemy that GameData holds, destroys inactive children and respawns when one child is left.
 * OnClickPanel000 hides both panels and clears the enemies.
 */
using UnityEngine;

public class ClickPanel021 : MonoBehaviour
{

    public GameObject mapsPanel;

    public GameObject panel000;

    public enemy060 enemy001Prefab;

    public enemy061 enemy002Prefab;

    public enemy062 enemy003Prefab;

    /// <summary>
    /// Its level gates the hidden-enemy roll in CreateNewEnemys, and it is passed to
    /// GameData.UpdateEnemyData together with the loaded hidden-enemy data.
    /// </summary>
    public EnemyData enemy003Data;

    public enemy901 enemy901Prefab; //隐藏敌人1

    public enemy902 enemy902Prefab; //隐藏敌人2

    public enemy903 enemy903Prefab; //隐藏敌人3

    public PlayerDataEntity player;

    /// <summary>
    /// Number of regular enemies per fill, and also the exclusive upper bound of each type roll.
    /// </summary>
    private int enemyCount = Content.MAP_ENEMY_COUNT; //常规敌人个数

    /// <summary>
    /// The four bounds go to the int overload of Random.Range, so spawn coordinates are whole
    /// numbers from min up to max minus one, in panel000's local space.
    /// </summary>
    private int maxX = Content.MAP_MAX_X; //X轴最大范围

    private int minX = Content.MAP_MIN_X; //X轴最小范围

    private int maxY = Content.MAP_MAX_Y; //Y轴最大范围

    private int minY = Content.MAP_MIN_Y; //Y轴最小范围

    void Awake() {
        player = GameData.Instance.GetPlayerData();
        ClearEnemys();
        CreateNewEnemys();
    }

    //创建敌人
    private void CreateNewEnemys()
    {
        for (int i = 0; i < enemyCount; i++)
        {
            // Each slot draws an int in [0, enemyCount). With enemyCount 10, draws 0–3 pick the
            // first prefab (40%). Otherwise a fresh draw of 0–6 picks the second (0.6 × 0.7 =
            // 42%), and the rest get the third (18%).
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
        // A hidden enemy needs hide above 0 and a player no more than 5 levels above enemy003Data
        // (enemy level 20 allows player level 25 but not 26). It also needs hide to be at least a
        // float drawn from [0, 1], so hide acts as a chance and 1 or more always passes.
        if (player.hide > 0 && (enemy003Data.level - player.level) >= -5 && player.hide >= Random.Range(0f, 1f))
        {
            CreateHideEnemy();
        }
    }

    //随机出敌人1
    private void CreateNewEnemy001()
    {
        // SetParent keeps the world transform, so the local scale is reset to 1 and the local
        // position is rerolled inside the map bounds at z 1.
        var newObject = Instantiate(enemy001Prefab, panel000.transform.position, Quaternion.identity);
        newObject.gameObject.transform.SetParent(panel000.transform);
        newObject.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        newObject.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1f);
    }

    //随机出敌人2
    private void CreateNewEnemy002()
    {
        var newObject = Instantiate(enemy002Prefab, panel000.transform.position, Quaternion.identity);
        newObject.gameObject.transform.SetParent(panel000.transform);
        newObject.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        newObject.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1f);
    }

    //随机出敌人3
    private void CreateNewEnemy003()
    {
        var newObject = Instantiate(enemy003Prefab, panel000.transform.position, Quaternion.identity);
        newObject.gameObject.transform.SetParent(panel000.transform);
        newObject.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        newObject.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1f);
    }

    //随机出隐藏敌人
    private void CreateHideEnemy() {
        // The thresholds split the draw about 30% / 30% / 40% across the three hidden enemies, and
        // str names the matching EnemyData asset.
        float random = Random.Range(0f, 1f);
        var str = "";
        if (random <= 0.3f) {
            str = "Enemy901";
            CreateNewEnemy901();
        } else if (random <= 0.6f) {
            str = "Enemy902";
            CreateNewEnemy902();
        } else {
            str = "Enemy903";
            CreateNewEnemy903();
        }
        // Resources.Load returns null when no asset exists at Prefabs/EnemyData/Enemy90x, and that
        // null would then be passed on.
        EnemyData ed = Resources.Load<EnemyData>("Prefabs/EnemyData/" + str);
        GameData.Instance.UpdateEnemyData(ed, enemy003Data);
    }

    void OnEnable() {
        // Shows the stored map enemy again and clears the reference, so it is restored only once.
        var enemy = GameData.Instance.GetCurrEnemyByMap();
        if (enemy != null) {
            enemy.gameObject.SetActive(true);
            GameData.Instance.SetCurrEnemyByMap(null);
        }
        int left = panel000.transform.childCount; // Destroy 到帧末才生效 , 自己数留下的子物体
        for (int i = 0; i < panel000.transform.childCount; i++)
        {
            if (panel000.transform.childCount == 0)
            {
                break;
            }
            if (panel000.transform.GetChild(i).gameObject.activeSelf == false)
            {
                Destroy(panel000.transform.GetChild(i).gameObject);
                left--;

            }
        }
        // Respawns only when exactly one active child remains. ClearEnemys spares a child named
        // MesText, so a panel holding just that child counts as one.
        if (left == 1) {
            CreateNewEnemys();
        }
    }

    private void ClearEnemys() {
        // Deferred Destroy leaves childCount and the indices unchanged during the loop, so every
        // child is visited. Only a child named exactly MesText is kept.
        for (int i = 0; i < panel000.transform.childCount; i++)
        {
            if (panel000.transform.childCount == 0)
            {
                break;
            }
            var obj = panel000.transform.GetChild(i).gameObject;
            if (!"MesText".Equals(obj.name))
            {
                Destroy(panel000.transform.GetChild(i).gameObject);

            }
        }
    }

    private void CreateNewEnemy901()
    {
        var newObject = Instantiate(enemy901Prefab, panel000.transform.position, Quaternion.identity);
        newObject.gameObject.transform.SetParent(panel000.transform);
        newObject.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        newObject.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1f);
    }

    //随机出隐藏敌人2
    private void CreateNewEnemy902()
    {
        var newObject = Instantiate(enemy902Prefab, panel000.transform.position, Quaternion.identity);
        newObject.gameObject.transform.SetParent(panel000.transform);
        newObject.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        newObject.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1f);
    }

    //随机出隐藏敌人3
    private void CreateNewEnemy903()
    {
        var newObject = Instantiate(enemy903Prefab, panel000.transform.position, Quaternion.identity);
        newObject.gameObject.transform.SetParent(panel000.transform);
        newObject.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        newObject.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1f);
    }

    public void OnClickPanel000()
    {
        // Deactivating first does not stop ClearEnemys from destroying the children. A new fill
        // happens only through Awake or OnEnable.
        panel000.SetActive(false);
        mapsPanel.SetActive(false);
        ClearEnemys();
    }

}
