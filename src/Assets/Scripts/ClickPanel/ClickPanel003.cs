/*
 * Fills panel000 with randomly chosen enemy instances and refreshes them on re-enable. Awake
 * fetches the player record, removes every child except MesText, and spawns enemyCount regular
 * enemies, sometimes followed by one hidden enemy whose data goes to GameData. OnEnable
 * reactivates the enemy GameData holds for the map, removes inactive children, and spawns again
 * when one child is left. OnClickPanel000 hides both panels and clears the enemies.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClickPanel003 : MonoBehaviour
{
    /// <summary>
    /// Sets how many regular enemies each wave spawns, and is also the exclusive upper bound of the
    /// type draws.
    /// </summary>
    private int enemyCount = Content.MAP_ENEMY_COUNT;

    public GameObject mapsPanel;
    public GameObject panel000;

    /// <summary>
    /// Spawn coordinates are integers drawn in [min, max) because Random.Range excludes its
    /// maximum.
    /// </summary>
    private int maxX = Content.MAP_MAX_X;
    private int minX = Content.MAP_MIN_X;
    private int maxY = Content.MAP_MAX_Y;
    private int minY = Content.MAP_MIN_Y;
    public enemy007 enemy001Prefab;
    public enemy008 enemy002Prefab;
    public enemy009 enemy003Prefab;
    /// <summary>
    /// Its level is used in the hidden-enemy check, and it is handed to GameData.UpdateEnemyData.
    /// </summary>
    public EnemyData enemy003Data;
    public enemy901 enemy901Prefab;
    public enemy902 enemy902Prefab;
    public enemy903 enemy903Prefab;

    public PlayerDataEntity player;

    void Awake()
    {
        // Has to precede CreateNewEnemys, which reads player.hide and player.level.
        player = GameData.Instance.GetPlayerData();
        ClearEnemys();
        CreateNewEnemys();
    }

    private void CreateNewEnemys()
    {
        // Each pass makes a fresh draw for the first test, and another for the second. With
        // enemyCount 10: 0–3 (4 in 10) spawns the first prefab; otherwise 0–6 on a new draw (7 in
        // 10) spawns the second, and the third takes the rest.
        for (var i = 0; i < enemyCount; i++)
            if (Random.Range(0, enemyCount) <= 3)
                CreateNewEnemy001();
            else if (Random.Range(0, enemyCount) <= 6)
                CreateNewEnemy002();
            else
                CreateNewEnemy003();
        // Adds one hidden enemy at most. player.hide is treated as a chance against a float in [0,
        // 1], so 0.1 passes roughly one time in ten, and the player may outlevel enemy003Data by
        // no more than 5.
        if (player.hide > 0 && enemy003Data.level - player.level >= -5 && player.hide >= Random.Range(0.0f, 1.0f))
            CreateHideEnemy();
    }


    private void CreateNewEnemy001()
    {
        var e = Instantiate(enemy001Prefab, panel000.transform.position, Quaternion.identity);
        e.gameObject.transform.SetParent(panel000.transform);
        e.gameObject.transform.localScale = new Vector3(1, 1, 1);
        e.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);
    }

    private void CreateNewEnemy002()
    {
        var e = Instantiate(enemy002Prefab, panel000.transform.position, Quaternion.identity);
        e.gameObject.transform.SetParent(panel000.transform);
        e.gameObject.transform.localScale = new Vector3(1, 1, 1);
        e.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);
    }

    private void CreateNewEnemy003()
    {
        var e = Instantiate(enemy003Prefab, panel000.transform.position, Quaternion.identity);
        e.gameObject.transform.SetParent(panel000.transform);
        e.gameObject.transform.localScale = new Vector3(1, 1, 1);
        e.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);
    }

    private void CreateHideEnemy()
    {
        // Values up to 0.3 choose Enemy901, up to 0.6 choose Enemy902, and anything higher chooses
        // Enemy903.
        var hide = Random.Range(0.0f, 1.0f);
        var name = "";
        if (hide <= 0.3f)
        {
            name = "Enemy901";
            CreateNewEnemy901();
        }
        else if (hide <= 0.6f)
        {
            name = "Enemy902";
            CreateNewEnemy902();
        }
        else
        {
            name = "Enemy903";
            CreateNewEnemy903();
        }

        // The name is also the asset path suffix, so Resources must hold EnemyData assets named
        // exactly Enemy901 to Enemy903.
        var ed = Resources.Load<EnemyData>("Prefabs/EnemyData/" + name);
        GameData.Instance.UpdateEnemyData(ed, enemy003Data);
    }


    private void OnEnable()
    {
        var currEnemy = GameData.Instance.GetCurrEnemyByMap();

        // The reactivated enemy counts as active, so the sweep below keeps it; the map slot is
        // then reset.
        if (currEnemy != null)
        {
            currEnemy.gameObject.SetActive(true);
            GameData.Instance.SetCurrEnemyByMap(null);
        }


        var left = panel000.transform.childCount; // Destroy 到帧末才生效 , 自己数留下的子物体
        // Objects queued by Destroy remain children until frame end, so the index walk is not
        // disturbed.
        for (var i = 0; i < panel000.transform.childCount; i++)
        {
            if (panel000.transform.childCount == 0)
                break;
            if (!panel000.transform.GetChild(i).gameObject.activeSelf)
            {
                Destroy(panel000.transform.GetChild(i).gameObject);
                left--;
            }
        }

        // Once only one child is left, every other child was inactive, so a new wave is spawned.
        if (left == 1) CreateNewEnemys();
    }


    private void ClearEnemys()
    {
        // Every child other than MesText is queued for destruction; the deferral keeps the indexes
        // stable.
        for (var i = 0; i < panel000.transform.childCount; i++)
        {
            if (panel000.transform.childCount == 0)
                break;
            var mess = panel000.transform.GetChild(i).gameObject;
            if (!"MesText".Equals(mess.name))
                Destroy(panel000.transform.GetChild(i).gameObject);
        }
    }

    private void CreateNewEnemy901()
    {
        // The instance is parented to panel000, its scale is forced to 1, and it gets a random
        // local position with z 1.
        var e = Instantiate(enemy901Prefab, panel000.transform.position, Quaternion.identity);
        e.gameObject.transform.SetParent(panel000.transform);
        e.gameObject.transform.localScale = new Vector3(1, 1, 1);
        e.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);
    }

    private void CreateNewEnemy902()
    {
        var e = Instantiate(enemy902Prefab, panel000.transform.position, Quaternion.identity);
        e.gameObject.transform.SetParent(panel000.transform);
        e.gameObject.transform.localScale = new Vector3(1, 1, 1);
        e.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);
    }

    private void CreateNewEnemy903()
    {
        var e = Instantiate(enemy903Prefab, panel000.transform.position, Quaternion.identity);
        e.gameObject.transform.SetParent(panel000.transform);
        e.gameObject.transform.localScale = new Vector3(1, 1, 1);
        e.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);
    }

    /// <summary>
    /// Deactivates panel000 and mapsPanel, then removes the enemies.
    /// </summary>
    public void OnClickPanel000()
    {
        panel000.SetActive(false);
        mapsPanel.SetActive(false);
        ClearEnemys();
    }
}
