/*
 * Keeps a battle map panel stocked with random enemies placed at random spots, and restocks it
 * when the map becomes active again. Awake loads the player data, clears the panel and spawns the
 * first wave. OnEnable restores the enemy held by GameData for the map, destroys inactive
 * children, and spawns again when a single child remains. The children of panel000 are the only
 * enemy record here, since each spawn is parented there. A hidden enemy can join a wave, based on
 * the player's hide value and level.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.Networking;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

public class ClickPanel026 : MonoBehaviour
{
    /// <summary>
    /// 地图的层级
    /// </summary>
    public GameObject mapsPanel;
    /// <summary>
    /// 战斗的地图显示层级
    /// </summary>
    public GameObject panel000;
    /// <summary>
    /// 怪物001预制体
    /// </summary>
    public enemy075 enemy001Prefab;
    /// <summary>
    /// 怪物002预制体
    /// </summary>
    public enemy076 enemy002Prefab;
    /// <summary>
    /// 怪物003预制体
    /// </summary>
    public enemy077 enemy003Prefab;
    /// <summary>
    /// 怪物003数据源
    /// </summary>
    public EnemyData enemy003Data;

    /// <summary>
    /// Prefabs of the three hidden types; CreateHideEnemy instantiates one and loads EnemyData
    /// under the matching name.
    /// </summary>
    public enemy901 enemy901Prefab;
    public enemy902 enemy902Prefab;
    public enemy903 enemy903Prefab;

    /// <summary>
    /// 玩家数据源
    /// </summary>
    public PlayerDataEntity player;
    /// <summary>
    /// 每个地图的怪物数量
    /// </summary>
    int enemyCount= Content.MAP_ENEMY_COUNT;
    /// <summary>
    /// 显示X轴一侧的坐标
    /// </summary>
    int maxX= Content.MAP_MAX_X;
    /// <summary>
    /// 显示X轴另一侧的坐标
    /// </summary>
    int minX= Content.MAP_MIN_X;
    /// <summary>
    /// 显示Y轴一侧的坐标
    /// </summary>
    int maxY= Content.MAP_MAX_Y;
    /// <summary>
    /// 显示Y轴另一侧的坐标
    /// </summary>
    int minY= Content.MAP_MIN_Y;

    private void Awake()
    {
        // Overrides the Inspector value, so the spawn rolls use current player hide and level.
        player = GameData.Instance.GetPlayerData();
        ClearEnemys();
        CreateNewEnemys();
    }

    private void CreateNewEnemys()
    {
        for (int i = 0; i < enemyCount; i++)
        {
            // Each iteration draws a new integer in 0..enemyCount-1, and the else-if branch draws
            // a second one. If enemyCount were 10, the chances come to 0.4, 0.42 and 0.18 for the
            // three types. If enemyCount is 4 or less, every draw is at most 3 and only the first
            // type appears.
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

        // The hidden roll needs hide above 0 and a player no more than five levels above the third
        // type's data. Player 20 against level 15 gives -5, which still passes.
        if(player.hide>0f)
            if (enemy003Data.level - player.level >= -5)
            {
                // Because the float draw covers 0..1 inclusive, hide works as a probability, and a
                // hide of 1 or more always succeeds.
                if (player.hide >= UnityEngine.Random.Range(0, 1f))
                {
                    CreateHideEnemy();
                }
            }
    }

    /// <summary>
    /// 创建一个新的怪物001
    /// </summary>
    private void CreateNewEnemy001()
    {
        var newEnemy = GameObject.Instantiate<enemy075>(enemy001Prefab, panel000.transform.position, Quaternion.identity);
        newEnemy.gameObject.transform.SetParent(panel000.transform);
        newEnemy.gameObject.transform.localScale = new Vector3(1, 1, 1);
        newEnemy.gameObject.transform.localPosition = new Vector3(UnityEngine.Random.Range(minX, maxX), UnityEngine.Random.Range(minY, maxY), 1);
    }

    /// <summary>
    /// 创建一个新的怪物002
    /// </summary>
    private void CreateNewEnemy002()
    {
        var newEnemy = GameObject.Instantiate<enemy076>(enemy002Prefab, panel000.transform.position, Quaternion.identity);
        // Local scale is reset because SetParent keeps world scale by default, which can alter it
        // under a scaled panel.
        newEnemy.gameObject.transform.SetParent(panel000.transform);
        newEnemy.gameObject.transform.localScale = new Vector3(1, 1, 1);
        // x ranges over minX..maxX-1 and y over minY..maxY-1, since integer Range excludes the
        // top; z is 1.
        newEnemy.gameObject.transform.localPosition = new Vector3(UnityEngine.Random.Range(minX, maxX), UnityEngine.Random.Range(minY, maxY), 1);
    }

    /// <summary>
    /// 创建一个新的怪物003
    /// </summary>
    private void CreateNewEnemy003()
    {
        var newEnemy = GameObject.Instantiate<enemy077>(enemy003Prefab, panel000.transform.position, Quaternion.identity);
        newEnemy.gameObject.transform.SetParent(panel000.transform);
        newEnemy.gameObject.transform.localScale = new Vector3(1, 1, 1);
        newEnemy.gameObject.transform.localPosition = new Vector3(UnityEngine.Random.Range(minX, maxX), UnityEngine.Random.Range(minY, maxY), 1);
    }

    /// <summary>
    /// 创建一个隐藏的怪物
    /// </summary>
    private void CreateHideEnemy()
    {
        float temp = UnityEngine.Random.Range(0f, 1f);
        string enemyName = "";
        // The thresholds 0.3 and 0.6 on one float split the hidden types about 30/30/40 percent.
        if (temp <= 0.3f)
        {
            enemyName = "Enemy901";
            CreateNewEnemy901();
        }
        else if (temp <= 0.6f)
        {
            enemyName = "Enemy902";
            CreateNewEnemy902();
        }
        else
        {
            enemyName = "Enemy903";
            CreateNewEnemy903();
        }

        EnemyData enemyData = Resources.Load<EnemyData>("Prefabs/EnemyData/" + enemyName);

        GameData.Instance.UpdateEnemyData(enemyData, enemy003Data);
    }

    private void OnEnable()
    {
        #region 清理越界的物体

        var tempGo = GameData.Instance.GetCurrEnemyByMap();

        if (tempGo != null)
        {
            // The stored enemy is reactivated before the inactive-child sweep, so the sweep does
            // not destroy it.
            tempGo.gameObject.SetActive(true);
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

        // A count of one starts a new wave. ClearEnemys spares a child named MesText, so that
        // child alone counts as an empty map. Example: four children, three inactive, leaves left
        // at 1.
        if (left == 1)
        {
            CreateNewEnemys();
        }
        #endregion
    }

    /// <summary>
    /// 清除怪物
    /// </summary>
    private void ClearEnemys()
    {
        for (int i = 0; i < panel000.transform.childCount; i++)
        {
            if (panel000.transform.childCount == 0)
            {
                break;
            }
            //从子物体根据名字查找相应的子物体
            var childObject = panel000.transform.GetChild(i).gameObject;
            // Destroy is deferred to frame end, so indices stay valid and all children except
            // MesText are removed.
            if (!"MesText".Equals(childObject.name))
            {
                Destroy(panel000.transform.GetChild(i).gameObject);
            }

        }
    }

    /// <summary>
    /// 创建新的隐藏怪物
    /// </summary>
    private void CreateNewEnemy901()
    {
        var newEnemy = GameObject.Instantiate<enemy901>(enemy901Prefab, panel000.transform.position, Quaternion.identity);
        newEnemy.gameObject.transform.SetParent(panel000.transform);
        newEnemy.gameObject.transform.localScale = new Vector3(1, 1, 1);
        newEnemy.gameObject.transform.localPosition = new Vector3(UnityEngine.Random.Range(minX, maxX), UnityEngine.Random.Range(minY, maxY), 1);
    }

    private void CreateNewEnemy902()
    {
        var newEnemy = GameObject.Instantiate<enemy902>(enemy902Prefab, panel000.transform.position, Quaternion.identity);
        newEnemy.gameObject.transform.SetParent(panel000.transform);
        newEnemy.gameObject.transform.localScale = new Vector3(1, 1, 1);
        newEnemy.gameObject.transform.localPosition = new Vector3(UnityEngine.Random.Range(minX, maxX), UnityEngine.Random.Range(minY, maxY), 1);
    }

    private void CreateNewEnemy903()
    {
        var newEnemy = GameObject.Instantiate<enemy903>(enemy903Prefab, panel000.transform.position, Quaternion.identity);
        newEnemy.gameObject.transform.SetParent(panel000.transform);
        newEnemy.gameObject.transform.localScale = new Vector3(1, 1, 1);
        newEnemy.gameObject.transform.localPosition = new Vector3(UnityEngine.Random.Range(minX, maxX), UnityEngine.Random.Range(minY, maxY), 1);
    }

    public void OnClickPanel000()
    {
        // Hiding the panels removes the enemies from view at once, although their destruction
        // completes only at frame end.
        panel000.SetActive(false);
        mapsPanel.SetActive(false);
        ClearEnemys();
    }

}
