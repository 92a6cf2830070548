/*
 * Entry button for a level-65 instance. It requires player level 65 and one of item 21 in the prop
 * bag, and spends that item. It then sets GameData up for a type 1 fight against four Enemy763
 * entries from index 0, remembers thisPanel for the return, and swaps it for attackPanel.
 */
using System.Collections.Generic;
using UnityEngine;

public class ADEnemy65 : MonoBehaviour
{
	public GameObject attackPanel;

	public GameObject thisPanel;

	public void OnClick()
	{
		PlayerDataEntity playerData = GameData.Instance.GetPlayerData();
		if (playerData.level < 65)
		{
			ItemUseManager.ium.ShowTxt("等级未达到65级,无法挑战");
		}
		else if (!GameData.Instance.CheckItemCount(GameData.Instance.propBag.bagDic, 21, 1L))
		{
			ItemUseManager.ium.ShowTxt("缺少副本券 , 无法进入");
		}
		else
		{
			// The item is spent before the fight, so a lost fight still costs it.
			GameData.Instance.SubItemByBag(GameData.Instance.propBag.bagDic, 21, 1L);
			if (playerData.level >= 65)
			{
				List<string> list = new List<string>();
				list.Add("Enemy763");
				list.Add("Enemy763");
				list.Add("Enemy763");
				list.Add("Enemy763");
				GameData.Instance.adEnemyIndex = 0;
				GameData.Instance.currEnemyType = 1;
				GameData.Instance.currADEnemyData = list;
				GameData.Instance.currMapPanel = thisPanel;
				thisPanel.SetActive(false);
				attackPanel.SetActive(true);
			}
			else
			{
				ItemUseManager.ium.ShowTxt("等级未达到65级,无法挑战");
			}
		}
	}
}
