/*
 * Handles the defeat screen. OnClick destroys the enemy object from GetDesEnemy when there is one.
 * It hides the failure and attack panels and re-shows the map panel stored at battle start. The
 * other three handlers do the same, then close the maps and world panels and open the play, make
 * or shop panel.
 */
using UnityEngine;

public class AttackFailedScript : MonoBehaviour
{
	public GameObject failedPanel;

	public GameObject attackPanel;

	public GameObject playPanel;

	public GameObject makePanel;

	public GameObject shopPanel;

	public GameObject mapsPanel;

	public GameObject worldPanel;

	private void OnEnable()
	{
	}

	public void OnEquipUp()
	{
		OnClick();
		mapsPanel.SetActive(false);
		worldPanel.SetActive(false);
		playPanel.SetActive(true);
	}

	public void OnCreateEquip()
	{
		OnClick();
		mapsPanel.SetActive(false);
		worldPanel.SetActive(false);
		makePanel.SetActive(true);
	}

	public void OnEquipLv()
	{
		OnClick();
		mapsPanel.SetActive(false);
		worldPanel.SetActive(false);
		shopPanel.SetActive(true);
	}

	public void OnClick()
	{
		if (GameData.Instance.GetDesEnemy() != null)
		{
			Object.Destroy(GameData.Instance.GetDesEnemy());
		}
		failedPanel.SetActive(false);
		attackPanel.SetActive(false);
		GameData.Instance.GetCurrMapPanel().SetActive(true);
		// Types 1 and 2 are the multi-enemy fights set up by ADEnemyNN and ADXAttack; their enemy
		// data is cleared through ClearAdEnemyDatas.
		if (GameData.Instance.currEnemyType >= 1)
		{
			GameData.Instance.ClearAdEnemyDatas();
		}
	}
}
