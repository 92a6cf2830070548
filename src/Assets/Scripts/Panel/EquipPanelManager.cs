/*
 * Drives the equipment bag panel. It lists every item of the shared equipment bag as slot prefabs,
 * shows the selected item's details beside whatever is worn in the same slot type, and equips,
 * sells or bulk-sells items. Equip first calls UnloadEquip, which puts the worn item back in the
 * bag and takes its bonuses off the player. It then calls LoadEquip, which takes one unit from the
 * bag, adds its bonuses and draws it in the matching slot image. The bag, the player data and the
 * equipped set all come from GameData, and each change is followed by a save and a RefreshBagItem
 * rebuild of the slot list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only one instance is kept, through the static epm set in Awake; currSelectItem is static as
/// well.
/// </summary>
public class EquipPanelManager : MonoBehaviour
{
    //装备背包
    private Bag equipBag;

    //道具格子预制体
    public Slot slotPrefab;

    //格子父级
    public GameObject content;
   
    //装备按钮
    public Button equipBtn;

    //商品名称
    public Text itemNameTxt;
    //商品描述
    public Text itemDescTxt;
    //装备等级
    public Text equipLevelTxt;

    /// <summary>
    /// Label shown before the equip level value; ShowItemDesc fills it and OnEnable clears it.
    /// </summary>
    public Text equipTxt;


    //选中物品
    public static Item currSelectItem;

    //玩家数据
    public PlayerDataEntity myPlayer;

    //装备数据
    private Equiping myEquip;

    /// <summary>
    /// Set by the first instance to wake; ShowItemDesc writes its detail texts through this
    /// reference.
    /// </summary>
    public static EquipPanelManager epm;

    /// <summary>
    /// Comparison panel that FullShowPanel fills with the item already worn in the selected item's
    /// slot; it is hidden when that slot is empty.
    /// </summary>
    public GameObject showEquipPanel;


    //装备栏
    public Image armorImage;
    public Image armsImage;
    public Image ringImage;
    public Image headImage;
    public Image neckImage;
    public Image shoesImage; 
    /// <summary>
    /// f1Image, f2Image and f3Image show equip types 6, 7 and 8, which are stored in filed1Item,
    /// filed2Item and filed3Item.
    /// </summary>
    public Image f1Image;
    public Image f2Image;
    public Image f3Image;
    /// <summary>
    /// Set on the first enable while GameData.isFirst is true, so that only that first enable skips
    /// the rebuild.
    /// </summary>
    public bool isFirstOpen = false;


    /// <summary>
    /// These four texts and the image below describe the worn item inside showEquipPanel.
    /// </summary>
    public Text  showAttrTxt;
    public Text  nameTxt;
    public Text levelTxt;
    public Image image;
    private void Awake()
    {
        // Destroy(this) removes only this component, so a second copy's GameObject stays in the
        // scene.
        if (epm != null)
        {
            Destroy(this);
        }
        else
        {
            equipBag = ItemManager.im.equipBag;
            // The bag from ItemManager is published to GameData so that OnEnable can read the same
            // bag back on every later enable.
            GameData.Instance.equipBag = equipBag;
            // This is the object that LoadEquip and UnloadEquip change and that Equip hands to
            // ItemManager.UpdateEquipingEntity.
            myEquip = GameData.Instance.equipEntity;

            epm = this;
        }
    }
    private void OnEnable()
    {
        // With the static selection cleared, Equip and SaleItem report that nothing is selected
        // until a slot is chosen again.
        currSelectItem = null;
        myPlayer = GameData.Instance.GetPlayerData();

        equipBag = GameData.Instance.equipBag;
        // Rebuilds on every enable except the first one while GameData.isFirst is true; that first
        // time only sets isFirstOpen, so the next enable does rebuild.
        if (!GameData.Instance.isFirst||isFirstOpen)
        {
            RefreshBagItem();
        }
        else
        {
            isFirstOpen = true;
        }
        // The detail texts start empty because nothing is selected yet.
        itemNameTxt.text = "";
        equipTxt.text = "";
        equipLevelTxt.text = "";
        itemDescTxt.text = "";
    }

    /// <summary>
    /// 是否装备
    /// </summary>
    /// <param name="slotItem"></param>
    public void ItemIsEquip(Item slotItem)
    {
        // The equip button is shown only for items whose itemIsEquip flag is true.
        if (slotItem.itemIsEquip)
        {
            equipBtn.gameObject.SetActive(true); ;
        }
        else
        {
            equipBtn.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// 装备物品
    /// </summary>
    public void Equip()
    {
        if (currSelectItem != null)
        {
            // The entry is looked up again by code, so the selection must still be a key of bagDic
            // or the indexer throws.
            Item item = equipBag.bagDic[currSelectItem.itemCode];
            // Equal levels pass: an item with equip level 10 can be worn by a level 10 player but
            // is refused at level 9.
            if (item.itemEquipLevel > myPlayer.level)
            {
                ItemUseManager.ium.ShowTxt("未达到装备等级");
                return;
            }
            
            // Unloading first empties the target slot and takes the worn item's bonuses off before
            // the new item's bonuses are added, so each slot counts one item's stats at a time.
            UnloadEquip(item);
            LoadEquip(item);
            // Both the equipped set and the player stats have changed, so both are passed on and
            // saved.
            ItemManager.im.UpdateEquipingEntity(myEquip);
            GameData.Instance.SavePlayerData();
            return;
        }
        ItemUseManager.ium.ShowTxt("未选中装备");

    }

    /// <summary>
    /// Sells at once every item with itemLevel 2 and itemPowerLevel 0, while upgraded items stay;
    /// for example two such items selling for 30 and 50 bring 80 silver.
    /// </summary>
    public void GSaleItem()
    {
        List<long> itemCodeList = new List<long>();

        long silver = 0;

        // Codes are gathered first because removing from bagDic inside this foreach would throw.
        foreach (var key in equipBag.bagDic)
        {
            var item = key.Value;

            if (item.itemLevel == 2&&item.itemPowerLevel==0)
            {
                itemCodeList.Add(item.itemCode);
                silver += item.itemSale;
            }
        }
        if (itemCodeList.Count > 0)
        {
            for (int i = 0; i < itemCodeList.Count; i++)
            {
                Item item = equipBag.bagDic[itemCodeList[i]];

                // Result 1 saves the item with its new count, and 2 deletes it from saved data and
                // clears the selection. Result -1 leaves the method before any silver is credited,
                // while items handled earlier in the loop stay removed.
                int result = ItemManager.im.SubItemByBag(item, 1);
                switch (result)
                {
                    case -1:
                        ItemUseManager.ium.ShowTxt("物品数量不足");
                        return;
                    case 1:
                        GameData.Instance.SaveItem(item);
                        break;
                    case 2:
                        GameData.Instance.DelItem(item);
                        currSelectItem = null;
                        break;
                }
                // The key is removed here after either result 1 or result 2.
                equipBag.bagDic.Remove(itemCodeList[i]);
            }


            // Silver is credited once, as the sum gathered in the first pass.
            myPlayer.silver += silver;
            GameData.Instance.SavePlayerData();
            RefreshBagItem();
            ItemUseManager.ium.UpdateTopData();
            ItemUseManager.ium.ShowTxt("售卖白装 " + itemCodeList.Count + " 件 , 所得:" + silver + "银魂币");
        }
    }

    /// <summary>
    /// Works like GSaleItem but picks items with itemLevel 1 and itemPowerLevel 0.
    /// </summary>
    public void WSaleItem()
    {
        List<long> itemCodeList = new List<long>();

        long silver = 0;

        foreach (var key in equipBag.bagDic)
        {
            var item = key.Value;

            if (item.itemLevel == 1&&item.itemPowerLevel==0)
            {
                itemCodeList.Add(item.itemCode);
                silver += item.itemSale;
            }
        }
        if (itemCodeList.Count > 0)
        {
            for (int i = 0; i < itemCodeList.Count; i++)
            {
                Item item = equipBag.bagDic[itemCodeList[i]];

                int result = ItemManager.im.SubItemByBag(item, 1);
                switch (result)
                {
                    case -1:
                        ItemUseManager.ium.ShowTxt("物品数量不足");
                        return;
                    case 1:
                        GameData.Instance.SaveItem(item);
                        break;
                    case 2:
                        GameData.Instance.DelItem(item);
                        currSelectItem = null;
                        break;
                }

                equipBag.bagDic.Remove(itemCodeList[i]);
            }


            myPlayer.silver += silver;
            GameData.Instance.SavePlayerData();
            RefreshBagItem();
            ItemUseManager.ium.UpdateTopData();
            ItemUseManager.ium.ShowTxt("售卖白装 " + itemCodeList.Count + " 件 , 所得:" + silver + "银魂币");
        }
    }

    /// <summary>
    /// Sells one unit of the selected item; an itemLevel 4 item also adds 1 to resolve.
    /// </summary>
    public void SaleItem()
    {
        if (currSelectItem != null)
        {
            // Silver and resolve are added and the message is shown before the bag count is
            // reduced; on a -1 result the method returns before SavePlayerData.
            myPlayer.silver += currSelectItem.itemSale;
            bool isSaleRed=false;
            if (currSelectItem.itemLevel == 4)
            {
                myPlayer.resolve += 1;
                isSaleRed=true;
            }
            // For example, a level 4 item with itemSale 200 shows its name, 200 silver and the
            // extra resolve point, while other levels show only the silver.
            string saleStr=isSaleRed? "售卖 "+currSelectItem.itemName+" 所得: "+currSelectItem.itemSale+" 银魂币" +" + 红魂: 1": "售卖 "+currSelectItem.itemName+" 所得:"+currSelectItem.itemSale+"银魂币";
            
            ItemUseManager.ium.ShowTxt(saleStr);

            Item item = equipBag.bagDic[currSelectItem.itemCode];

            int result = ItemManager.im.SubItemByBag(item, 1);
            switch (result)
            {
                case -1:
                    ItemUseManager.ium.ShowTxt("物品数量不足");
                    return;
                case 1:
                    GameData.Instance.SaveItem(item);
                    break;
                case 2:
                    GameData.Instance.DelItem(item);
                    currSelectItem = null;
                    break;
            }
            GameData.Instance.SavePlayerData();
            //更新数据
            RefreshBagItem();
            ItemUseManager.ium.UpdateTopData();

            return;
        }
        ItemUseManager.ium.ShowTxt("未选中物品");
    }

    public void RefreshBagItem()
    {
        // Destroy is deferred to the end of the frame, so childCount stays fixed while this loop
        // runs and every old slot is reached by index.
        for (int i = 0; i < content.transform.childCount; i++)
        {
            if (content.transform.childCount == 0)
            {
                break;
            }
            Destroy(content.transform.GetChild(i).gameObject);
        }
        // One slot is created per bag entry, in the dictionary's enumeration order.
        foreach (var key in equipBag.bagDic.Keys)
        {
            CreateNewItemToBag(equipBag.bagDic[key]);
        }
    }

    /// <summary>
    /// 创建道具
    /// </summary>
    private void CreateNewItemToBag(Item item)
    {
        // Spawned at content's position with no rotation and parented below afterwards.
        Slot go = Instantiate(slotPrefab, content.transform.position, Quaternion.identity);

        go.slotItem = item;
        go.slotImage.sprite = Resources.Load<Sprite>(item.itemImagePath);

        go.bgImage.color = GameData.Instance.GetColorByLevel(item.itemLevel, 0.8f);
        go.slotNumber.text = item.itemCount.ToString();
        // Only itemType 1 shows a +power label; every other type leaves the label blank.
        if (item.itemType == 1)
        {
            go.slotPower.text = "+" + item.itemPowerLevel;
        }
        else 
        {
            go.slotPower.text = "";
        }

        go.gameObject.transform.SetParent(content.transform);
        // SetParent keeps world scale by default, so local scale is reset to 1 to fit the layout.
        go.gameObject.transform.localScale = new Vector3(1, 1, 1);
    }


    public void ShowItemDesc(Item item)
    {
        // For example, an item at power level 3 shows its name followed by +3.
        epm.itemNameTxt.text = item.itemName + "+"+item.itemPowerLevel;
        epm.equipTxt.text = "装备等级:";
        epm.equipLevelTxt.text =item.itemEquipLevel.ToString();
        epm.itemDescTxt.text = EquipUtils.ShowItemAttr(item);
        Item eitem = null;
        // Equip types 0 to 8 pick head, armour, arms, neck, ring, shoes and the three filed slots;
        // any other value leaves eitem null and hides the comparison panel.
        switch (item.itemEquipType)
        {
            case 0:
                eitem = myEquip.headItem;
                break;
            case 1:
                eitem= myEquip.clotItem;
                break;
            case 2:
                eitem= myEquip.armsItem;
                break;
            case 3:
                eitem= myEquip.neckItem;
                break;
            case 4:
                eitem= myEquip.ringItem;
                break;
            case 5:
              eitem= myEquip.shoesItem;
                break;
            case 6:
                eitem= myEquip.filed1Item;
                break;
            case 7:
                eitem= myEquip.filed2Item;
                break;
            case 8:
                eitem= myEquip.filed3Item;
                break;
        }
        if (eitem != null)
        {
            FullShowPanel(eitem);
            showEquipPanel.SetActive(true);
        }
        else
        {
            showEquipPanel.SetActive(false);
        }
        // Passes the content parent and the default name that Instantiate gives each slot clone.
        GameData.Instance.DisSelItem(content, item, "Slot(Clone)");

    }

    public void CloseShowEquipPanel()
    {
        showEquipPanel.SetActive(false);
    }
    
    private void FullShowPanel(Item eitem)
    {
        // Reads only eitem and not the selection, so the panel always describes the worn piece.
        showAttrTxt.text=EquipUtils.ShowItemAttr(eitem);
        nameTxt.text=eitem.itemName+"+"+eitem.itemPowerLevel;
        levelTxt.text=eitem.itemEquipLevel.ToString();
        image.sprite=Resources.Load<Sprite>(eitem.itemImagePath);
    }

    
    /// <summary>
    /// 装备
    /// </summary>
    /// <param name="tmpItem"></param>
    private void LoadEquip(Item tmpItem)
    {
        
        // One unit leaves the bag before anything is worn; on -1 nothing is equipped, so a slot
        // that UnloadEquip emptied stays empty.
        int result = ItemManager.im.SubItemByBag(tmpItem, 1);
        switch (result)
        {
            case -1:
                ItemUseManager.ium.ShowTxt("物品数量不足");
                return;
            case 1:
                GameData.Instance.SaveItem(tmpItem);
                break;
            case 2:
                GameData.Instance.DelItem(tmpItem);
                currSelectItem = null;
                break;
        }
        // Bonuses are added here, matching the subtraction in PlayerUnloadEquip.
        PlayerLoadEquip(tmpItem);

        switch (tmpItem.itemEquipType)
        {
            case 0:
                {
                    headImage.sprite = Resources.Load<Sprite>(tmpItem.itemImagePath);
                    // Alpha 1 makes the slot image fully opaque.
                    headImage.color = new Color(255, 255, 255, 1);

                    myEquip.headItem = tmpItem;
                    break;
                }
            case 1:
                {
                    armorImage.sprite = Resources.Load<Sprite>(tmpItem.itemImagePath);
                    armorImage.color = new Color(255, 255, 255, 1);

                    myEquip.clotItem = tmpItem;
                    break;
                }
            case 2:
                {
                    armsImage.sprite = Resources.Load<Sprite>(tmpItem.itemImagePath);
                    armsImage.color = new Color(255, 255, 255, 1);
                    myEquip.armsItem = tmpItem;
                    break;
                }
            case 3:
                {
                    neckImage.sprite = Resources.Load<Sprite>(tmpItem.itemImagePath);
                    neckImage.color = new Color(255, 255, 255, 1);
                    myEquip.neckItem = tmpItem;
                    break;
                }
            case 4:
                {
                    ringImage.sprite = Resources.Load<Sprite>(tmpItem.itemImagePath);
                    ringImage.color = new Color(255, 255, 255, 1);
                    myEquip.ringItem = tmpItem;
                    break;
                }
            case 5:
                {
                    shoesImage.sprite = Resources.Load<Sprite>(tmpItem.itemImagePath);
                    shoesImage.color = new Color(255, 255, 255, 1);
                    myEquip.shoesItem = tmpItem;
                    break;
                }
            case 6:
                {
                    f1Image.sprite = Resources.Load<Sprite>(tmpItem.itemImagePath);
                    f1Image.color = new Color(255, 255, 255, 1);
                    myEquip.filed1Item = tmpItem;
                    break;
                }
            case 7:
                {
                    f2Image.sprite = Resources.Load<Sprite>(tmpItem.itemImagePath);
                    f2Image.color = new Color(255, 255, 255, 1);
                    myEquip.filed2Item = tmpItem;
                    break;
                }
            case 8:
                {
                    f3Image.sprite = Resources.Load<Sprite>(tmpItem.itemImagePath);
                    f3Image.color = new Color(255, 255, 255, 1);
                    myEquip.filed3Item = tmpItem;
                    break;
                }
        }
        // Rebuilds the slot list so the bag shows the reduced count.
        RefreshBagItem();
    }

    public void UnloadEquip(Item eitem)
    {
        Item oitem = null;
        // Only eitem's equip type is used here: the slot for that type is emptied and its previous
        // item is returned.
        switch (eitem.itemEquipType)
        {
            case 0:
                oitem = myEquip.headItem;
                myEquip.headItem = null;
                break;
            case 1:
                oitem = myEquip.clotItem;
                myEquip.clotItem = null;
                break;
            case 2:
                oitem = myEquip.armsItem;
                myEquip.armsItem = null;
                break;
            case 3:
                oitem = myEquip.neckItem;
                myEquip.neckItem = null;
                break;
            case 4:
                oitem = myEquip.ringItem;
                myEquip.ringItem = null;
                break;
            case 5:
                oitem = myEquip.shoesItem;
                myEquip.shoesItem = null;
                break;
            case 6:
                oitem = myEquip.filed1Item;
                myEquip.filed1Item = null;
                break;
            case 7:
                oitem = myEquip.filed2Item;
                myEquip.filed2Item = null;
                break;
            case 8:
                oitem = myEquip.filed3Item;
                myEquip.filed3Item = null;
                break;
        }
        if (oitem != null)
        {
            // Dictionary.Add throws if the worn item's code is already a key in the bag.
            equipBag.bagDic.Add(oitem.itemCode, oitem);
            GameData.Instance.SaveItem(oitem);
            // Bonuses are removed only when something was worn; an empty slot changes no stats.
            PlayerUnloadEquip(oitem);
        }
        // LoadEquip rebuilds as well, so a call through Equip refreshes the bag twice.
        RefreshBagItem();
    }

    /// <summary>
    /// Subtracts each positive bonus of eitem from the player; zero or negative bonuses are skipped
    /// here and in PlayerLoadEquip alike, so a load followed by an unload returns each stat to its
    /// earlier value. For example, ak 100 becomes 105 with an ak 5 item worn and 100 again after
    /// unloading.
    /// </summary>
    private void PlayerUnloadEquip(Item eitem)
    {
        if (eitem.itemEquipAk > 0)
        {
            myPlayer.ak-= eitem.itemEquipAk;
        }
        if (eitem.itemEquipAKRun > 0)
        {
            myPlayer.akrun-= eitem.itemEquipAKRun;
        }
        if (eitem.itemEquipBk > 0)
        {
            myPlayer.bk-= eitem.itemEquipBk;

        }
        if (eitem.itemEquipBob > 0)
        {
            myPlayer.bob-= eitem.itemEquipBob;
        }
        if (eitem.itemEquipDiffKills > 0)
        {
            myPlayer.diffKills-= eitem.itemEquipDiffKills;
        }
        if (eitem.itemEquipFullHPN > 0)
        {
            myPlayer.fullHPN-= eitem.itemEquipFullHPN;
        }
        if (eitem.itemEquipExp > 0)
        {
            myPlayer.exp-= eitem.itemEquipExp;
        }
        if (eitem.itemEquipGlodprc > 0)
        {
            myPlayer.glodprc-= eitem.itemEquipGlodprc;
        }
        if (eitem.itemEquipHide > 0)
        {
            myPlayer.hide-= eitem.itemEquipHide;
        }
        if (eitem.itemEquipHP > 0)
        {
            myPlayer.hp-= eitem.itemEquipHP;
        }
        if (eitem.itemEquipHPN > 0)
        {
            // The HPN bonus is stored in the player's initHPN field.
            myPlayer.initHPN-= eitem.itemEquipHPN;
        }
        if (eitem.itemEquipHPNAdd > 0)
        {
            myPlayer.hpNAdd-= eitem.itemEquipHPNAdd;
        }
        if (eitem.itemEquipHPNRcp > 0)
        {
            myPlayer.hpNRcp-= eitem.itemEquipHPNRcp;
        }
        if (eitem.itemEquipMiss > 0)
        {
            myPlayer.miss-= eitem.itemEquipMiss;
        }
        if (eitem.itemEquipNoBK > 0)
        {
            myPlayer.nobk-= eitem.itemEquipNoBK;
        }
        if (eitem.itemEquipRetHp > 0)
        {
            myPlayer.retHp-= eitem.itemEquipRetHp;

        }
        if (eitem.itemEquipRetHps > 0)
        {
            myPlayer.retHps-= eitem.itemEquipRetHps;

        }
        if (eitem.itemEquipZoz > 0)
        {
            myPlayer.zoz-= eitem.itemEquipZoz;
        }
    }
    /// <summary>
    /// Mirrors PlayerUnloadEquip field for field, adding where that method subtracts.
    /// </summary>
    public void PlayerLoadEquip(Item eitem)
    {
        if (eitem.itemEquipAk > 0)
        {
            myPlayer.ak+= eitem.itemEquipAk;
        }
        if (eitem.itemEquipAKRun > 0)
        {
            myPlayer.akrun+= eitem.itemEquipAKRun;
        }
        if (eitem.itemEquipBk > 0)
        {
            myPlayer.bk+= eitem.itemEquipBk;

        }
        if (eitem.itemEquipBob > 0)
        {
            myPlayer.bob+= eitem.itemEquipBob;
        }
        if (eitem.itemEquipDiffKills > 0)
        {
            myPlayer.diffKills+= eitem.itemEquipDiffKills;
        }
        if (eitem.itemEquipFullHPN > 0)
        {
            myPlayer.fullHPN+= eitem.itemEquipFullHPN;
        }
        if (eitem.itemEquipExp > 0)
        {
            myPlayer.exp+= eitem.itemEquipExp;
        }
        if (eitem.itemEquipGlodprc > 0)
        {
            myPlayer.glodprc+= eitem.itemEquipGlodprc;
        }
        if (eitem.itemEquipHide > 0)
        {
            myPlayer.hide+= eitem.itemEquipHide;
        }
        if (eitem.itemEquipHP > 0)
        {
            myPlayer.hp+= eitem.itemEquipHP;
        }
        if (eitem.itemEquipHPN > 0)
        {
            myPlayer.initHPN+= eitem.itemEquipHPN;
        }
        if (eitem.itemEquipHPNAdd > 0)
        {
            myPlayer.hpNAdd+= eitem.itemEquipHPNAdd;
        }
        if (eitem.itemEquipHPNRcp > 0)
        {
            myPlayer.hpNRcp+= eitem.itemEquipHPNRcp;
        }
        if (eitem.itemEquipMiss > 0)
        {
            myPlayer.miss+= eitem.itemEquipMiss;
        }
        if (eitem.itemEquipNoBK > 0)
        {
            myPlayer.nobk+= eitem.itemEquipNoBK;
        }
        if (eitem.itemEquipRetHp > 0)
        {
            myPlayer.retHp+= eitem.itemEquipRetHp;

        }
        if (eitem.itemEquipRetHps > 0)
        {
            myPlayer.retHps+= eitem.itemEquipRetHps;
        }
        if (eitem.itemEquipZoz > 0)
        {
            myPlayer.zoz+= eitem.itemEquipZoz;
        }
    }
}
