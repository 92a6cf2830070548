/*
 * Drives the ring bag panel. It lists every ring held, lets the player break the selected ring
 * down into resolve points, and redraws after each change. The bag comes from ItemManager in Awake
 * and is reloaded from GameData on each enable. The static selection is only cleared here.
 */
using UnityEngine;
using UnityEngine.UI;

public class RingPanelManager : MonoBehaviour {
    public Bag ringBag;
    public Slot slotPrefab;
    public GameObject content;
    public Button resolveBtn;

    public Text itemNameTxt, itemDescTxt;


    public static RingPanelManager rpm;
    public static Item currSelectItem;
    public PlayerDataEntity myPlayer;

    /// <summary>
    /// Reads im.ringBag, so ItemManager's Awake must have run first.
    /// </summary>
    void Awake() {
        if (rpm != null) {
            Destroy(this);
            return;
        }

        ringBag = ItemManager.im.ringBag;
        GameData.Instance.ringBag = ringBag;

        rpm = this;
    }

    void OnEnable() {
        myPlayer = GameData.Instance.GetPlayerData();
        ringBag = GameData.Instance.ringBag;
        RefreshBagItem();
        //描述清空
        itemNameTxt.text = "";
        itemDescTxt.text = "";
    }

    public void ResolveItem() {
        if(currSelectItem != null) {
            // Rings are keyed by itemID. One unit is removed first, then that unit's itemResolve
            // is added. For example, breaking down a ring with itemResolve 3 adds 3 even when it
            // was the last one, because tmpItem still holds its values.
            Item tmpItem = ringBag.bagDic[currSelectItem.itemID];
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
            //加减技魂
            myPlayer.resolve += tmpItem.itemResolve;
            ItemUseManager.ium.ShowTxt("分解得到:" + tmpItem.itemResolve + "技魂");

            GameData.Instance.SavePlayerData();
            RefreshBagItem();
        } else {
            ItemUseManager.ium.ShowTxt("未选中物品");
        }
    }

    #region 刷新背包物品
    /*
 * 刷新背包物品
 */
    public void RefreshBagItem() {//Verticallayout
        // Deferred Destroy lets the index walk clear every old slot before the rebuild from the
        // dictionary.
        for (int i = 0; i < content.transform.childCount; i++) {
            if (content.transform.childCount == 0) {
                break;
            }
            Destroy(content.transform.GetChild(i).gameObject);
        }

        foreach (long key in ringBag.bagDic.Keys) {
            CreateNewItemToBag(ringBag.bagDic[key]);
        }

    }

    /*
     * 创建新物品移到背包中
     */
    void CreateNewItemToBag(Item item) {
        Slot newItem = Instantiate(slotPrefab, content.transform.position, Quaternion.identity);
        newItem.slotItem = item;
        newItem.slotImage.sprite = Resources.Load<Sprite>(item.itemImagePath);
        newItem.bgImage.color = GameData.Instance.GetColorByLevel(item.itemLevel, 0.8f); ;
        newItem.slotNumber.text = item.itemCount +"";
        newItem.gameObject.transform.SetParent(content.transform);
        newItem.gameObject.transform.localScale = new Vector3(1, 1, 1);
    }
    #endregion

    //显示物品描述
    public void ShowItemDesc(Item item) {
        rpm.itemNameTxt.text = item.itemName;
        rpm.itemDescTxt.text = item.itemDesc;

        //改变所有Slot（包括父亲）颜色，除了选中的物体
        GameData.Instance.DisSelItem(content, item,"Slot(Clone)");
       
    }
}
