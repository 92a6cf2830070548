/*
 * Toggles one skill in or out of the player's active list when its image is clicked. A skill is
 * added only if the player's level is high enough, fewer than three skills are active and, for a
 * DIY skill, at least one attribute is filled. Afterwards it renumbers every SkillImage in the
 * panel and saves the player.
 */
using UnityEngine;
using UnityEngine.UI;

//技能启用
public class SkillActScript : MonoBehaviour {

	public Image actImage;
	public Sprite actSprite;
	public Sprite disSprite;
	public string skillNo;
	public bool isDIY;
	//当前选中的技能
	public SkillEntity skill;
	public PlayerDataEntity player;

	public GameObject skillPanel;

	//点击启用按钮
	public void OnClickImage()
	{
		//启用技能
		//获得玩家数据
		player = GameData.Instance.GetPlayerData ();

		//创建(系统和DIY)技能
		if (isDIY)
		{
			skill = GameData.Instance.skillDIYDic [skillNo];
		}
		else
		{
			skill = GameData.Instance.skillSYSDic [skillNo];
		}

		//判断玩家等级是否达到技能等级
		if (skill.skillMinPlayerLevel > player.level) 
		{
			ItemUseManager.ium.ShowTxt ("角色等级未达到 " + skill.skillMinPlayerLevel +" 级");
		} 
		else 
		{
			//自创技能必须有属性才能启用
			if (skill.isDIY) 
			{
				if (skill.skillUseCount.Find (tm => tm.skillAttrType > 0) == null) 
				{
					ItemUseManager.ium.ShowTxt ("自创技能没有属性 , 不能启用");
					return;
				}
			}

			//玩家是否已启用该技能
			SkillEntity skillEntity = player.skills.Find (tm => tm.skillID == skill.skillID);
			//技能已经添加进玩家的技能列表
			if (skillEntity != null) 
			{
				actImage.sprite = disSprite;
				//如果技能已经添加 , 就删除
				player.skills.Remove (skillEntity);
			} 
			else 
			{
				// The limit is checked only when adding; removing a skill is always allowed.
				if (player.skills.Count == 3) 
				{
					ItemUseManager.ium.ShowTxt ("最多启用三个技能");
					return;
				}
				//没有启用这个技能就添加
				actImage.sprite = actSprite;
				player.skills.Add(skill);
			}
		}

		//更新技能面板
		foreach (var t in skillPanel.transform.GetComponentsInChildren<Transform>()) 
		{
			if ("SkillImage".Equals (t.name)) 
			{
				string sn =  t.GetComponent <SkillActScript>().skillNo;
				string num = GetSkillNo (sn);
				t.transform.GetChild (0).GetComponent <Text>().text = num;
			}
		}

		//保存玩家信息
		GameData.Instance.SavePlayerData();
	}

	//获得技能序号
	public string GetSkillNo(string sn)
	{
		// Returns the 1-based position of sn in player.skills, or an empty string; with skills [2,
		// 5], "5" gives "2".
		string num = "";
		for (int i = 0; i < player.skills.Count; i++) 
		{
			if (player.skills [i].skillID.ToString().Equals (sn)) 
			{
				num = (i+1).ToString ();
				break;
			}
		}
		return num;
	}
}
