/*
 * Refreshes the skill activation panel each time it is enabled. It collects the six system skills
 * stored under keys "0" to "5", dims all eight skill images, and writes the required player level
 * and skill level for skill IDs 1 to 5. It then lights the image of each active skill with ID 1 to
 * 8 and labels it with the skill's 1-based position in the player's active list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

//初始化技能排列
public class SkillActInit : MonoBehaviour {

	private PlayerDataEntity player;

	public Image skillImage1;
	public Image skillImage2;
	public Image skillImage3;
	public Image skillImage4;
	public Image skillImage5;
	public Image skillImage6;
	public Image skillImage7;
	public Image skillImage8;

	public Text skpLevel1;
	public Text skpLevel2;
	public Text skpLevel3;
	public Text skpLevel4;
	public Text skpLevel5;

	//技能等级
	public Text skLevel1;
	public Text skLevel2;
	public Text skLevel3;
	public Text skLevel4;
	public Text skLevel5;

	public Sprite actSprite;
	public Sprite disSprite;

	public List<SkillEntity> skills;

	private void OnEnable()
	{
		//系统和用户创建的技能
		skills = new List<SkillEntity> ();
		// The dictionary indexer throws if any of these keys is missing from skillSYSDic.
		skills.Add (GameData.Instance.skillSYSDic ["0"]);
		skills.Add (GameData.Instance.skillSYSDic ["1"]);
		skills.Add (GameData.Instance.skillSYSDic ["2"]);
		skills.Add (GameData.Instance.skillSYSDic ["3"]);
		skills.Add (GameData.Instance.skillSYSDic ["4"]);
		skills.Add (GameData.Instance.skillSYSDic ["5"]);

		//获得用户信息
		player = GameData.Instance.GetPlayerData ();

		//技能图形选择状态
		skillImage1.sprite = disSprite;
		skillImage2.sprite = disSprite;
		skillImage3.sprite = disSprite;
		skillImage4.sprite = disSprite;
		skillImage5.sprite = disSprite;
		skillImage6.sprite = disSprite;
		skillImage7.sprite = disSprite;
		skillImage8.sprite = disSprite;

		//系统和个人技能等级
		foreach (var s in skills) 
		{
			// Only IDs 1 to 5 have level labels; other IDs in the list are skipped.
			switch(s.skillID)
			{
			case 1:
				skpLevel1.text = "角色等级" + s.skillMinPlayerLevel;
				skLevel1.text = "Lv." + s.skillLevel;
				break;
			case 2:
				skpLevel2.text = "角色等级" + s.skillMinPlayerLevel;
				skLevel2.text = "Lv." + s.skillLevel;
				break;
			case 3:
				skpLevel3.text = "角色等级" + s.skillMinPlayerLevel;
				skLevel3.text = "Lv." + s.skillLevel;
				break;
			case 4:
				skpLevel4.text = "角色等级" + s.skillMinPlayerLevel;
				skLevel4.text = "Lv." + s.skillLevel;
				break;
			case 5:
				skpLevel5.text = "角色等级" + s.skillMinPlayerLevel;
				skLevel5.text = "Lv." + s.skillLevel;
				break;
			}
		}

		//玩家启用技能的图片路径
		int index = 1;
		foreach (var skn in player.skills) 
		{
			switch (skn.skillID) 
			{
			case 1:
				skillImage1.sprite = actSprite;
				// The first child of each image holds the order label.
				skillImage1.transform.GetChild (0).GetComponent <Text>().text = index.ToString();
				break;
			case 2:
				skillImage2.sprite = actSprite;
				skillImage2.transform.GetChild (0).GetComponent <Text>().text = index.ToString();
				break;
			case 3:
				skillImage3.sprite = actSprite;
				skillImage3.transform.GetChild (0).GetComponent <Text>().text = index.ToString();
				break;
			case 4:
				skillImage4.sprite = actSprite;
				skillImage4.transform.GetChild (0).GetComponent <Text>().text = index.ToString();
				break;
			case 5:
				skillImage5.sprite = actSprite;
				skillImage5.transform.GetChild (0).GetComponent <Text>().text = index.ToString();
				break;
			case 6:
				skillImage6.sprite = actSprite;
				skillImage6.transform.GetChild (0).GetComponent <Text>().text = index.ToString();
				break;
			case 7:
				skillImage7.sprite = actSprite;
				skillImage7.transform.GetChild (0).GetComponent <Text>().text = index.ToString();
				break;
			case 8:
				skillImage8.sprite = actSprite;
				skillImage8.transform.GetChild (0).GetComponent <Text>().text = index.ToString();
				break;
			}
			index++;
		}
	}
}
