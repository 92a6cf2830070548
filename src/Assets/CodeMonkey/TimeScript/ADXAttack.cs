/*
 * Starts the ADX challenge, fought as enemy type 2, from a map panel. Both handlers require player
 * level 10. They fill the shared GameData with adxEntity's enemy list, reset adEnemyIndex to 0 and
 * remember thisPanel so the result screens can return to it, then swap thisPanel for attackPanel.
 * OnAdxClick spends one counted attempt and fights below the best level. OnClick fights at
 * maxLevel without spending one and sets isMaxAttack, which AttackSuccessScript checks to raise
 * maxLevel on a win.
 */
using UnityEngine;
using UnityEngine.UI;

public class ADXAttack : MonoBehaviour
{
	public GameObject attackPanel;

	public GameObject thisPanel;

	public Text btnTxt;

	public Text adxCountTxt;

	public void OnAdxClick()
	{
		PlayerDataEntity playerData = GameData.Instance.GetPlayerData();
		ADXEntity adxEntity = GameData.Instance.adxEntity;
		// Refused once the done count reaches the allowed count; no GameData field is changed in
		// that case.
		if (GameData.Instance.cmEntity.adxCount <= GameData.Instance.cmEntity.adxDoneCount)
		{
			ItemUseManager.ium.ShowTxt("今日挑战次数已用完");
		}
		else if (playerData.level >= 10)
		{
			GameData.Instance.adEnemyIndex = 0;
			GameData.Instance.currEnemyType = 2;
			GameData.Instance.currADEnemyData = adxEntity.enemys;
			GameData.Instance.currMapPanel = thisPanel;
			GameData.Instance.adxEntity.isMaxAttack = false;
			// Each attempt left moves the fight one level further below maxLevel. E.g. maxLevel
			// 10, adxCount 5, adxDoneCount 2 gives 10 - (5 - 2) = 7; a maxLevel of 3 or less gives
			// 0. It is computed before adxDoneCount is incremented, so it matches what
			// ADXPanelInit.updateCount showed on the button.
			int currLevel = ((GameData.Instance.adxEntity.maxLevel <= 3) ? 0 : (GameData.Instance.adxEntity.maxLevel - (GameData.Instance.cmEntity.adxCount - GameData.Instance.cmEntity.adxDoneCount)));
			GameData.Instance.adxEntity.currLevel = currLevel;
			thisPanel.SetActive(false);
			attackPanel.SetActive(true);
			// The attempt is counted and saved when the fight starts, whether or not it is later
			// won.
			GameData.Instance.cmEntity.adxDoneCount++;
			GameData.Instance.SaveCountManager();
			btnTxt.text = "挑战" + currLevel;
			adxCountTxt.text = GameData.Instance.cmEntity.adxDoneCount + " / " + GameData.Instance.cmEntity.adxCount;
		}
		else
		{
			ItemUseManager.ium.ShowTxt("等级未达到10级,无法挑战");
		}
	}

	public void OnClick()
	{
		PlayerDataEntity playerData = GameData.Instance.GetPlayerData();
		ADXEntity adxEntity = GameData.Instance.adxEntity;
		if (playerData.level >= 10)
		{
			GameData.Instance.adEnemyIndex = 0;
			GameData.Instance.currEnemyType = 2;
			GameData.Instance.currADEnemyData = adxEntity.enemys;
			GameData.Instance.currMapPanel = thisPanel;
			// A true isMaxAttack makes a win in AttackSuccessScript raise currLevel and maxLevel.
			GameData.Instance.adxEntity.isMaxAttack = true;
			GameData.Instance.adxEntity.currLevel = GameData.Instance.adxEntity.maxLevel;
			thisPanel.SetActive(false);
			attackPanel.SetActive(true);
		}
		else
		{
			ItemUseManager.ium.ShowTxt("等级未达到10级,无法挑战");
		}
	}
}
