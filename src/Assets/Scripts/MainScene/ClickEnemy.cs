/*
 * One click handler shared by all map enemies. It records the enemy and its map in GameData, then
 * hides both and opens the fight panel.
 */
using UnityEngine;

/// <summary>
/// 地图上的敌人: 点击后记下当前敌人和所在地图 , 隐藏地图 , 打开战斗页面 (所有地图敌人共用)
/// </summary>
public class ClickEnemy : MonoBehaviour
{
    private void OnMouseDown()
    {
        // Instantiated copies carry a "(Clone)" suffix; removing it makes the name match the
        // EnemyData file loaded next.
        GameData.Instance.currEnemy = gameObject.name.Replace("(Clone)", "");
        GameData.Instance.currEnemyData = Resources.Load<EnemyData>("Prefabs/EnemyData/" + GameData.Instance.currEnemy);
        GameData.Instance.currEnemyType = 0;
        GameData.Instance.SetCurrMapPanel(transform.parent.gameObject);
        // 战败后地图重新显示它 , 战胜后地图销毁它
        GameData.Instance.SetCurrEnemyByMap(gameObject);
        gameObject.SetActive(false);
        GameData.Instance.GetCurrMapPanel().SetActive(false);
        GameData.Instance.GetAttackPanel().SetActive(true);
    }
}
