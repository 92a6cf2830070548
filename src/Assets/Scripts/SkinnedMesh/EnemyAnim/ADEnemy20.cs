/*
 * Starts a level-gated challenge on click. It needs level 20 or more and at least one of bag item
 * 21, and otherwise shows a message and returns. On success GameData gets three Enemy718 entries,
 * index 0, enemy type 1 and thisPanel, and then thisPanel is swapped for attackPanel.
 */
using System.Collections.Generic;
using UnityEngine;

public class ADEnemy20 : MonoBehaviour
{
    public GameObject attackPanel, thisPanel;
    public void OnClick()
    {
        if (GameData.Instance.GetPlayerData().level < 20)
        {
            //等级未达到限制
            ItemUseManager.ium.ShowTxt("等级未达到20级,无法挑战");
            return;
        }
        if (!GameData.Instance.CheckItemCount(GameData.Instance.propBag.bagDic, 21, 1))
        {
            //副本券
            ItemUseManager.ium.ShowTxt("缺少副本券 , 无法进入");
            return;
        }
        // The item is taken only after both checks pass, so a refused click costs nothing.
        GameData.Instance.SubItemByBag(GameData.Instance.propBag.bagDic, 21, 1);
        List<string> list = new List<string>()
                {
                    "Enemy718", "Enemy718","Enemy718"
                };
        GameData.Instance.adEnemyIndex = 0;
        GameData.Instance.currEnemyType = 1;
        GameData.Instance.currADEnemyData = list;
        GameData.Instance.currMapPanel = thisPanel;
        thisPanel.SetActive(false);
        attackPanel.SetActive(true);
    }
}
