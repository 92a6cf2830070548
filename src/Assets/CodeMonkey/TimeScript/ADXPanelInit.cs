/*
 * Fills the ADX challenge panel each time it is shown: a title with maxLevel, a description joined
 * from adxEntity.enemysDes, and the button and attempt labels from updateCount. On Start it sends
 * the player data from GetPlayerEntity2Dic to NewWork.UploadMaxLevel, and any exception there is
 * only logged.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ADXPanelInit : MonoBehaviour
{
	public Text titleTxt;

	public Text desTxt;

	public Text onlineTxt;

	public Text btnTxt;

	public Text adxCountTxt;

	private void Start()
	{
		UploadMaxLevel();
	}

	private void UploadMaxLevel()
	{
		try
		{
			Dictionary<string, string> playerEntity2Dic = GameData.Instance.GetPlayerEntity2Dic();
			NewWork.Instance.UploadMaxLevel(playerEntity2Dic);
		}
		catch (System.Exception ex)
		{
			Debug.Log(ex.Message);
		}
	}

	private void OnEnable()
	{
		ADXEntity adxEntity = GameData.Instance.adxEntity;
		// A currLevel of 0 is set to 1, then CreateADXEntity and SaveADXEntityData run before any
		// label is filled.
		if (adxEntity.currLevel == 0)
		{
			adxEntity.currLevel = 1;
			GameData.Instance.CreateADXEntity();
			GameData.Instance.SaveADXEntityData();
		}
		titleTxt.text = string.Format("当前最高{0}关", adxEntity.maxLevel);
		string des = "当前关挑战:\r\n\r\n";
		foreach (string enemyDes in adxEntity.enemysDes)
		{
			des = des + enemyDes + "\r\n\r\n";
		}
		desTxt.text = des;
		updateCount();
	}

	public void updateCount()
	{
		// Same formula as ADXAttack.OnAdxClick; e.g. maxLevel 8, adxCount 4, adxDoneCount 1 gives
		// 8 - 3 = 5.
		int currLevel = ((GameData.Instance.adxEntity.maxLevel <= 3) ? 0 : (GameData.Instance.adxEntity.maxLevel - (GameData.Instance.cmEntity.adxCount - GameData.Instance.cmEntity.adxDoneCount)));
		btnTxt.text = "挑战" + currLevel;
		adxCountTxt.text = GameData.Instance.cmEntity.adxDoneCount + " / " + GameData.Instance.cmEntity.adxCount;
	}
}
