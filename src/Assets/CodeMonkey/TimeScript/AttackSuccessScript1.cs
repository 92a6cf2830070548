/*
 * Moves a multi-enemy fight to its next enemy: on enable it increments adEnemyIndex, hides both
 * panels, hands them to GameData and calls YieldOpenPanel.
 */
using UnityEngine;

public class AttackSuccessScript1 : MonoBehaviour
{
	public GameObject attackPanel;

	public GameObject successPanel;

	private void Start()
	{
	}

	private void OnEnable()
	{
		GameData.Instance.adEnemyIndex++;
		OnClick();
		GameData.Instance.successPanel = successPanel;
		GameData.Instance.attackPanel = attackPanel;
		GameData.Instance.YieldOpenPanel();
	}

	public void OnClick()
	{
		attackPanel.SetActive(false);
		successPanel.SetActive(false);
	}
}
