/*
 * Renames the selected skill to 1 to 6 characters, saves it, and writes the name into the Text
 * stored in SkillPanelData so the skill list shows the new name.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateSkillName : MonoBehaviour {

	public InputField nameTxt;
	public GameObject updateNamePanel;
	Text newNameTxt;

	//修改技能名称
	public void OnClickUpdateName()
	{
		string name = nameTxt.text;

		if (name.Length == 0) 
		{
			ItemUseManager.ium.ShowTxt ("请输入技能名称");
			return;
		}
		if (name.Length > 6) 
		{
			ItemUseManager.ium.ShowTxt ("技能名称不能超过6个字");
			return;
		}

		SkillEntity skill = SkillPanelData.spd.GetCurrSelSkill ();
		skill.skillName = name;
		GameData.Instance.SaveSkill (skill);
		ItemUseManager.ium.ShowTxt ("技能名称修改成功");

		newNameTxt = SkillPanelData.spd.GetCurrSelTxt ();
		newNameTxt.text = name;
		updateNamePanel.SetActive (false);
	}
}
