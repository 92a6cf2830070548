/*
 * Activates one attribute of the skill being edited by spending one item from the ring bag.
 * OnClickActiSkill gets the chosen attribute number from BuildSkillScript (0 means none) and the
 * skill from SkillPanelData, then checks that the attribute is not already active. Next it
 * consumes one item found by the value 999 and stores the bag change. Finally it marks the
 * attribute active, saves it and the skill, rebuilds the bag list and switches the matching button
 * to the active sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ActiSkillScript : MonoBehaviour {

    private SkillEntity currSelSkill;
    private Bag ringBag;
    public RingSlot slotPrefab;
    public GameObject content;
    public Image skillImage1;
    public Image skillImage2;
    public Image skillImage3;
    public Sprite actSprite;
    private void Awake()
    {
        ringBag = GameData.Instance.ringBag;
    }

    public void OnClickActiSkill()
    {
        //拿到当前要激活的属性
        int attrType = BuildSkillScript.bss.GetCurrSelAttr();
        //需要检查玩家是否激活
        if (attrType == 0)
        {
            ItemUseManager.ium.ShowTxt("请先选中属性星");
            return;
        }
        //拿到当前正在编辑的技能
        currSelSkill = SkillPanelData.spd.GetCurrSelSkill();
        List<SkillDescriptionEntity> currDescripts = currSelSkill.skillactions;
        if (currDescripts != null)
        {
            // attrType is a 1-based slot number, so skillactions must hold at least attrType
            // entries.
            if (currDescripts[attrType - 1].isAct)
            {
                ItemUseManager.ium.ShowTxt("当前属性已是激活状态");
                return;
            }
        }
        //查找背包内是否有道具
        Item hasItem = GameData.Instance.FindItemByBag(this.ringBag,999);
        if(hasItem == null)
        {
            ItemUseManager.ium.ShowTxt("没有技能星,无法激活属性");
            return;
        }
        int subNum = ItemManager.im.SubItemByBag(hasItem, 1);
        // Return codes of SubItemByBag: -1 stops with a shortage message, 1 saves the reduced
        // item, and 2 deletes its stored record; any other value goes on without storing.
        switch (subNum)
        {
            case -1: ItemUseManager.ium.ShowTxt("物品数量不足"); return;
            //存储
            case 1: GameData.Instance.SaveItem(hasItem); break;
            //删除
            case 2: GameData.Instance.DelItem(hasItem); break;
        }
        //激活属性
        currDescripts[attrType - 1].isAct = true;
        //存储当前skillDescrip
        GameData.Instance.SaveSkillDiyDescript(currDescripts[attrType - 1]);
        // The description is saved first, then the skill that holds it.
        GameData.Instance.SaveSkill(currSelSkill);
        // Redrawn after consumption so the slot counts show the new amount.
        this.RefreshBagItem();
        //刷新BTN显示
        switch (attrType)
        {
            case 1:skillImage1.sprite = actSprite; break;
            case 2:skillImage2.sprite = actSprite; break;
            case 3:skillImage3.sprite = actSprite; break;
        }
    }

    private void RefreshBagItem()
    {
        // Destroy takes effect at the end of the frame, so childCount does not shrink inside this
        // loop and each index stays valid.
        for (int i = 0; i < content.transform.childCount; i++)
        {
            if (content.transform.childCount == 0)
                break;
            GameObject.Destroy(content.transform.GetChild(i).gameObject);
        }

        // One slot is made per entry of the ring bag, in dictionary order.
        foreach (long i in ringBag.bagDic.Keys)
        {
            this.CreateNewItemToBag(ringBag.bagDic[i]);
        }
    }

    private void CreateNewItemToBag(Item item)
    {
        RingSlot slot = Instantiate(slotPrefab, content.transform.position, Quaternion.identity);
        slot.slotItem = item;
        slot.slotImage.sprite = Resources.Load<Sprite>(item.itemImagePath);
        slot.bgImage.color = GameData.Instance.GetColorByLevel(item.itemLevel);
        slot.slotNumber.text = item.itemCount.ToString();
        slot.gameObject.transform.SetParent(content.transform);
        slot.gameObject.transform.localScale = new Vector3(1, 1, 1);
    }
}
