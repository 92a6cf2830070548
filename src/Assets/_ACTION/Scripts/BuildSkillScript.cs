/*
 * Drives the panel where a DIY skill is built from fragment items. On enable it reads the skill
 * selected in SkillPanelData, lights one star image per active attribute and fills the content
 * area with one slot per ring-bag item. ShowSkillItem records and highlights an item; UseSkillItem
 * reads that item and the chosen star through the static bss, then calls BuildSkillDescription,
 * which routes the item ID to one of six AddSkillItem methods that add effects onto a skill
 * description.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class BuildSkillScript : MonoBehaviour {

	private SkillEntity currSelSkill;
	public Text titleTxt;
	public SkillEntity diySkill1;
	public SkillEntity diySkill2;
	public SkillEntity diySkill3;
	public Image diyImg1;
	public Image diyImg2;
	public Image diyImg3;
	public Sprite actSprite;
	public Sprite disSprite;

	public Bag ringBag;
	public RingSlot slotPrefab;
	public GameObject content;
	public static BuildSkillScript bss;
	public Text showItemTxt;

	List<SkillDescriptionEntity> currSkillDescList;
	/// <summary>
	/// 1-based index of the chosen attribute star; 0 means none is chosen, which UseSkillItem
	/// rejects.
	/// </summary>
	public int currSelAttr;
	public Item currSelItem;

	//选中的碎片
	public Item GetCurrSelItem ()    
	{
		return currSelItem;
	}
	public void SetCurrSelItem (Item item)    
	{
		currSelItem = item;
	}
	public int GetCurrSelAttr ()
	{
		return currSelAttr;
	}

	//选中的属性星
	public void SetCurrSelAttr (int cs)
	{
		currSelAttr = cs;
	}

	private void Awake()
	{
		// Keeps one instance: a later copy removes only its own component and leaves bss pointing
		// at the first.
		if (bss != null) 
		{
			Destroy (this);
			return;
		}
		bss = this;

		ringBag = GameData.Instance.ringBag;
	}

	//启动技能编辑界面
	void OnEnable () 
	{
		// The selection is read once when the panel opens, so a skill must already be selected in
		// SkillPanelData; it is not re-read while the panel stays open.
		currSelSkill = SkillPanelData.spd.GetCurrSelSkill ();

		currSkillDescList = currSelSkill.skillactions;

		titleTxt.text = currSelSkill.skillName;

		//判断当前Diy技能的状态
		DiyEnableMsg ();

		//刷新背包数据
		RefreshBagItem();
	}

	//刷新背包数据
	void RefreshBagItem()
	{
		// Destroy takes effect at the end of the frame, so childCount and the child indices stay
		// fixed while the old slots are queued for removal.
		for (int i = 0; i < content.transform.childCount; ++i) 
		{
			if (content.transform.childCount == 0) 
			{
				break;
			}
			Destroy (content.transform.GetChild (i).gameObject);
		}
		foreach (var key in ringBag.bagDic.Keys) 
		{
			CreateNewItemToBag (ringBag.bagDic [key]);
		}
	}

	//在背包中添加物品
	void CreateNewItemToBag(Item item)
	{
		RingSlot newSlot = Instantiate (slotPrefab, content.transform.position, Quaternion.identity);
		newSlot.slotItem = item;
		newSlot.slotImage.sprite = Resources.Load<Sprite> (item.itemImagePath);
		newSlot.bgImage.color = GameData.Instance.GetColorByLevel (item.itemLevel, 0.8f);
		newSlot.slotNumber.text = item.itemCount.ToString ();
		newSlot.gameObject.transform.SetParent (content.transform);
		// SetParent keeps the world transform by default, so the scale is reset to 1 to fit the
		// content layout.
		newSlot.gameObject.transform.localScale = new Vector3 (1f, 1f, 1f);
	}

	//判断当前Diy技能的状态
	private void DiyEnableMsg()
	{
		// Counts the active attribute entries and lights diyImg1 up to that many images. Two
		// active entries give act, act, dis; a count above 3 or an empty list leaves the images as
		// they were.
		if( currSelSkill.skillactions.Count > 0)
		{
			currSkillDescList = currSelSkill.skillactions;
			int index = 0;
			for (int i = 0; i < currSkillDescList.Count; i++) 
			{
				if (currSkillDescList [i].isAct == true) 
				{
					index ++;
				}
			}
			if (index == 0) 
			{
				diyImg1.sprite = disSprite;
				diyImg2.sprite = disSprite;
				diyImg3.sprite = disSprite;
			} else if (index == 1) {
				diyImg1.sprite = actSprite;
				diyImg2.sprite = disSprite;
				diyImg3.sprite = disSprite;
			} else if (index == 2) {
				diyImg1.sprite = actSprite;
				diyImg2.sprite = actSprite;
				diyImg3.sprite = disSprite;
			} else if (index == 3) {
				diyImg1.sprite = actSprite;
				diyImg2.sprite = actSprite;
				diyImg3.sprite = actSprite;
			}
		}
	}
		
	//合成技能面板显示物品描述
	public void ShowSkillItem(Item item)
	{
		showItemTxt.color = GameData.Instance.GetColorByLevel (item.itemLevel);
		showItemTxt.text = item.itemDesc;
		currSelItem = item; 

		//改变背包框
		DisSelItem (content, item, "RingSlot(Clone)");
	}

	//显示当前选中的背包格子
	public void DisSelItem(GameObject content , Item item , string name)
	{
		// GetComponentsInChildren walks every descendant, so the name filter picks out the
		// instantiated slots; the slot whose item ID matches gets the selected sprite in its level
		// colour, and every other slot gets the plain sprite.
		foreach (var t in content.transform.GetComponentsInChildren<Transform>()) 
		{
			if (name.Equals (t.name)) 
			{
				RingSlot r =  t.GetComponent <RingSlot>();
				Image img = t.GetChild (0).GetComponent<Image> ();
				if (item.itemID == r.slotItem.itemID) 
				{
					img.sprite = GameData.Instance.SelSprite;
					img.color = GameData.Instance.GetColorByLevel (r.slotItem.itemLevel);
				} else {
					img.sprite = GameData.Instance.DisSprite;

				}
			}
		}
	}
	
	//合成技能描述
	internal void BuildSkillDescription(SkillDescriptionEntity sd , Item item)
	{
		// IDs 901 to 916 map to six effect groups, and any other ID leaves the description
		// untouched; within a group a higher ID adds more, e.g. 903 adds 0.2 where 901 adds 0.1.
		switch(item.itemID)
		{
		//固定伤害值
		case 901:
		case 902:
		case 903:
			this.AddSkillItem1 (sd, item);
			break;
			//吸血
		case 904:
		case 905:
		case 906:
			this.AddSkillItem2 (sd, item);
			break;
			//无视防御
		case 907:
		case 908:
		case 909:
			this.AddSkillItem3 (sd, item);
			break;
			//晕眩
		case 910:
			this.AddSkillItem4 (sd, item);
			break;
			//增加怒气
		case 911:
		case 912:
		case 913:
			this.AddSkillItem5 (sd, item);
			break;
			//减少怒气
		case 914:
		case 915:
		case 916:
			this.AddSkillItem6 (sd, item);
			break;
		}
	}

	//合成1
	internal void AddSkillItem1(SkillDescriptionEntity sd, Item item)
	{
		// Effects add onto existing values, so fragments stack: two 902 items give a damageCoe of
		// about 0.3, shown as roughly 30% in descName.
		sd.isAttack = true;
		//所影响的属性
		sd.attr = "hp";
		//影响回合数
		sd.round =  1;
		sd.count = 1;
		float damageCoe = 0f;

		if (item.itemID == 901) 
		{
			//短刀
			damageCoe = 0.1f;	
		}
		if (item.itemID == 902) 
		{
			//长刀
			damageCoe = 0.15f;
		}
		if (item.itemID == 903) 
		{
			//大刀
			damageCoe = 0.2f;
		}

		//伤害比例
		sd.damageCoe += damageCoe;	
		sd.descName = (sd.damageCoe * 100) + "%伤害打击";
	}

	//合成2
	internal void AddSkillItem2(SkillDescriptionEntity sd, Item item)
	{
		sd.isAttack = true;
		//所影响的属性
		sd.attr = "hp";
		//影响回合数
		sd.round =  1;
		sd.count = 1;
		float addHPPerc = 0f;
		if (item.itemID == 904) 
		{
			addHPPerc = 0.01f;
		}
		if (item.itemID == 905) 
		{
			addHPPerc = 0.02f;
		}
		if (item.itemID == 906) 
		{
			addHPPerc = 0.03f;
		}
		sd.addHPPerc += addHPPerc;
		sd.descName = (sd.addHPPerc * 100) + "%吸血率";
	}

	//合成3
	internal void AddSkillItem3(SkillDescriptionEntity sd , Item item)
	{
		sd.isAttack = true;
		//所影响的属性
		sd.attr = "hp";
		//影响回合数
		sd.round =  1;
		sd.count = 1;
		float noBKCoe = 0f;
		if (item.itemID == 907) 
		{
			noBKCoe = 0.01f;
		}
		if (item.itemID == 908) 
		{
			noBKCoe = 0.02f;
		}
		if (item.itemID == 909) 
		{
			noBKCoe = 0.03f;
		}
		sd.noBK += noBKCoe;
		sd.descName = (sd.noBK * 100) + "%无视防御率";
	}

	//合成4
	internal void AddSkillItem4(SkillDescriptionEntity sd, Item item)
	{
		// Stun has no strength levels: every call sets the same one-round pause, so reusing it
		// changes nothing.
		sd.isAttack = false;
		//影响回合数
		sd.round =  1;
		sd.count = 1;
		sd.isMi = false;
		sd.attr = "pause";
		sd.isPause = true;
		sd.descName = "晕眩敌方1回合";
	}

	//合成5
	internal void AddSkillItem5(SkillDescriptionEntity sd, Item item)
	{
		sd.isAttack = true;
		//影响回合数
		sd.round =  1;
		sd.count = 1;
		sd.isMi = true;
		sd.attr = "hpN";
		int plus = 0;
		if (item.itemID == 911) 
		{
			plus = 1;
		}
		if (item.itemID == 912) 
		{
			plus = 2;
		}
		if (item.itemID == 913) 
		{
			plus = 3;
		}
		// Adds 1 to 3 per fragment; 911 followed by 913 gives addHPN 4, and the text shows 4.
		sd.addHPN += plus;
		sd.descName = "增加自身 " + sd.addHPN + " 怒气";
	}

	//合成6
	internal void AddSkillItem6(SkillDescriptionEntity sd, Item item)
	{
		sd.isAttack = true;
		//影响回合数
		sd.round =  1;
		sd.count = 1;
		sd.isMi = false;
		sd.attr = "hpN";
		int minus = 0;
		if (item.itemID == 914) 
		{
			minus = 1;
		}
		if (item.itemID == 915) 
		{
			minus = 2;
		}
		if (item.itemID == 916) 
		{
			minus = 3;
		}
		sd.subHPN += minus;
		sd.descName = "减少敌方 " + sd.subHPN + " 怒气";
	}

	//清除技能描述
	internal void ClearSkillDescription(SkillDescriptionEntity sd)
	{
		// Null is ignored. Every field is zeroed except count, which goes back to 1, the value the
		// AddSkillItem methods also set.
		if (sd == null)
			return ;
		sd.descName = "";
		sd.isAttack = false;
		sd.isMi = false;
		sd.isAdd = false;
		sd.attr = "";
		sd.round = 0;		
		sd.exeRound = 0;
		sd.count = 1;
		sd.fixedNumber = 0f;
		sd.finxedPerc = 0f;
		sd.damageCoe = 0f;
		sd.addHPPerc = 0f;
		sd.noBK = 0f;
		sd.addHPN = 0;
		sd.subHPN = 0;
		sd.roundVal = 0f;
		sd.isPause = false;
		sd.isEnd = false;
	}
}
