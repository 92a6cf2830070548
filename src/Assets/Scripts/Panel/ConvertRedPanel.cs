/*
 * Red equipment shop with two payment routes, gold or red souls. Like the task-point shop, each
 * enable reloads the ConvertRed entries starting at 200, rebuilds the slots, clears the selection,
 * and shows both balances. Both buy methods create the item at level 4 through
 * GameData.GetItemByID. Each deducts only its own currency and refreshes only its own label, and
 * only after the bag accepts the item.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ConvertRedPanel : MonoBehaviour
{
    /// <summary>
    /// Static handle to the first ConvertRedPanel. It is separate from ConvertPanel.cp because it
    /// is declared in a different class.
    /// </summary>
    public static ConvertRedPanel cp;
    public List<Shop> shopList;
    public List<Item> itemList;
    public Text nameTxt;
    public Text descTxt;
    public Text redSoulTxt;
    public Text glodTxt;
    public ConvertRedSlot slotPrefab;
    public GameObject content;
    public Shop currShop;
    void Awake()
    {
        if (cp != null)
        {
            Destroy(this);
            return;
        }
        cp = this;
        
    }

    private void OnEnable()
    {
        InitShop();
        nameTxt.text = "";
        descTxt.text = "";
        currShop = null;
        redSoulTxt.text = GameData.Instance.GetPlayerData().resolve.ToString();
        glodTxt.text = GameData.Instance.GetPlayerData().glod.ToString();
    }
    internal void ShowShopDesc(Item item)
    {
        // The description shows both prices because either buy button can then act on this same
        // currShop.
        currShop = shopList.Find(shop => shop.itemID == item.itemID);
        nameTxt.text = item.itemName;
        descTxt.text = "装备等级:" + item.itemEquipLevel +"\r\n"+ EquipUtils.ShowItemAttr(item) + "\r\n商品售卖:" + currShop.glod + "金币\r\n商品兑换: " + currShop.red + " 红魂";
        DisSelItem(content, item, "ConvertRedSlot(Clone)");
    }

    public void DisSelItem(GameObject content, Item item, string name)
    {
        // Same highlight rule as the task-point shop, but it matches slots named
        // "ConvertRedSlot(Clone)".
        foreach (Transform child in content.transform.GetComponentsInChildren<Transform>())
        {
            if (name.Equals(child.name))
            {
                ConvertRedSlot itemSlot = child.GetComponent<ConvertRedSlot>();
                Image disImage = child.GetChild(0).GetComponent<Image>();
                if (item.itemID == itemSlot.slotItem.itemID)
                {
                    disImage.sprite = GameData.Instance.SelSprite;
                    disImage.color = GameData.Instance.GetColorByLevel(itemSlot.slotItem.itemLevel);
                }
                else
                {
                    disImage.sprite = GameData.Instance.DisSprite;
                }
            }
        }
    }

    private void InitShop()
    {
        shopList = new List<Shop>();
        itemList = new List<Item>();
        // Example: if CONVERT_RED_COUNT is 2, this loads ConvertRed200 and ConvertRed201, along
        // with the items they reference.
        for (int i = 200; i < 200 + Content.CONVERT_RED_COUNT; i++)
        {
            Shop shop = Resources.Load<Shop>("Shop/ConvertRed" + i);
            shopList.Add(shop);
            Item item = Resources.Load<Item>("Items/Item" + shop.itemID);
            itemList.Add(item);
        }
        RefreshBagItem();
    }

    public void RefreshBagItem()
    {
        // The deferred Destroy keeps childCount stable here, so all old slots are cleared before
        // new ones are added.
        for (int i = 0; i < content.transform.childCount; i++)
        {
            if (content.transform.childCount == 0)
            {
                break;
            }
            Destroy(content.transform.GetChild(i).gameObject);                      
        }
        for(int i=0; i<shopList.Count;i++)
        {
            CreateNewItem(itemList[i]);
        }
    }

    private void CreateNewItem(Item item)
    {
        // Each slot shows the item's sprite and a background color from its item level. Its local
        // scale is reset after parenting.
        ConvertRedSlot slot = Instantiate(slotPrefab, content.transform.position, Quaternion.identity);
        slot.slotItem = item;
        slot.slotImage.sprite = Resources.Load<Sprite>(item.itemImagePath);
        slot.bgImage.color = GameData.Instance.GetColorByLevel(item.itemLevel);
        slot.gameObject.transform.SetParent(content.transform);
        slot.gameObject.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Gold route: the selection, VIP and gold checks run in that order, and it never touches red
    /// souls.
    /// </summary>
    public void OnBuyGlod()
    {
        if (currShop == null)
        {
            ItemUseManager.ium.ShowTxt("请先选择需要购买的商品");
            return;
        }
        PlayerDataEntity player = GameData.Instance.GetPlayerData();
        if (player.vipLevel < currShop.buyLevel)
        {
            ItemUseManager.ium.ShowTxt("VIP等级不足 , 不能兑换");
            return;
        }
        if (player.glod < currShop.glod)
        {
            ItemUseManager.ium.ShowTxt("金币数量不足 , 不能兑换");
            return;
        }
        // The item is created at level 4 on both the gold and red-soul routes.
        Item item = GameData.Instance.GetItemByID(currShop.itemID, 4);
        if (ItemManager.im.AddItemToBag(item)) //如果有空余背包可以塞入
        {
            // A price of 0 skips the deduction, so the item is free on this route.
            if (currShop.glod > 0)
            {
                player.glod -= currShop.glod;
            }
            GameData.Instance.SaveItem(item);
            GameData.Instance.SavePlayerData();
            ItemUseManager.ium.ShowTxt("商品购买成功");
        }
        // Only the gold label is refreshed; the red-soul count shown stays as it was.
        glodTxt.text = GameData.Instance.GetPlayerData().glod.ToString();
    }

    /// <summary>
    /// Red-soul route: the same order of checks, but paid from player.resolve.
    /// </summary>
    public void OnBuyShop()
    {
        if (currShop == null)
        {
            ItemUseManager.ium.ShowTxt("请先选择需要兑换的商品");
            return;
        }
        PlayerDataEntity player = GameData.Instance.GetPlayerData();
        if (player.vipLevel < currShop.buyLevel)
        {
            ItemUseManager.ium.ShowTxt("VIP等级不足 , 不能兑换");
            return;
        }
        // The red-soul balance is stored in player.resolve and shown in redSoulTxt.
        if (player.resolve < currShop.red)
        {
            ItemUseManager.ium.ShowTxt("红魂数量不足 , 不能兑换");
            return;
        }
        Item item = GameData.Instance.GetItemByID(currShop.itemID, 4);
        // When the bag is full, nothing is deducted or saved, and the method falls through to
        // refresh the label.
        if (ItemManager.im.AddItemToBag(item)) //如果有空余背包可以塞入
        {
            if (currShop.red > 0)
            {
                player.resolve -= currShop.red;
            }
            GameData.Instance.SaveItem(item);
            GameData.Instance.SavePlayerData();
            ItemUseManager.ium.ShowTxt("商品兑换成功");
        }
        redSoulTxt.text = GameData.Instance.GetPlayerData().resolve.ToString();
    }
}
