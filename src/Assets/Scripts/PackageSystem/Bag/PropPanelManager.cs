/*
 * Drives the prop bag panel. On each enable it clears the selection and rebuilds one slot per
 * prop, and its buttons use or sell the selected item. Using applies the effect named by
 * itemUseAttr: timed experience, a permanent stat gain, or a loot box. It then takes one from the
 * stack through ItemManager.SubItemByBag and saves or deletes the record according to the result
 * code. currSelectItem is static and this class only clears it. It is looked up by itemID in the
 * prop bag, so it must be a prop the bag still holds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PropPanelManager : MonoBehaviour {
    public Bag propBag;
    public Slot slotPrefab;
    public GameObject content;
    public Button useBtn;

    public Text itemNameTxt, itemDescTxt;


    public static PropPanelManager ppm;
    public static Item currSelectItem;
    public PlayerDataEntity myPlayer;

    /// <summary>
    /// Reads im.propBag, so ItemManager's Awake must have run; the bag is then stored back into
    /// GameData.
    /// </summary>
    void Awake() {
        if (ppm != null) {
            Destroy(this);
            return;
        }

        propBag = ItemManager.im.propBag;
        GameData.Instance.propBag = propBag;

        ppm = this;
    }

    internal void ItemIsUse(Item slotItem) {
        // The use button appears only for items flagged usable.
        useBtn.gameObject.SetActive(slotItem.itemIsUse);
    }

    void OnEnable() {
        // Selection and bag are reloaded on every opening so the slots reflect the bag's current
        // contents.
        currSelectItem = null;
        myPlayer = GameData.Instance.GetPlayerData();
        propBag = GameData.Instance.propBag;
        RefreshBagItem();
        //使用按钮切换
        useBtn.gameObject.SetActive(false);
        //描述清空
        itemNameTxt.text = "";
        itemDescTxt.text = "";
    }

    //使用道具
    public void UseItem() {
        if(currSelectItem != null) {
            // Indexing by itemID throws if the selected item is no longer in the prop bag.
            Item tmpItem = propBag.bagDic[currSelectItem.itemID];
            if (tmpItem.itemIsUse) {
                string key = tmpItem.itemUseAttr;
                switch (key) {
                    case "exp":
                        //经验
                        if(ExpControlScript.ecs.GetCurrTotalTime() <= 0) {
                            GameData.Instance.tmpExp += tmpItem.itemUseAttrPer;
                        }
                      

                        //更新时间
                        ExpControlScript.ecs.AddExpTime(tmpItem.itemUseTime);

                        break;

                    case "ak":
                        // Stat items raise the saved player stats by itemUseAttrVal and save
                        // immediately.
                        myPlayer.ak += tmpItem.itemUseAttrVal;
                        GameData.Instance.SavePlayerData();
                        break;
                    case "bk":
                        myPlayer.bk += tmpItem.itemUseAttrVal;
                        GameData.Instance.SavePlayerData();
                        break;
                    case "hp":
                        myPlayer.hp += tmpItem.itemUseAttrVal;
                        GameData.Instance.SavePlayerData();
                        break;

                    case "box0":
                        //容器0
                        Dictionary<int, List<EnemyDropEntity>> DicHDData;

                        // Keys are rising thresholds ending at 1000, and each key minus the
                        // previous one equals the third argument: 650 − 400 = 250 and 830 − 650 =
                        // 180.
                        DicHDData = new Dictionary<int, List<EnemyDropEntity>>();
                        //注意顺序，从低到高
                        DicHDData.Add(400, ItemUtils.CreateEDEntity(1, 1, 400, 5));
                        DicHDData.Add(650, ItemUtils.CreateEDEntity(2, 10, 250, 3));
                        DicHDData.Add(830, ItemUtils.CreateEDEntity(11, 13, 180, 2));
                        DicHDData.Add(950, ItemUtils.CreateEDEntity(14, 16, 120, 1));
                        DicHDData.Add(980, ItemUtils.CreateEDEntity(17, 18, 30, 1));
                        DicHDData.Add(1000, ItemUtils.CreateEDEntity(20, 27, 20, 1));

                        {
                            //根据规则返回数据
                            Dictionary<int, int> rewDic = GameData.Instance.GetItemsByBox(DicHDData);

                            //返回的道具凉凉
                            foreach (int itemID in rewDic.Keys) {

                                // Each reward is built from its template with the rolled count.
                                // The message appears only if the bag accepted it, and for a prop
                                // already held, the saved count is the merged total.
                                Item rewItem = ItemManager.im.AddItemByID(itemID, rewDic[itemID]);

                                if (ItemManager.im.AddItemToBag(rewItem)) {
                                    GameData.Instance.SaveItem(rewItem);
                                    ItemUseManager.ium.ShowTxt("获得物品:" + rewItem.itemName+" , 数量:"+ rewItem.itemCount);
                                }
                            }
                        }
                        break;

                    case "box1":
                        Dictionary<int, List<EnemyDropEntity>> DicData;

                        DicData = new Dictionary<int, List<EnemyDropEntity>>();
            
                        // Same cumulative layout as box0: 700 − 400 = 300, down to gaps of 5 for
                        // the last four single-ID entries.
                        DicData.Add(400, ItemUtils.CreateEDEntity(14, 16, 400, 1));
                        DicData.Add(700, ItemUtils.CreateEDEntity(17, 18, 300, 1));
                        DicData.Add(800, ItemUtils.CreateEDEntity(20, 21, 100, 1));
                        DicData.Add(900, ItemUtils.CreateEDEntity(25, 27, 100, 1));
                        DicData.Add(950, ItemUtils.CreateEDEntity(22, 24, 50, 1));
                        DicData.Add(965, ItemUtils.CreateEDEntity(901, 903, 15, 1));
                        DicData.Add(980, ItemUtils.CreateEDEntity(905, 906, 15, 1));
                        DicData.Add(985, ItemUtils.CreateEDEntity(700, 700, 5, 1));
                        DicData.Add(990, ItemUtils.CreateEDEntity(703, 703, 5, 1));
                        DicData.Add(995, ItemUtils.CreateEDEntity(706, 706, 5, 1));
                        DicData.Add(1000, ItemUtils.CreateEDEntity(999, 999, 5, 1));
                        {
                            //根据规则返回数据
                            Dictionary<int, int> rewDic = GameData.Instance.GetItemsByBox(DicData);

                            //返回的道具凉凉
                            foreach (int itemID in rewDic.Keys) {
                                Item rewItem = ItemManager.im.AddItemByID(itemID, rewDic[itemID]);
                                ItemUseManager.ium.ShowTxt("获得物品:" + rewItem.itemName);
                                if (ItemManager.im.AddItemToBag(rewItem)) {
                                    GameData.Instance.SaveItem(rewItem);
                                }
                            }
                        }
                        break;
                }
            }
 
        // One unit is removed after the effect. Result 1 saves the smaller count. Result 2 deletes
        // the saved record and clears the selection because the entry has left the bag. Result -1
        // reports too few and returns before the refresh.
        switch(ItemManager.im.SubItemByBag(tmpItem, 1)) {
            case -1:
                    ItemUseManager.ium.ShowTxt("物品数量不足");
                    return;
            case 1:
                    //修改物品信息
                    GameData.Instance.SaveItem(tmpItem);
                    break;
            case 2:
                     GameData.Instance.DelItem(tmpItem);
                    //不修改了，删除（如果不使用会为空）
                    currSelectItem = null;
                    break;
            }

            RefreshBagItem();

        } else {
            ItemUseManager.ium.ShowTxt("未选中物品");
        }
    }

    /// <summary>
    /// Selling credits itemSale silver for one unit and removes that unit with the same result-code
    /// handling as UseItem. It then saves the player and refreshes both the bag and the top bar, so
    /// the silver shown matches.
    /// </summary>
    public void SaleItem() {
        if (currSelectItem != null) {
            myPlayer.silver += currSelectItem.itemSale;
            ItemUseManager.ium.ShowTxt("售卖 " + currSelectItem.itemName + " 所得:" + currSelectItem.itemSale + "银币");
            Item tmpItem = propBag.bagDic[currSelectItem.itemID];
            switch (ItemManager.im.SubItemByBag(tmpItem, 1)) {
                case -1:
                    ItemUseManager.ium.ShowTxt("物品数量不足");
                    return;
                case 1:
                    //修改物品信息
                    GameData.Instance.SaveItem(tmpItem);
                    break;
                case 2:
                    GameData.Instance.DelItem(tmpItem);
                    //不修改了，删除（如果不使用会为空）
                    currSelectItem = null;
                    break;
            }

            GameData.Instance.SavePlayerData();
            RefreshBagItem();

            ItemUseManager.ium.UpdateTopData();
        } else {
            ItemUseManager.ium.ShowTxt("未选中物品");
        }
    }

    #region 刷新背包物品
    /*
 * 刷新背包物品
 */
    public void RefreshBagItem() {//Verticallayout
        // Destroy is deferred to the end of the frame, so the index walk reaches every old slot.
        // New slots are appended after them, and the old ones vanish at frame end.
        for (int i = 0; i < content.transform.childCount; i++) {
            if (content.transform.childCount == 0) {
                break;
            }
            Destroy(content.transform.GetChild(i).gameObject);
        }

        foreach (long key in propBag.bagDic.Keys) {
            CreateNewItemToBag(propBag.bagDic[key]);
        }
    }

    /*
     * 创建新物品移到背包中
     */
    void CreateNewItemToBag(Item item) {
        // SetParent keeps world scale by default, so localScale is reset to 1 to fit the layout.
        // The background tint comes from the item level.
        Slot newItem = Instantiate(slotPrefab, content.transform.position, Quaternion.identity);
        newItem.slotItem = item;
        newItem.slotImage.sprite = Resources.Load<Sprite>(item.itemImagePath);
        newItem.bgImage.color = GameData.Instance.GetColorByLevel(item.itemLevel, 0.8f); ;
        newItem.slotNumber.text = item.itemCount + "";
        newItem.gameObject.transform.SetParent(content.transform);
        newItem.gameObject.transform.localScale = new Vector3(1, 1, 1);
    }
    #endregion

    //显示物品描述
    public void ShowItemDesc(Item item) {
        // Writes through the static ppm, which is the instance registered first in Awake.
        ppm.itemNameTxt.text = item.itemName;
        ppm.itemDescTxt.text = item.itemDesc;

        //改变所有Slot（包括父亲）颜色，除了选中的物体
        GameData.Instance.DisSelItem(content, item, "Slot(Clone)");
       
    }
}
