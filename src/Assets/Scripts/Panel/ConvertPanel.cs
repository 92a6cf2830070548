/*
 * Exchange shop paid in task points. On every enable it reloads the shop entries and their items
 * from Resources, rebuilds the slot grid, clears the selection, and shows the player's task
 * points. ShowShopDesc sets the chosen entry and highlights its slot. OnBuyShop checks the
 * selection, VIP level and points, then puts the item in the bag. Points are deducted and saved
 * only when the bag accepts the item.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ConvertPanel : MonoBehaviour
{
    /// <summary>
    /// Static handle to the first instance. A later instance removes only its own component in
    /// Awake.
    /// </summary>
    public static ConvertPanel cp;
    public List<Shop> shopList;
    public List<Item> itemList;
    public Text nameTxt;
    public Text descTxt;
    public Text markTxt;
    public ConvertSlot slotPrefab;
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
        markTxt.text = GameData.Instance.GetPlayerData().taskMark.ToString();
    }
    internal void ShowShopDesc(Item item)
    {
        // currShop is the entry whose itemID matches the selected item. OnBuyShop buys whatever
        // this field holds.
        currShop = shopList.Find(shop => shop.itemID == item.itemID);
        nameTxt.text = item.itemName;
        descTxt.text = EquipUtils.ShowItemAttr(item)+"\r\n商品兑换: "+ currShop.mark + " 任务积分";
        DisSelItem(content, item, "ConvertSlot(Clone)");
    }

    public void DisSelItem(GameObject content, Item item, string name)
    {
        // GetComponentsInChildren walks every depth and includes content itself, so filtering by
        // the clone name keeps only slot objects.
        foreach (Transform child in content.transform.GetComponentsInChildren<Transform>())
        {
            if (name.Equals(child.name))
            {
                ConvertSlot itemSlot = child.GetComponent<ConvertSlot>();
                // Child 0 is the slot's selection image. The chosen slot gets SelSprite tinted by
                // item level; the others get DisSprite, and their color is left unchanged.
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
        // Example: if CONVERT_COUNT is 3, this loads Convert100 to Convert102. itemList[i] always
        // pairs with shopList[i].
        for (int i = 100; i < 100 + Content.CONVERT_COUNT; i++)
        {
            Shop shop = Resources.Load<Shop>("Shop/Convert" + i);
            shopList.Add(shop);
            Item item = Resources.Load<Item>("Items/Item" + shop.itemID);
            itemList.Add(item);
        }
        RefreshBagItem();
    }

    public void RefreshBagItem()
    {
        // Destroy takes effect at the end of the frame, so childCount doesn't shrink inside this
        // loop and every old slot gets removed.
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
        // Parenting with the world position kept can change local scale under a scaled canvas,
        // which is why the scale is reset to 1 after SetParent.
        ConvertSlot slot = Instantiate(slotPrefab, content.transform.position, Quaternion.identity);
        slot.slotItem = item;
        slot.slotImage.sprite = Resources.Load<Sprite>(item.itemImagePath);
        slot.bgImage.color = GameData.Instance.GetColorByLevel(item.itemLevel);
        slot.gameObject.transform.SetParent(content.transform);
        slot.gameObject.transform.localScale = new Vector3(1, 1, 1);
    }

    public void OnBuyShop()
    {
        if(currShop == null)
        {
            ItemUseManager.ium.ShowTxt("请先选择需要兑换的商品");
            return;
        }
        // The checks run in order: selection, then VIP level, then task points. Each failure shows
        // a message and buys nothing.
        PlayerDataEntity player = GameData.Instance.GetPlayerData();
        if(player.vipLevel < currShop.buyLevel)
        {
            ItemUseManager.ium.ShowTxt("VIP等级不足 , 不能兑换");
            return;
        }
        if(player.taskMark < currShop.mark)
        {
            ItemUseManager.ium.ShowTxt("任务积分不足 , 不能兑换");
            return;
        }
        // If the bag is full, AddItemToBag returns false. No points are deducted, nothing is
        // saved, and no message is shown here.
        Item item = ItemManager.im.AddItemByID(currShop.itemID, 1);       
        if (ItemManager.im.AddItemToBag(item)) //如果有空余背包可以塞入
        {
            if(currShop.mark > 0)
            {
                player.taskMark -= currShop.mark;
            }
            GameData.Instance.SaveItem(item);
            GameData.Instance.SavePlayerData();
            ItemUseManager.ium.ShowTxt("商品兑换成功");
        }
        // The points label is refreshed on every path that reaches this line, success or not.
        markTxt.text = GameData.Instance.GetPlayerData().taskMark.ToString();
    }
}
