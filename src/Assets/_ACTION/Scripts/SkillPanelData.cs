/*
 * Singleton store for the skill panel's current selection: the selected skill and the Text that
 * shows its name, which the build, rename and fragment scripts read through spd. Awake caches the
 * DIY skills under keys "6" to "8". OnEnable, which runs after Awake, clears the selection and
 * shows the DIY skill names.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillPanelData : MonoBehaviour {

	public static SkillPanelData spd;

	//当前选中的技能
	public SkillEntity currSelSkill;
	public Text currSelTxt;
	SkillEntity diySkill1 ;
	SkillEntity diySkill2 ;
	SkillEntity diySkill3 ;
	public Text diyTxt1;
	public Text diyTxt2;
	public Text diyTxt3;

	private void Awake()
	{
		if (spd != null) 
		{
			Destroy (this);
			return;
		}
		spd = this;
		diySkill1 = GameData.Instance.skillDIYDic ["6"];
		diySkill2 = GameData.Instance.skillDIYDic ["7"];
		diySkill3 = GameData.Instance.skillDIYDic ["8"];
	}

	private void OnEnable()
	{
		//进入技能面板 , 取消当前选中
		ClearSelSkill ();

		diyTxt1.text = diySkill1.skillName;
		diyTxt2.text = diySkill2.skillName;
		diyTxt3.text = diySkill3.skillName;
	}

	//技能名称文本
	public void SetCurrSelTxt (Text txt)    
	{
		currSelTxt = txt;
	}
	public Text GetCurrSelTxt ()
	{
		return currSelTxt;
	}

	//技能
	public void SetCurrSelSkill (SkillEntity skill)
	{
		currSelSkill = skill;
	}
	public SkillEntity GetCurrSelSkill ()
	{
		return currSelSkill;
	}
	public void ClearSelSkill()
	{
		currSelSkill = null;
	}
}
