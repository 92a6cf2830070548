/*
 * Grants the rewards of a won fight as soon as the success panel is enabled. For enemy types 1 and
 * 2 it sums experience and silver over every entry in currADEnemyDatas; any other type uses the
 * single currEnemyData. Drops are gathered into one dictionary, then each is created, shown on the
 * panel and added to the bag. Silver, experience and player data are then saved. Type 2 wins also
 * rebuild and save the ADX entity. OnClick leaves for the map panel stored at battle start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AttackSuccessScript : MonoBehaviour
{
	public GameObject attackPanel;

	public GameObject successPanel;

	public Text expTxt;

	public Text glodTxt;

	public PlayerDataEntity myPlayer;

	private void Start()
	{
	}

	private void OnEnable()
	{
		myPlayer = GameData.Instance.GetPlayerData();
		ItemManager.im.ClearSuccessPanelItems();
		long exp = 0L;
		long silver = 0L;
		Dictionary<int, int> drops = new Dictionary<int, int>();
		EnemyData currEnemyData = GameData.Instance.currEnemyData;
		if (GameData.Instance.currEnemyType == 1)
		{
			foreach (EnemyData currADEnemyData in GameData.Instance.currADEnemyDatas)
			{
				// Scaled by enemy level over player level and by player exp plus tmpExp; e.g.
				// addExp 2, enemy level 20, player level 10, multiplier 1.5 gives 2 * 2 * 1.5 = 6.
				// The int cast drops the fraction per enemy before summing.
				exp += (int)(currADEnemyData.addExp * ((float)currADEnemyData.level / myPlayer.level) * (myPlayer.exp + GameData.Instance.tmpExp));
				// Silver uses the same level ratio, multiplied by glodprc instead of the exp term.
				silver += (int)(currADEnemyData.addSilver * ((float)currADEnemyData.level / myPlayer.level) * myPlayer.glodprc);
				if (TaskManager.tm != null)
				{
					TaskManager.tm.CheckTask(currADEnemyData);
					TaskManager.tm.CheckZTask(currADEnemyData);
				}
			}
			// Type 1 drops are looked up once, from the first listed enemy's id only.
			GameData.Instance.GetItemsByEID(GameData.Instance.currADEnemyDatas[0].id, drops);
		}
		else if (GameData.Instance.currEnemyType == 2)
		{
			foreach (EnemyData currADEnemyData in GameData.Instance.currADEnemyDatas)
			{
				exp += (int)(currADEnemyData.addExp * ((float)currADEnemyData.level / myPlayer.level) * (myPlayer.exp + GameData.Instance.tmpExp));
				silver += (int)(currADEnemyData.addSilver * ((float)currADEnemyData.level / myPlayer.level) * myPlayer.glodprc);
				if (TaskManager.tm != null)
				{
					TaskManager.tm.CheckTask(currADEnemyData);
					TaskManager.tm.CheckZTask(currADEnemyData);
				}
			}
			// Type 2 drops come from the fixed id 1000, not from the fought enemies.
			GameData.Instance.GetItemsByEID(1000, drops);
		}
		else
		{
			// Single-enemy fights use currEnemyData with the same exp and silver formulas.
			exp += (int)(currEnemyData.addExp * ((float)currEnemyData.level / myPlayer.level) * (myPlayer.exp + GameData.Instance.tmpExp));
			silver += (int)(currEnemyData.addSilver * ((float)currEnemyData.level / myPlayer.level) * myPlayer.glodprc);
			GameData.Instance.GetItemsByEID(currEnemyData.id, drops);
			if (TaskManager.tm != null)
			{
				TaskManager.tm.CheckTask(currEnemyData);
				TaskManager.tm.CheckZTask(currEnemyData);
			}
		}
		// Each drop is shown on the panel even when AddItemToBag refuses it; only accepted items
		// are saved.
		if (drops.Count > 0)
		{
			foreach (KeyValuePair<int, int> drop in drops)
			{
				Item item = ItemManager.im.AddItemByID(drop.Key, drop.Value);
				ItemManager.im.CreateNewItemToSuccessPanel(item);
				if (ItemManager.im.AddItemToBag(item))
				{
					GameData.Instance.SaveItem(item);
				}
			}
		}
		expTxt.text = "经验:" + exp;
		glodTxt.text = "金币:" + silver;
		// Rewards are added to the player after the labels are set, then saved together through
		// SavePlayerData.
		myPlayer.silver += silver;
		GameData.Instance.AddPlayerExp(myPlayer, exp);
		GameData.Instance.SavePlayerData();
		GameData.Instance.SetCurrEnemyByMap(null);
		if (GameData.Instance.currEnemyType == 2)
		{
			// Only a max-level attack from ADXAttack.OnClick raises currLevel and maxLevel; an
			// OnAdxClick replay leaves them, but the entity is still recreated and saved.
			if (GameData.Instance.adxEntity.isMaxAttack)
			{
				GameData.Instance.adxEntity.currLevel++;
				GameData.Instance.adxEntity.maxLevel++;
			}
			GameData.Instance.CreateADXEntity();
			GameData.Instance.SaveADXEntityData();
		}
		ItemUseManager.ium.UpdateTopData();
	}

	public void OnClick()
	{
		successPanel.SetActive(false);
		attackPanel.SetActive(false);
		GameData.Instance.GetCurrMapPanel().SetActive(true);
		// Same cleanup for multi-enemy fights as AttackFailedScript.OnClick.
		if (GameData.Instance.currEnemyType >= 1)
		{
			GameData.Instance.ClearAdEnemyDatas();
		}
	}
}
