/*
 * Handles a click on a skill box. It loads the skill and shows its name with each description's
 * text, adding the round count when it is above 1. It then stores the skill as the current
 * selection in SkillPanelData and shows the DIY panel only for DIY skills.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SkillPanelScript : MonoBehaviour {

	SkillEntity skill;

	public string skillNo;
	public bool isDIY;
	public Text showTxt;
	public Text currSelTxt;
	public GameObject diyPanel;

	//点击技能框
	public void OnClickSkill()
	{
		//创建(系统和DIY)技能
		if (isDIY)
		{
			skill = GameData.Instance.skillDIYDic [skillNo];
		}
		else
		{
			skill = GameData.Instance.skillSYSDic [skillNo];
		}

		//技能描述列表
		List<SkillDescriptionEntity> sdList = skill.skillactions;
		//技能名称
		string showText = skill.skillName + "\r\n";
		foreach (var sd in sdList) 
		{
			if (sd != null) 
			{
				showText += sd.descName + "\r\n";
				if (sd.round > 1) 
				{
					showText +=  "技能效果影响 " + sd.round +" 回合";
				}
			}
		}

		//展示数据
		showTxt.text = showText;
		//选中技能放入技能面板
		SkillPanelData.spd.SetCurrSelSkill (skill);
		SkillPanelData.spd.SetCurrSelTxt (currSelTxt);

		//修改技能面板
		if (skill.isDIY) 
		{
			diyPanel.SetActive (true);
		} else {
			diyPanel.SetActive (false);
		}
	}
}
