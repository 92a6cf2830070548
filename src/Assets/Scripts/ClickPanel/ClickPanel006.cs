/*
 * Spawns randomly placed enemies under panel000 and refills the panel when they are gone. Awake
 * takes the player record from GameData, clears the panel and spawns a batch: one of three regular
 * prefabs per slot, plus at most one hidden enemy gated by the player's hide value and level.
 * OnEnable restores the enemy stored in GameData, destroys inactive children and respawns when one
 * active child remains.
 */
using UnityEngine;

public class ClickPanel006 : MonoBehaviour
{
    public GameObject mapsPanel;
    public GameObject panel000;

    public enemy016 enemy001Prefab;
    public enemy017 enemy002Prefab;
    public enemy018 enemy003Prefab;
    /// <summary>
    /// Its level gates the hidden-enemy roll, and it goes to GameData.UpdateEnemyData alongside the
    /// hidden enemy's loaded data.
    /// </summary>
    public EnemyData enemy003Data;

    public enemy901 enemy901Prefab;
    public enemy902 enemy902Prefab;
    public enemy903 enemy903Prefab;

    /// <summary>
    /// Taken from Content when the component is created; the bounds use the int overload of
    /// Random.Range, so spawn coordinates are whole numbers and never equal maxX or maxY.
    /// </summary>
    private int enemyCount = Content.MAP_ENEMY_COUNT;
    private int maxX = Content.MAP_MAX_X;
    private int minX = Content.MAP_MIN_X;
    private int maxY = Content.MAP_MAX_Y;
    private int minY = Content.MAP_MIN_Y;
    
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
            // Each roll lies in 0 to enemyCount - 1, and the second branch draws a fresh roll;
            // with enemyCount 10 that is 40% first prefab, 60% × 70% = 42% second and 18% third,
            // and an enemyCount of 4 or less only yields the first.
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
        // hide is used as a probability: 0.2 passes about one roll in five, 1 or more always
        // passes. The level test lets through a player at most 5 levels above enemy003Data, so
        // data level 20 admits level 25, not 26.
        if (player.hide > 0 && (enemy003Data.level - player.level) >= -5 && player.hide >= Random.Range(0f, 1f))
        {
            CreateHideEnemy();
        }
    }
    private void CreateNewEnemy001()
    {
        enemy016 newEnemy = Instantiate(enemy001Prefab, panel000.transform.position, Quaternion.identity);
        newEnemy.gameObject.transform.SetParent(panel000.transform);
        // SetParent keeps the world transform by default, so scale and position are reset in local
        // space; z is always 1.
        newEnemy.gameObject.transform.localScale = new Vector3(1, 1, 1);
        newEnemy.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);
    }
    private void CreateNewEnemy002()
    {
        enemy017 newEnemy = Instantiate(enemy002Prefab, panel000.transform.position, Quaternion.identity);
        newEnemy.gameObject.transform.SetParent(panel000.transform);
        newEnemy.gameObject.transform.localScale = new Vector3(1, 1, 1);
        newEnemy.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);
    }
    private void CreateNewEnemy003()
    {
        enemy018 newEnemy = Instantiate(enemy003Prefab, panel000.transform.position, Quaternion.identity);
        newEnemy.gameObject.transform.SetParent(panel000.transform);
        newEnemy.gameObject.transform.localScale = new Vector3(1, 1, 1);
        newEnemy.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);
    }
    private void CreateHideEnemy()
    {
        float random = Random.Range(0f, 1f);
        string enemyName = "";
        // Rolls up to 0.3 pick Enemy901, up to 0.6 Enemy902, else Enemy903, roughly 30/30/40
        // percent; enemyName must match the prefab because it selects the EnemyData asset loaded
        // below.
        if (random <= 0.3f)
        {
            enemyName = "Enemy901";
            CreateNewEnemy901();
        }
        else if (random <= 0.6f)
        {
            enemyName = "Enemy902";
            CreateNewEnemy902();
        }
        else
        {
            enemyName = "Enemy903";
            CreateNewEnemy903();
        }
        EnemyData data = Resources.Load<EnemyData>("Prefabs/EnemyData/" + enemyName);
        GameData.Instance.UpdateEnemyData(data, enemy003Data);
    }
    private void OnEnable()
    {
        GameObject currEnemy = GameData.Instance.GetCurrEnemyByMap();
        if (currEnemy != null)
        {
            // Reactivating the stored enemy before the scan stops it from being destroyed as
            // inactive, and clearing the record restores it just once.
            currEnemy.gameObject.SetActive(true);
            GameData.Instance.SetCurrEnemyByMap(null);
        }
        int left = panel000.transform.childCount; // Destroy 到帧末才生效 , 自己数留下的子物体
        for (int i = 0; i < panel000.transform.childCount; i++)
        {
            if (panel000.transform.childCount == 0) break;

            if (!panel000.transform.GetChild(i).gameObject.activeSelf)
            {
                Destroy(panel000.transform.GetChild(i).gameObject);
                left--;
            }
        }
        // A single surviving child starts a new batch, fitting the case where the MesText child
        // that ClearEnemys spares is the only one left; 0 or 2 and more change nothing.
        if (left == 1)
        {
            CreateNewEnemys();
        }
    }

    private void ClearEnemys()
    {
        for (int i = 0; i < panel000.transform.childCount; i++)
        {
            if (panel000.transform.childCount == 0) break;

            GameObject childObj = panel000.transform.GetChild(i).gameObject;
            // MesText stays; each other child is destroyed at frame end, so childCount does not
            // shrink and the index loop reaches all of them.
            if ("MesText".Equals(childObj.name))
            {
                continue;
            }
            Destroy(panel000.transform.GetChild(i).gameObject);
        }
    }

    private void CreateNewEnemy901()
    {
        enemy901 newEnemy = Instantiate(enemy901Prefab, panel000.transform.position, Quaternion.identity);
        newEnemy.gameObject.transform.SetParent(panel000.transform);
        newEnemy.gameObject.transform.localScale = new Vector3(1, 1, 1);
        newEnemy.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);
    }
    private void CreateNewEnemy902()
    {
        enemy902 newEnemy = Instantiate(enemy902Prefab, panel000.transform.position, Quaternion.identity);
        newEnemy.gameObject.transform.SetParent(panel000.transform);
        newEnemy.gameObject.transform.localScale = new Vector3(1, 1, 1);
        newEnemy.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);
    }
    private void CreateNewEnemy903()
    {
        enemy903 newEnemy = Instantiate(enemy903Prefab, panel000.transform.position, Quaternion.identity);
        newEnemy.gameObject.transform.SetParent(panel000.transform);
        newEnemy.gameObject.transform.localScale = new Vector3(1, 1, 1);
        newEnemy.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);
    }
    public void OnClickPanel000()
    {
        // Hides both panels, then schedules the spawned enemies for removal, leaving MesText in
        // place.
        panel000.SetActive(false);
        mapsPanel.SetActive(false);
        ClearEnemys();
    }
}
