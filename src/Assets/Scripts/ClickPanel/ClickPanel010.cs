/*
 * Spawns a random group of enemy objects under panel000 and refreshes it after fights. Awake loads
 * the player record from GameData, clears panel000's children except MesText, and calls
 * CreateNewEnemys. CreateNewEnemys places enemyCount regular enemies and may add one hide enemy
 * from the 901–903 set. OnEnable reactivates the GameObject that GameData.GetCurrEnemyByMap
 * returns, destroys inactive children, and spawns a new group when a single child remains.
 * OnClickPanel000 hides both panels and clears the children.
 */
using UnityEngine;

public class ClickPanel010 : MonoBehaviour
{
    public GameObject mapsPanel;
    public GameObject panel000;

    public enemy028 enemy001Prefab;
    public enemy029 enemy002Prefab;
    public enemy030 enemy003Prefab;
    /// <summary>
    /// Its level gates the hide-enemy roll: the player may be at most 5 levels above it, so enemy
    /// level 10 allows player level 15 but not 16. It is also handed to GameData.UpdateEnemyData
    /// with the loaded hide-enemy data.
    /// </summary>
    public EnemyData enemy003Data;

    /// <summary>
    /// These values are copied from Content when the component is created. Positions use the int
    /// Random.Range, whose max is exclusive, so minX 0 and maxX 5 give x values 0 to 4.
    /// </summary>
    private int enemyCount = Content.MAP_ENEMY_COUNT;
    private int maxX = Content.MAP_MAX_X;
    private int minX = Content.MAP_MIN_X;
    private int maxY = Content.MAP_MAX_Y;
    private int minY = Content.MAP_MIN_Y;
    public enemy901 enemy901Prefab;
    public enemy902 enemy902Prefab;
    public enemy903 enemy903Prefab;
    /// <summary>
    /// Overwritten in Awake with GameData's player record, which replaces any value set in the
    /// Inspector.
    /// </summary>
    public PlayerDataEntity player;

    private void Awake()
    {
        player = GameData.Instance.GetPlayerData();
        ClearEnemys();
        CreateNewEnemys();
    }

    /// <summary>
    /// Each of the enemyCount spawns draws an int in [0, enemyCount). A value of 3 or less picks
    /// prefab 001; otherwise a second, independent draw of 6 or less picks 002, and anything else
    /// picks 003. With enemyCount 10 that gives 0.4 for 001, 0.6 × 0.7 = 0.42 for 002 and 0.18 for
    /// 003. With enemyCount 4 or less, every spawn is 001.
    /// </summary>
    private void CreateNewEnemys()
    {
        for (int i = 0; i < enemyCount; i++)
        {
            if (UnityEngine.Random.Range(0, enemyCount) <= 3)
            {
                CreateNewEnemy001();
            }
            else if (UnityEngine.Random.Range(0, enemyCount) <= 6)
            {
                CreateNewEnemy002();
            }
            else
            {
                CreateNewEnemy003();
            }
        }
        // hide works as a chance: it must be at least a float drawn from [0, 1] inclusive, so 0.25
        // passes about a quarter of the time and 1 always passes. Short-circuiting skips the draw
        // when an earlier test fails.
        if (player.hide > 0 && (enemy003Data.level - player.level >= -5) && player.hide >= UnityEngine.Random.Range(0.0f, 1.0f))
        {
            CreateHideEnemy();
        }
    }

    /// <summary>
    /// SetParent keeps the world transform by default, so the localScale and localPosition set
    /// afterwards fix the final place inside the panel. Every CreateNewEnemy method repeats these
    /// steps.
    /// </summary>
    private void CreateNewEnemy001()
    {
        // 选择预制体
        var go = Instantiate(enemy001Prefab, panel000.transform.position, Quaternion.identity);
        // 选择父物体
        go.gameObject.transform.SetParent(panel000.gameObject.transform);
        // 设置默认缩放
        go.gameObject.transform.localScale = new Vector3(1, 1, 1);
        // 设置默认位置
        go.gameObject.transform.localPosition = new Vector3(UnityEngine.Random.Range(minX, maxX), UnityEngine.Random.Range(minY, maxY), 1);
    }

    private void CreateNewEnemy002()
    {
        // 选择预制体
        var go = Instantiate(enemy002Prefab, panel000.transform.position, Quaternion.identity);
        // 选择父物体
        go.gameObject.transform.SetParent(panel000.gameObject.transform);
        // 设置默认缩放
        go.gameObject.transform.localScale = new Vector3(1, 1, 1);
        // 设置默认位置
        go.gameObject.transform.localPosition = new Vector3(UnityEngine.Random.Range(minX, maxX), UnityEngine.Random.Range(minY, maxY), 1);
    }

    private void CreateNewEnemy003()
    {
        // 选择预制体
        var go = Instantiate(enemy003Prefab, panel000.transform.position, Quaternion.identity);
        // 选择父物体
        go.gameObject.transform.SetParent(panel000.gameObject.transform);
        // 设置默认缩放
        go.gameObject.transform.localScale = new Vector3(1, 1, 1);
        // 设置默认位置
        go.gameObject.transform.localPosition = new Vector3(UnityEngine.Random.Range(minX, maxX), UnityEngine.Random.Range(minY, maxY), 1);
    }

    /// <summary>
    /// One float draw picks the variant, for example 0.45 gives 902. resourceName mirrors that
    /// choice so the matching EnemyData asset is loaded. Resources.Load returns null if no asset
    /// exists at that path, and the result is passed on unchanged.
    /// </summary>
    private void CreateHideEnemy()
    {
        float random = UnityEngine.Random.Range(0.0f, 1.0f);
        string resourceName = "";
        if (random <= 0.3f)
        {
            // 新生成0.3概率
            resourceName = "Enemy901";
            CreateNewEnemy901();
        }
        else if (random <= 0.6f)
        {
            // 合作生成0.3概率
            resourceName = "Enemy902";
            CreateNewEnemy902();
        }
        else
        {
            // 争夺生成0.4概率
            resourceName = "Enemy903";
            CreateNewEnemy903();
        }
        EnemyData enemyData = Resources.Load<EnemyData>("Prefabs/EnemyData/" + resourceName);


        GameData.Instance.UpdateEnemyData(enemyData, enemy003Data);
    }

    void OnEnable()
    {
        GameObject go = GameData.Instance.GetCurrEnemyByMap();
        if (go != null)
        {
            go.gameObject.SetActive(true);
            GameData.Instance.SetCurrEnemyByMap(null);
        }
        // 删除正在战斗的
        int left = panel000.transform.childCount; // Destroy 到帧末才生效 , 自己数留下的子物体
        // Destroy is deferred, so child indices do not shift during the loop and each child is
        // checked once. Inactive children are queued for destruction and subtracted from left.
        for (int i = 0; i < panel000.transform.childCount; i++)
        {
            if (panel000.transform.childCount == 0) break;
            if (!panel000.transform.GetChild(i).gameObject.activeSelf)
            {
                Destroy(panel000.transform.GetChild(i).gameObject);
                left--;
            }
        }
        // A value of 1 means a single child survives, such as MesText kept by ClearEnemys. The new
        // group is added while the queued children still exist this frame.
        if (left == 1)
        {
            // 重新创建
            CreateNewEnemys();
        }
    }

    /// <summary>
    /// Queues every child except one named exactly MesText. Deferred destruction keeps indices
    /// stable for the upward loop.
    /// </summary>
    private void ClearEnemys()
    {
        // 删除所有机甲
        for (int i = 0; i < panel000.transform.childCount; i++)
        {
            if (panel000.transform.childCount == 0) break;
            GameObject gameObject = panel000.transform.GetChild(i).gameObject;
            if ("MesText".Equals(gameObject.name))
            {
                continue;
            }
            Destroy(panel000.transform.GetChild(i).gameObject);
        }
    }
    private void CreateNewEnemy901()
    {
        // 选择预制体
        var go = Instantiate(enemy901Prefab, panel000.transform.position, Quaternion.identity);
        // 选择父物体
        go.gameObject.transform.SetParent(panel000.gameObject.transform);
        // 设置默认缩放
        go.gameObject.transform.localScale = new Vector3(1, 1, 1);
        // 设置默认位置
        go.gameObject.transform.localPosition = new Vector3(UnityEngine.Random.Range(minX, maxX), UnityEngine.Random.Range(minY, maxY), 1);
    }

    private void CreateNewEnemy902()
    {
        // 选择预制体
        var go = Instantiate(enemy902Prefab, panel000.transform.position, Quaternion.identity);
        // 选择父物体
        go.gameObject.transform.SetParent(panel000.gameObject.transform);
        // 设置默认缩放
        go.gameObject.transform.localScale = new Vector3(1, 1, 1);
        // 设置默认位置
        go.gameObject.transform.localPosition = new Vector3(UnityEngine.Random.Range(minX, maxX), UnityEngine.Random.Range(minY, maxY), 1);
    }

    private void CreateNewEnemy903()
    {
        // 选择预制体
        var go = Instantiate(enemy903Prefab, panel000.transform.position, Quaternion.identity);
        // 选择父物体
        go.gameObject.transform.SetParent(panel000.gameObject.transform);
        // 设置默认缩放
        go.gameObject.transform.localScale = new Vector3(1, 1, 1);
        // 设置默认位置
        go.gameObject.transform.localPosition = new Vector3(UnityEngine.Random.Range(minX, maxX), UnityEngine.Random.Range(minY, maxY), 1);
    }

    /// <summary>
    /// ClearEnemys runs after both panels are hidden, and the queued children are gone by the next
    /// frame.
    /// </summary>
    public void OnClickPanel000()
    {
        panel000.SetActive(false);
        mapsPanel.SetActive(false);
        ClearEnemys();
    }
}
