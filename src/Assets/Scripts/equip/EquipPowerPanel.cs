/*
 * Upgrade panel for the item chosen in ShowEquipPanel and read from EquipListManager. On enable,
 * Init shows the item's main stat for its equip type, the success rate for the next level, and the
 * cost beside what the player holds. There are two upgrade paths, paying gold or the prop-bag item
 * with id 1. Both use the same success roll and add the gain to the item and to the player's
 * matching stat, raising the power level only on success. Both then redraw this panel and
 * PlayerPanelScript and save equipment and player data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EquipPowerPanel:MonoBehaviour{
    public Image currImage;
    public Text titleTxt;
    public Text itemLevelTxt;
    public Text attrValTxt;
    public Text attrNameTxt;
    public Text itemCountTxt;
    public Text glodCountTxt;
    public Text roseTxt;
    public Text showAttrTxt;
    private PlayerDataEntity myPlayer;
    private Item currShowItem;
    void OnEnable()
    {
        // ShowEquipPanel must have set currShowItem before this panel is enabled, because its
        // fields are read right away.
        currShowItem = EquipListManager.elm.currShowItem;
        myPlayer = GameData.Instance.GetPlayerData();
        currImage.sprite = Resources.Load<Sprite>(currShowItem.itemImagePath);
        Init();
    }

    private void Init()
    {
        titleTxt.text = currShowItem.itemName + "+" + currShowItem.itemPowerLevel;
        itemLevelTxt.text = currShowItem.itemEquipLevel.ToString();
        // Equip types 0, 1, 2 and 4 each map to one stat: regeneration, health, attack and
        // defence; any other type leaves the previous texts.
        switch (currShowItem.itemEquipType)
        {
            case 0: attrNameTxt.text = "每回合回血:";attrValTxt.text = currShowItem.itemEquipRetHp.ToString(); break;
            case 1: attrNameTxt.text = "气血:"; attrValTxt.text = currShowItem.itemEquipHP.ToString(); break;
            case 2: attrNameTxt.text = "攻击:"; attrValTxt.text = currShowItem.itemEquipAk.ToString(); break;
            case 4: attrNameTxt.text = "防御:"; attrValTxt.text = currShowItem.itemEquipBk.ToString(); break;
        }

        // The rate is 100% up to half of POWER_MAX_LEVEL and then drops 10% per level. For
        // instance, with a maximum of 20 and power level 13, 10 - (13 - 10) = 7, and appending
        // "0%" gives "70%".
        if(currShowItem.itemPowerLevel == Content.POWER_MAX_LEVEL)
        {
            roseTxt.text = "已满级";
        }
        else if(currShowItem.itemPowerLevel <= Content.POWER_MAX_LEVEL/2)
        {
            roseTxt.text = "100%";
        }
        else
        {
            roseTxt.text = (10 - ( currShowItem.itemPowerLevel - (Content.POWER_MAX_LEVEL/2))) + "0%";
        }

        Item hasItem = GameData.Instance.FindItemByBag(GameData.Instance.propBag, 1);
        // The cost is 1 when either the equip level or the power level is 0, and otherwise equals
        // the power level, e.g. power 0 costs 1 and power 5 costs 5.
        int useCount = currShowItem.itemEquipLevel * currShowItem.itemPowerLevel == 0 ?  1 : currShowItem.itemPowerLevel;
        // With no matching item in the bag, the held amount shows as 0.
        this.itemCountTxt.text = useCount + "/" + (hasItem == null ?0: hasItem.itemCount);
        this.glodCountTxt.text = useCount + "/" + myPlayer.glod;
    }

    public void EquipUpLevelByGlod()
    {
        //满级提示
        if (currShowItem.itemPowerLevel == Content.POWER_MAX_LEVEL) { ItemUseManager.ium.ShowTxt("已满级"); return; }
        long myglod = myPlayer.glod;
        int useCount = currShowItem.itemEquipLevel * currShowItem.itemPowerLevel == 0 ? 1 : currShowItem.itemPowerLevel;
        if (useCount > myglod)
        {
            ItemUseManager.ium.ShowTxt("升级所需金币不足");return;
        }
        // Gold is spent before the roll, so a failed attempt still costs it.
        myPlayer.glod -= useCount;

        // key counts levels above half the maximum; Random.Range(1, 11) on ints returns 1 to 10,
        // so success odds are (10 - key)/10, e.g. key 3 succeeds on rolls 1 to 7. This matches the
        // rate Init shows.
        int key = currShowItem.itemPowerLevel - (Content.POWER_MAX_LEVEL / 2);
        bool isSuccess = true;
        if (key > 0)
        {
            isSuccess = 10 - key >= UnityEngine.Random.Range(1,11);
        }
        if (isSuccess)
        {
            int attrCount = 0;
            switch(currShowItem.itemEquipType)
            {
                // The gold path gains 10% to 15% of the base stat, against 9% to 13% for the stone
                // path.
                case 0:attrCount = PowerLevelRes(currShowItem, 0.1f, 0.15f);
                    currShowItem.itemEquipRetHp += attrCount;
                    myPlayer.retHp += attrCount;
                    break;
                case 1:attrCount = PowerLevelRes(currShowItem, 0.1f, 0.15f);
                    currShowItem.itemEquipHP += attrCount;;
                    myPlayer.hp += attrCount;
                    break;
                case 2:attrCount = PowerLevelRes(currShowItem, 0.1f, 0.15f);
                    currShowItem.itemEquipAk += attrCount;
                    myPlayer.ak += attrCount;
                    break;
                case 4:attrCount = PowerLevelRes(currShowItem, 0.1f, 0.15f);
                    currShowItem.itemEquipBk += attrCount;
                    myPlayer.bk += attrCount;
                    break;
            }
            // The power level rises only on success, so the next cost and rate change only then.
            currShowItem.itemPowerLevel++;
            ItemUseManager.ium.ShowTxt("装备升级成功!");
        }
        else
        {
            ItemUseManager.ium.ShowTxt("装备升级失败!");
        }
        // Init runs again so the cost and rate shown match the new power level.
        this.Init();
        ItemUseManager.ium.UpdateTopData();
        PlayerPanelScript.pps.Refresh();
        showAttrTxt.text = EquipUtils.ShowItemAttr(currShowItem);
        // The item's changed stats are stored with the equipping data, and the player's stats with
        // the player data.
        GameData.Instance.SaveEquipingData();
        GameData.Instance.SavePlayerData();
    }

    /// <summary>
    /// 强化装备 - 强化时根据装备类型和目前装备等级，还有materil 随机生成不同附带属性
    /// </summary>
    public void EquipUpLevel()
    {
        if (currShowItem.itemPowerLevel == Content.POWER_MAX_LEVEL) { ItemUseManager.ium.ShowTxt("已满级"); return; }
        // The stone path looks up the prop-bag item with id 1 as its material.
        Item hasItem = GameData.Instance.FindItemByBag(GameData.Instance.propBag, 1);
        long itemCount = hasItem == null ? 0 : hasItem.itemCount;
        int useCount = currShowItem.itemEquipLevel * currShowItem.itemPowerLevel == 0 ? 1 : currShowItem.itemPowerLevel;

        if (useCount > itemCount)
        {
            ItemUseManager.ium.ShowTxt("升级所需强化石不足"); return;
        }

        // The cost is taken before the roll, and a failed attempt still uses up the stones.
        SubItemByBag(GameData.Instance.propBag.bagDic,1, useCount);

        int key = currShowItem.itemPowerLevel - (Content.POWER_MAX_LEVEL / 2);
        bool isSuccess = true;
        if (key > 0)
        {
            isSuccess = 10 - key >= UnityEngine.Random.Range(1, 11);
        }
        if (isSuccess)
        {
            int attrCount = 0;
            switch (currShowItem.itemEquipType)
            {
                case 0:attrCount = PowerLevelRes(currShowItem, 0.09f, 0.13f);
                    currShowItem.itemEquipRetHp += attrCount;
                    myPlayer.retHp += attrCount;
                    break;
                case 1:attrCount = PowerLevelRes(currShowItem, 0.09f, 0.13f);
                    currShowItem.itemEquipHP += attrCount;
                    myPlayer.hp += attrCount;
                    break;
                case 2:attrCount = PowerLevelRes(currShowItem, 0.09f, 0.13f);
                    currShowItem.itemEquipAk += attrCount;
                    myPlayer.ak += attrCount;
                    break;
                case 4:attrCount = PowerLevelRes(currShowItem, 0.09f, 0.13f);
                    currShowItem.itemEquipBk += attrCount;
                    myPlayer.bk += attrCount;
                    break;
            }
            currShowItem.itemPowerLevel++;
            ItemUseManager.ium.ShowTxt("装备升级成功!");
        }
        else
        {
            ItemUseManager.ium.ShowTxt("装备升级失败!");
        }
        this.Init();
        PlayerPanelScript.pps.Refresh();
        showAttrTxt.text = EquipUtils.ShowItemAttr(currShowItem);
        GameData.Instance.SaveEquipingData();
        GameData.Instance.SavePlayerData();
    }
    /// <summary>
    /// 强化结果 - 根据当前装备的属性计算通过强化后提升的属性
    /// </summary>
    /// <param name="currShowItem"></param>
    /// <param name="min"></param>
    /// <param name="max"></param>
    /// <returns></returns>
    private int PowerLevelRes(Item currShowItem, float min, float max)
    {
        // Float Random.Range includes both ends. The gain is based on the item's asset loaded from
        // Resources, not on its current upgraded stats, so gains do not compound; e.g. a base
        // attack of 100 with rdm 0.12 gives 12.
        float rdm = UnityEngine.Random.Range(min, max);
        Item newItem = Resources.Load<Item>("Items/Item" + currShowItem.itemID);
        float result = 0;
        switch (currShowItem.itemEquipType)
        {
            case 0:
                result = newItem.itemEquipRetHp * rdm;
                // Only regeneration has a floor of 1. Other stats are truncated by the int cast,
                // e.g. a base of 5 times 0.1 gives 0.
                result = result < 1 ? 1: result;
                break;
            case 1:
                result = newItem.itemEquipHP * rdm;
                break;
            case 2:
                result = newItem.itemEquipAk * rdm;
                break;
            case 4:
                result = newItem.itemEquipBk * rdm;
                break;
        }
        return (int)result;
    }

    /// <summary>
    /// Takes count units from the entry stored under key id and handles the return code: 1 saves
    /// the item, 2 deletes its record, -1 shows a shortage message, and 0 does nothing.
    /// </summary>
    private void SubItemByBag(Dictionary<long, Item> dic, int id, long count)
    {
        Item targetItem = dic[id];
        int subNum = ItemManager.im.SubItemByBag(targetItem, count);
        switch (subNum)
        {
            case 0: break;
            case 1: GameData.Instance.SaveItem(targetItem); break;
            case -1: ItemUseManager.ium.ShowTxt("物品数量不足"); break;
            case 2:GameData.Instance.DelItem(targetItem); break;
        }
    }
}
