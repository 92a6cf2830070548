/*
 * A singleton item service. It points at the three bags held by GameData, builds items by cloning
 * templates loaded from Resources, and adds to, subtracts from or deletes entries in the bag
 * dictionaries. Props and rings are keyed by itemID, so a second copy raises a count. Equipment is
 * keyed by a generated itemCode, and each piece takes its own entry under a capacity limit.
 * SubItemByBag and AddItemToBag only change memory, so callers persist through GameData.SaveItem
 * or DelItem. DeleteBagByItem, UpdateBagByItem and UpdateEquipBagItem write through FileUtils
 * themselves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemManager : MonoBehaviour {
    public static ItemManager im;

    public Bag propBag, equipBag, ringBag;


    public GameObject attackSuccessPanel;
    public Slot slotPrefab;
    public DropSlot dslotPrefab;

   public Equiping myEquip;

    public GameObject showItemPanel;
    public Text nameTxt;
    public Text descTxt;
    /// <summary>
    /// Only the first instance becomes im; a later one removes just this component. The panel
    /// managers read im's bags in their own Awake, so this Awake has to run first.
    /// </summary>
    void Awake() {
        if (im != null) {
            Destroy(this);
            return;
        }
            
        im = this;
        propBag = GameData.Instance.propBag;
        equipBag = GameData.Instance.equipBag;
        ringBag = GameData.Instance.ringBag;

        myEquip = GameData.Instance.equipEntity;
    }
    // Use this for initialization  
    void Start () {
    }

    //显示物品信息面板

    public void ShowItemDescPanel(Item item)
    {
        showItemPanel.SetActive(true);
        nameTxt.text = item.itemName;
        descTxt.text = item.itemDesc;
    }

    
    //创建新的物品，然后传给背包
   public Item GetItemByID(int id) {
       // Loads the template at Items/Item plus the id under Resources and returns its clone rather
       // than the loaded asset. An id with no asset makes Load return null, so the clone call
       // throws.
       Item item = Resources.Load<Item>("Items/Item" + id);
       return item.clone();
    }

    Item GetItemByName(string itemName) {
        Item item = Resources.Load<Item>("Items/" + itemName);
        return item.clone();
    }

    public void ClearSuccessPanelItems()
    {
        // Destroy takes effect only at the end of the frame, so childCount stays fixed during the
        // loop and the index reaches every child once.
        for (int i = 0; i < attackSuccessPanel.transform.childCount; i++)
        {
            if (attackSuccessPanel.transform.childCount == 0)
            {
                break;
            }
            Destroy(attackSuccessPanel.transform.GetChild(i).gameObject);
        }
    }

    public void CreateNewItemToSuccessPanel(Item item) {
        // Each drop gets a new DropSlot showing its sprite, its count and a name colored by item
        // level. Scale is reset after SetParent because reparenting keeps world scale, which under
        // a scaled canvas would resize the slot.
        DropSlot slot = Instantiate(dslotPrefab, attackSuccessPanel.transform.position, Quaternion.identity);
        slot.slotItem = item;
        slot.slotImage.sprite = Resources.Load<Sprite>(item.itemImagePath);
        slot.slotNumber.text = ""+item.itemCount;

        slot.slotName.text = item.itemName;
        slot.slotName.color = GameData.Instance.GetColorByLevel(item.itemLevel);

        slot.gameObject.transform.SetParent(attackSuccessPanel.transform);
        slot.gameObject.transform.localScale = new Vector3(1, 1, 1);
    }

    //返回信息码  //减少某物品个数
    public int SubItemByBag(Item item, long count) {
        int info = -1;

        switch (item.itemType) {
            case 0:
                Item tmpItem = GameData.Instance.FindItemByBag(item);
                if(tmpItem.itemCount > count) {
                    tmpItem.itemCount -= count;
                    info = 1;
                } else if(tmpItem.itemCount == count) {
                    tmpItem.itemCount -= count;
                    propBag.bagDic.Remove(tmpItem.itemID);
                    info = 2;
                }
                break;
            case 1:
                Item tmpEquip = GameData.Instance.FindItemByBag(item);
                if (tmpEquip.itemCount > count) {
                    tmpEquip.itemCount -= count; info = 1;
                } else if (tmpEquip.itemCount == count) {
                    // Equipment is keyed by itemCode, so only this one piece is removed.
                    equipBag.bagDic.Remove(tmpEquip.itemCode);
                    info = 2;
                }
                break;
            case 2:
                Item tmpRing = GameData.Instance.FindItemByBag(item);
                if (tmpRing.itemCount > count) {
                    tmpRing.itemCount -= count;
                    info = 1;
                } else if (tmpRing.itemCount == count) {
                    tmpRing.itemCount -= count;
                    ringBag.bagDic.Remove(tmpRing.itemID);
                    info = 2;
                }
                break;
        }
        return info;
    }

    /// <summary>
    /// Returns false only when an equipment piece would exceed Content.BAG_EQUIP_COUNT; props,
    /// rings and other types always report true.
    /// </summary>
    public bool AddItemToBag(Item item) {
        bool isCanAdd = true;
        switch (item.itemType) {
            case 0:
                Item tmpItem = GameData.Instance.FindItemByBag(item);
                if (tmpItem != null) {
                    // The sum is written to both objects: with 3 stored and 2 added, each ends at
                    // 5, so saving either one records the total.
                    item.itemCount += tmpItem.itemCount;
                    tmpItem.itemCount = item.itemCount;
                } else {
                    propBag.bagDic.Add(item.itemID, item);
                }
                break;

            case 1:
                // With a limit of N, the N-th piece is still accepted and raises the full warning;
                // the next one is refused with a message.
                if (equipBag.bagDic.Count + 1 > Content.BAG_EQUIP_COUNT) {
                    ItemUseManager.ium.ShowTxt("背包已满 , 装备获取失败!");
                    isCanAdd = false;
                } else {
                    equipBag.bagDic.Add(item.itemCode, item);
                    if (equipBag.bagDic.Count == Content.BAG_EQUIP_COUNT)
                    {
                        ItemUseManager.ium.ShowTxt("装备背包已满 , 请清理装备背包!");
                    }
                }
                break;

            case 2:
                Item tmpRing = GameData.Instance.FindItemByBag(item);
                if (tmpRing != null) {
                    item.itemCount += tmpRing.itemCount;
                    tmpRing.itemCount = item.itemCount;
                } else {
                    ringBag.bagDic.Add(item.itemID, item);
                }
                break;
        }
        return isCanAdd;
    }

    /// <summary>
    /// Copies the caller's count onto the stored equipment entry and writes that entry through
    /// FileUtils. An item not found in the equipment bag is ignored.
    /// </summary>
    internal void UpdateEquipBagItem(Item item) {
        Item tmpItem = GameData.Instance.FindItemByBag(equipBag, item);
        if(tmpItem != null) {
            tmpItem.itemCount = item.itemCount;
            FileUtils.Instance.WriteItem(tmpItem);
        }
    }

    internal void UpdateItem(string key, Item item) {

        Bag tmpBag = null;
        switch (key) {
            case "Prop":
                tmpBag = propBag; break;
            case "Equip":
                tmpBag = equipBag; break;
            case "Ring":
                tmpBag = ringBag; break;
        }
        Item tmpItem = tmpBag.bagDic.ContainsKey(item.itemID) ? tmpBag.bagDic[item.itemID] : null;
    }

    //添加物品记录，并返回物品
    public Item AddItemByID(int id, int count) {
        Debug.Log("获得物品ID:" + id);
        Item item = GetItemByID(id);
        item.itemCount = count;
        if (item.itemType == 1) {
            item.itemCount = 1;
            item.itemCode = GameData.Instance.CreateEquipCode();

            if(item.itemID < 700) {//基础装备
                item = EquipUtils.CreateEquipAttr(item, true);
            }
        }

        return item;
    }

    /// <summary>
    /// Unlike AddItemByID, equipment keeps the passed count and always receives generated
    /// attributes, whatever its ID.
    /// </summary>
    public Item AddItemByName(string itemName, int count)
    {
        Item item = GetItemByName(itemName);
        item.itemCount = count;
        if (item.itemType == 1)
        {
            item.itemCode = GameData.Instance.CreateEquipCode();
            item = EquipUtils.CreateEquipAttr(item, true);
        }

        return item;
    }

    /// <summary>
    /// Matches by itemID across the nine equipped slots, so any equipped piece built from the same
    /// template counts, not just the same itemCode.
    /// </summary>
    private bool isEquip(Item item) {
        if(myEquip.headItem != null && myEquip.headItem.itemID == item.itemID) {
            return true;
        } else if (myEquip.ringItem != null && myEquip.ringItem.itemID == item.itemID) {
            return true;
        } else if (myEquip.armsItem != null && myEquip.armsItem.itemID == item.itemID) {
            return true;
        } else if (myEquip.neckItem != null && myEquip.neckItem.itemID == item.itemID) {
            return true;
        } else if (myEquip.clotItem != null && myEquip.clotItem.itemID == item.itemID) {
            return true;
        } else if (myEquip.shoesItem != null && myEquip.shoesItem.itemID == item.itemID) {
            return true;
        } else if (myEquip.filed1Item != null && myEquip.filed1Item.itemID == item.itemID) {
            return true;
        } else if (myEquip.filed2Item != null && myEquip.filed2Item.itemID == item.itemID) {
            return true;
        } else if (myEquip.filed3Item != null && myEquip.filed3Item.itemID == item.itemID) {
            return true;
        }
        return false;
    }

    //更新我的装备
    public void UpdateEquipingEntity(Equiping myEquip) {
        // Persists the Equiping object passed in, not the myEquip field.
        FileUtils.Instance.WriteEquipingData(myEquip);
    }
    /// <summary>
    /// The dictionary key depends on type: equipment (type 1) uses itemCode, everything else uses
    /// itemID. The stored copy is dropped from memory and its saved file is deleted through
    /// FileUtils.
    /// </summary>
    public void DeleteBagByItem(string key, Item item) {
        Bag tmpBag = null;
        switch (key) {
            case "Prop":
                tmpBag = propBag; break;
            case "Equip":
                tmpBag = equipBag; break;
            case "Ring":
                tmpBag = ringBag; break;
        }
        Item tmpItem = GameData.Instance.FindItemByBag(tmpBag, item);
        tmpBag.bagDic.Remove(tmpItem.itemType == 1 ? tmpItem.itemCode : tmpItem.itemID);
        FileUtils.Instance.DelFileByItem(tmpItem);
    }

    /// <summary>
    /// Takes exactly one off the stored count and writes the entry through FileUtils.
    /// </summary>
    internal void UpdateBagByItem(string key, Item item) {
        Bag tmpBag = null;
        switch (key) {
            case "Prop":
                tmpBag = propBag; break;
            case "Equip":
                tmpBag = equipBag; break;
            case "Ring":
                tmpBag = ringBag; break;
        }
        Item tmpItem = GameData.Instance.FindItemByBag(tmpBag, item);
        if (tmpItem != null) {
            tmpItem.itemCount--;
            FileUtils.Instance.WriteItem(tmpItem);
        }
    }
}
