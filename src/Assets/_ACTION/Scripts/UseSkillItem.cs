/*
 * Applies the selected fragment item to the chosen attribute star of the selected DIY skill.
 * skillactions and skillUseCount are parallel lists indexed by star, and each use-count entry
 * records the star's fragment type (0 when empty), how many fragments it has taken and which item
 * IDs were used. An empty star accepts any type not yet bound to another star; a filled star
 * accepts only its own type, up to 20 fragments. A successful use removes one item from the bag,
 * rebuilds the slots and saves the counts, description, skill and player.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UseSkillItem : MonoBehaviour {
	private SkillEntity currSelSkill;
	private int selAttrIndex;
	Bag ringBag;
	public RingSlot slotPrefab;
	public GameObject content;
	public Text showTxt;
	public Text showCountTxt;
	public Text itemDescTxt;

	List<SkillUseCountEntity> suList = new List<SkillUseCountEntity>();

	//初始化
	private void Awake()
	{
		ringBag = GameData.Instance.ringBag;
	}

	//使用合成碎片方法
	public void OnUseSkillItem()
	{
		selAttrIndex = BuildSkillScript.bss.GetCurrSelAttr();

		// Star indexes are 1-based; 0 means no star is selected.
		if (selAttrIndex == 0) 
		{
			ItemUseManager.ium.ShowTxt("请选中属性星");
			return;
		}

		Item currSelItem = BuildSkillScript.bss.GetCurrSelItem();
		if (currSelItem == null) 
		{
			ItemUseManager.ium.ShowTxt("请选中技能碎片");
			return;
		}

		//当前自创技能
		currSelSkill = SkillPanelData.spd.GetCurrSelSkill();
		List<SkillDescriptionEntity> attrList = currSelSkill.skillactions;

		if (!attrList[selAttrIndex - 1].isAct) 
		{
			ItemUseManager.ium.ShowTxt ("当前属性星未激活,不能使用碎片");
			return;
		}
			
		//当前属性星描述
		suList = currSelSkill.skillUseCount;
		//照当前属性星是已经使用过碎片
		SkillDescriptionEntity sd = null;
		bool isBuild = false;
			bool isSub = true ;
			//当前属性栏如果没有数据 , 可以随意添加一条
			if (attrList != null && attrList.Count >= selAttrIndex) {
				sd = attrList [selAttrIndex - 1];
				if (suList [selAttrIndex - 1].skillAttrType == 0) {
					//判断该类型碎片是否已经添加过
					if (CheckSkillType (currSelItem)) {
						ItemUseManager.ium.ShowTxt ("已经有属性星使用过该类型的技能碎片");
						return;
					} else {
						sd = SkillDescriptionBuild (currSelItem, suList [selAttrIndex - 1]);
						isBuild = true;
					}
				} else if (suList [selAttrIndex - 1].skillAttrType == currSelItem.itemSkillType) {
					// isSub becomes false only when this star already holds 20 fragments; in that
					// case no item is consumed.
					isSub = SkillDescriptionAddBuild (currSelItem, suList [selAttrIndex - 1], sd);
					isBuild = true;
				} else {
					ItemUseManager.ium.ShowTxt ("当前技能碎片与属性星的类型不一致");
					return;
				}
			} else {
				ItemUseManager.ium.ShowTxt ("当前属性未激活");
				return;
			}
	
		// From the handling below: -1 means too few items, 1 means some remain and the item is
		// saved, and 2 means the stack is gone, so the item is deleted and deselected.
		if (isSub) 
		{
			//合成道具
			int itemStatus = ItemManager.im.SubItemByBag (currSelItem, 1);

			if (itemStatus == -1) 
			{
				ItemUseManager.ium.ShowTxt ("物品数量不足");
				return;
			}
			if (itemStatus == 1) 
			{
				GameData.Instance.SaveItem (currSelItem);
			}
			if (itemStatus == 2) 
			{
				GameData.Instance.DelItem (currSelItem);
				BuildSkillScript.bss.SetCurrSelItem (null);
				itemDescTxt.text = "";
			}
			RefreshBagItem ();
		}
		//合成技能描述
		if (isBuild) 
		{
			if (isSub) 
			{
				ItemUseManager.ium.ShowTxt ("使用碎片成功");
				showTxt.text = sd.descName;
				// A star with 19 fragments reaches 20 here and shows "20 / 20"; the next use hits
				// the cap.
				showCountTxt.text = suList [selAttrIndex - 1].skillCount + " / 20";
			} else {
				ItemUseManager.ium.ShowTxt ("技能碎片已经达到上限");
				// Returning here skips all the saves, since nothing changed.
				return;
			}
		}
		//更新当前技能,保存
		GameData.Instance.SaveSkillUseCount(suList[selAttrIndex-1]);
		GameData.Instance.SaveSkillDiyDescript (sd);
		GameData.Instance.SaveSkill (currSelSkill);
		GameData.Instance.SavePlayerData();

	}

	//检查技能类型
	private bool CheckSkillType(Item item)
	{
		// True when any star is bound to this item's type, including an empty star if the item's
		// type is 0. If star 1 is bound to type 2, a type-2 fragment on empty star 3 is rejected.
		int index = 0;
		foreach (var suc in suList) 
		{
			if (suc.skillAttrType == item.itemSkillType) 
			{
				index ++;
			}
		}
		return index > 0;
	}

	//刷新背包数据
	void RefreshBagItem()
	{
		// Same rebuild as in BuildSkillScript, without the 0.8 alpha argument; Destroy is
		// deferred, so the indices stay valid inside the loop.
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
		newSlot.bgImage.color = GameData.Instance.GetColorByLevel (item.itemLevel);
		newSlot.slotNumber.text = item.itemCount.ToString ();
		newSlot.gameObject.transform.SetParent (content.transform);
		newSlot.gameObject.transform.localScale = new Vector3 (1f, 1f, 1f);
	}

	//合成技能描述
	private bool SkillDescriptionAddBuild(Item item , SkillUseCountEntity suc , SkillDescriptionEntity sd)
	{
		if (suc.skillCount < 20) {
			BuildSkillScript.bss.BuildSkillDescription (sd, item);
			suc.skillCount += 1;
			suc.useMgr = AddItemToSkill (suc.useMgr, item);
			return true;
		} else {
			ItemUseManager.ium.ShowTxt ("当前类型技能碎片已使用20次");
			return false;
		}
	}

	//把物品添加到技能使用表里
	private  Dictionary<int,int> AddItemToSkill(Dictionary<int,int> dic , Item item)
	{
		// Creates the map on first use and counts uses per item ID: {901:2} plus item 901 gives
		// {901:3}.
		if (dic == null) 
		{
			dic = new  Dictionary<int,int>();
		}
		if (dic.ContainsKey (item.itemID)) 
		{
			dic [item.itemID] += 1;
		} else {
			dic [item.itemID] = 1;
		}
		return dic;
	}

	//合成技能描述
	private SkillDescriptionEntity SkillDescriptionBuild(Item item, SkillUseCountEntity suc)
	{	
		//创建技能描述
		string skillDescNo = "";
		switch (currSelSkill.skillID) 
		{
		case 6:
			skillDescNo += "1";
			break;
		case 7:
			skillDescNo += "2";
			break;
		case 8:
			skillDescNo += "3";
			break;
		default:
			break;
		}

		//把合成物品的数据填充到技能描述
		SkillDescriptionEntity sd = currSelSkill.skillactions [selAttrIndex - 1];
		BuildSkillScript.bss.BuildSkillDescription (sd , item);

		//更新使用技能次数
		suc.skillAttrType = item.itemSkillType;
		suc.skillCount += 1 ;
		suc.useMgr = AddItemToSkill (suc.useMgr, item);
		return sd;
	}
}
