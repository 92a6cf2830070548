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
		long num = 0L;
		long num2 = 0L;
		Dictionary<int, int> dictionary = new Dictionary<int, int>();
		EnemyData currEnemyData = GameData.Instance.currEnemyData;
		if (GameData.Instance.currEnemyType == 1)
		{
			foreach (EnemyData currADEnemyData in GameData.Instance.currADEnemyDatas)
			{
				num += (int)((float)currADEnemyData.addExp * ((float)currADEnemyData.level / (float)myPlayer.level) * ((float)myPlayer.exp + GameData.Instance.tmpExp));
				num2 += (int)((float)currADEnemyData.addSilver * ((float)currADEnemyData.level / (float)myPlayer.level) * myPlayer.glodprc);
				if (TaskManager.tm != null)
				{
					TaskManager.tm.CheckTask(currADEnemyData);
					TaskManager.tm.CheckZTask(currADEnemyData);
				}
			}
			GameData.Instance.GetItemsByEID(GameData.Instance.currADEnemyDatas[0].id, dictionary);
		}
		else if (GameData.Instance.currEnemyType == 2)
		{
			foreach (EnemyData currADEnemyData2 in GameData.Instance.currADEnemyDatas)
			{
				num += (int)((float)currADEnemyData2.addExp * ((float)currADEnemyData2.level / (float)myPlayer.level) * ((float)myPlayer.exp + GameData.Instance.tmpExp));
				num2 += (int)((float)currADEnemyData2.addSilver * ((float)currADEnemyData2.level / (float)myPlayer.level) * myPlayer.glodprc);
				if (TaskManager.tm != null)
				{
					TaskManager.tm.CheckTask(currADEnemyData2);
					TaskManager.tm.CheckZTask(currADEnemyData2);
				}
			}
			GameData.Instance.GetItemsByEID(1000, dictionary);
		}
		else
		{
			num += (int)((float)currEnemyData.addExp * ((float)currEnemyData.level / (float)myPlayer.level) * ((float)myPlayer.exp + GameData.Instance.tmpExp));
			num2 += (int)((float)currEnemyData.addSilver * ((float)currEnemyData.level / (float)myPlayer.level) * myPlayer.glodprc);
			GameData.Instance.GetItemsByEID(currEnemyData.id, dictionary);
			if (TaskManager.tm != null)
			{
				TaskManager.tm.CheckTask(currEnemyData);
				TaskManager.tm.CheckZTask(currEnemyData);
			}
		}
		if (dictionary.Count > 0)
		{
			foreach (KeyValuePair<int, int> item in dictionary)
			{
				Item item2 = ItemManager.im.AddItemByID(item.Key, item.Value);
				ItemManager.im.CreateNewItemToSuccessPanel(item2);
				if (ItemManager.im.AddItemToBag(item2))
				{
					GameData.Instance.SaveItem(item2);
				}
			}
		}
		expTxt.text = "经验:" + num;
		glodTxt.text = "金币:" + num2;
		myPlayer.silver += num2;
		GameData.Instance.AddPlayerExp(myPlayer, num);
		GameData.Instance.SavePlayerData();
		GameData.Instance.SetCurrEnemyByMap(null);
		if (GameData.Instance.currEnemyType == 2)
		{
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
		if (GameData.Instance.currEnemyType >= 1)
		{
			GameData.Instance.ClearAdEnemyDatas();
		}
	}
}
