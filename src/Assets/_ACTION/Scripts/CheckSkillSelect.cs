/*
 * Opens the build panel only when a DIY skill is selected; otherwise it prompts the player.
 */
using UnityEngine;

public class CheckSkillSelect : MonoBehaviour {

	public GameObject buildPanel;
	SkillEntity currSelSkill;
	public void OnClick()
	{
		currSelSkill = SkillPanelData.spd.GetCurrSelSkill ();

		//如果不是自创技能
		if (currSelSkill == null || currSelSkill.isDIY == false) 
		{
			ItemUseManager.ium.ShowTxt ("请先选中自创技能");
			return;
		}

		buildPanel.SetActive (true);
	}

}
