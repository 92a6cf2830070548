/*
 * Fills panel000 with randomly placed enemies and clears them again. Awake loads the player,
 * clears the panel and spawns a set. CreateNewEnemys picks one of three prefabs per slot and may
 * add a hidden enemy, whose EnemyData goes to GameData along with enemy003Data. OnEnable
 * reactivates the enemy GameData holds, destroys inactive children and respawns once only one
 * child is left. OnClickPanel000 hides both panels and clears.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClickPanel013 : MonoBehaviour
{
	public GameObject mapsPanel;
	public GameObject panel000;

	public enemy037 enemy001Prefab;

	public enemy038 enemy002Prefab;

	public enemy039 enemy003Prefab;
	public EnemyData enemy003Data;

	public enemy901 enemy901Prefab;
	public enemy902 enemy902Prefab;
	public enemy903 enemy903Prefab;

	/// <summary>
	/// Copied from Content once per instance; the X and Y pairs feed integer Random.Range, so each
	/// max value is exclusive.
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
			// Each slot rolls [0, enemyCount) up to twice, independently. With a count of 10:
			// first prefab 4/10, second 6/10 × 7/10 = 42%, third 18%. With a count of 4 or less,
			// only the first prefab ever appears.
			if (Random.Range(0, enemyCount) <= 3 )
			{
				CreateNewEnemy001();
			} else if (Random.Range(0, enemyCount) <= 6)
			{
				CreateNewEnemy002();
			} else
			{
				CreateNewEnemy003();
			}
		}

		// Needs a positive hide, the player at most five levels above enemy003Data, and hide at
		// least a roll in [0, 1]. A hide of 0.25 passes about a quarter of the time; a hide of 1
		// or more always passes.
		if (player.hide > 0 && enemy003Data.level - player.level >= -5 && player.hide >= Random.Range(0f, 1f))
        {
			CreateHideEnemy();
		}

	}

	private void CreateNewEnemy001()
	{
		var enemy = Instantiate(enemy001Prefab, panel000.transform.position, Quaternion.identity);
		enemy.gameObject.transform.SetParent(panel000.transform);
		// SetParent keeps world scale by default, so scale is reset to 1 under panel000 before the
		// local position is randomized, with z fixed at 1.
		enemy.gameObject.transform.localScale = new Vector3(1, 1, 1);
		enemy.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);
	}

	private void CreateNewEnemy002()
	{
		var enemy = Instantiate(enemy002Prefab, panel000.transform.position, Quaternion.identity);
		enemy.gameObject.transform.SetParent(panel000.transform);
		enemy.gameObject.transform.localScale = new Vector3(1, 1, 1);
		enemy.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);
	}

	private void CreateNewEnemy003()
	{
		var enemy = Instantiate(enemy003Prefab, panel000.transform.position, Quaternion.identity);
		enemy.gameObject.transform.SetParent(panel000.transform);
		enemy.gameObject.transform.localScale = new Vector3(1, 1, 1);
		enemy.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);
	}

	private void CreateHideEnemy()
	{
		var random = Random.Range(0f, 1f);
		var name = "";
		// Gives about a 30/30/40 split; name follows the branch, so the EnemyData loaded below
		// matches the spawned prefab.
		if (random <= 0.3f)
		{
			name = "Enemy901";
			CreateNewEnemy901();
		}
		else if (random <= 0.6f)
		{
			name = "Enemy902";
			CreateNewEnemy902();
		}
		else
		{
			name = "Enemy903";
			CreateNewEnemy903();
		}
		// 从Resources文件夹中加载一个Prefab对象
		EnemyData enemyData = Resources.Load<EnemyData>("Prefabs/EnemyData/" + name);
		// A missing asset makes Resources.Load return null, which is passed to UpdateEnemyData as
		// is.
		GameData.Instance.UpdateEnemyData(enemyData,this.enemy003Data);

	}

    private void OnEnable()
    {
        // Reactivated before the scan below, so if this enemy sits under panel000 it counts as
        // active and is kept.
        var currEnemyByMap = GameData.Instance.GetCurrEnemyByMap();
        if (currEnemyByMap != null)
        {
            currEnemyByMap.gameObject.SetActive(true);
			GameData.Instance.SetCurrEnemyByMap(null);

        }

        var left = panel000.transform.childCount; // Destroy 到帧末才生效 , 自己数留下的子物体
        for (var i = 0; i < panel000.transform.childCount; i++)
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

        // Exactly one remaining child, such as the one ClearEnemys keeps by name, triggers a new
        // set; any other count spawns nothing.
        if (left == 1)
        {
			CreateNewEnemys();
		}
    }
    private void ClearEnemys()
    {
		for (var i = 0; i < panel000.transform.childCount; i++)
		{
			if (panel000.transform.childCount == 0)
			{
				break;
			}
			var gameObjectChild = panel000.transform.GetChild(i).gameObject;
			// Because Destroy is deferred, indices don't shift, and every child except the one
			// named MesText is removed.
			if ("MesText".Equals(gameObjectChild.name))
			{
				continue;
			}
			Destroy(panel000.transform.GetChild(i).gameObject);
		}
	}

	private void CreateNewEnemy901()
	{
		var enemy = Instantiate(enemy901Prefab, panel000.transform.position, Quaternion.identity);
		enemy.gameObject.transform.SetParent(panel000.transform);
		enemy.gameObject.transform.localScale = new Vector3(1, 1, 1);
		enemy.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);
	}

	private void CreateNewEnemy902()
	{
		var enemy = Instantiate(enemy902Prefab, panel000.transform.position, Quaternion.identity);
		enemy.gameObject.transform.SetParent(panel000.transform);
		enemy.gameObject.transform.localScale = new Vector3(1, 1, 1);
		enemy.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);
	}

	private void CreateNewEnemy903()
	{
		var enemy = Instantiate(enemy903Prefab, panel000.transform.position, Quaternion.identity);
		enemy.gameObject.transform.SetParent(panel000.transform);
		enemy.gameObject.transform.localScale = new Vector3(1, 1, 1);
		enemy.gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);
	}

	public void OnClickPanel000()
	{
		panel000.SetActive(false);
		mapsPanel.SetActive(false);
		ClearEnemys();
	}
}
