/*
 * Runs the shop window. Awake stores the first instance in the static sp field and builds the
 * catalogue: Shop assets Shop/Shop1 to ShopN, each naming an item, plus the item loaded for each,
 * kept in two lists that share one index. Clicking a slot calls ShowShopDesc, which records the
 * matching Shop entry and highlights that slot. OnBuyShop checks the selection, VIP level and
 * gold, then adds the item to the bag, charges the price and saves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopPanel : MonoBehaviour {
    public static ShopPanel sp;
    public List<Shop> shopList;
    public List<Item> itemList;
    public Text nameTxt;
    public Text descTxt;
    public ShopSlot slotPrefab;
    public GameObject content;
    public Shop currShop;

    private void Awake()
    {
        // A duplicate removes only its component and never runs InitShop.
        if(ShopPanel.sp != null)
        {
            GameObject.Destroy(this);return;
        }
        InitShop();
        ShopPanel.sp = this;
    }

    void OnEnable()
    {
        nameTxt.text = "";
        descTxt.text = "";
        // Clearing the selection on each enable means OnBuyShop asks for a fresh pick every time
        // the shop opens.
        currShop = null;
    }
    
    /// <summary>
    /// 展示商品详情
    /// </summary>
    /// <param name="item"></param>
    internal void ShowShopDesc(Item item)
    {
        //拿到当前商品对应的商店信息
        currShop = shopList.Find(shop => shop.itemID == item.itemID);
        this.nameTxt.text = item.itemName;
        this.descTxt.text = EquipUtils.ShowItemAttr(item) + "\r\n" +
                            "商品售价: " + currShop.glod +" 金币 \r\n"+
                            "VIP限制:" +currShop.buyLevel;
        // "ShopSlot(Clone)" is the name Unity gives an instance of a prefab named ShopSlot, which
        // is how slots are told apart from other children.
        DisSelItem(this.content, item, "ShopSlot(Clone)");
    }

    public void DisSelItem(GameObject content, Item item, string name)
    {
        // GetComponentsInChildren includes content itself and descendants at every depth; the name
        // test keeps only slot roots.
        foreach (Transform child in content.transform.GetComponentsInChildren<Transform>())
        {
            if (name.Equals(child.name))
            {
                ShopSlot slot = child.GetComponent<ShopSlot>();
                // A slot's first child holds its background image. The selected slot gets the
                // select sprite and its item's level colour; the others get the disabled sprite
                // and keep their colour.
                Image bg = child.GetChild(0).GetComponent<Image>();
                if (item.itemID == slot.slotItem.itemID)
                {
                    bg.sprite = GameData.Instance.SelSprite;
                    bg.color = GameData.Instance.GetColorByLevel(slot.slotItem.itemLevel);
                }
                else
                {
                    bg.sprite = GameData.Instance.DisSprite;
                }
            }
        }
    }
    /// <summary>
    /// 初始化商店
    /// </summary>
    private void InitShop()
    {
        this.shopList = new List<Shop>();
        this.itemList = new List<Item>();
        // i starts at 0, so assets Shop1 to ShopN are loaded; shopList and itemList are filled
        // together so RefreshBagItem can pair them by index.
        for (int i = 0; i < Content.SHOP_COUNT; i++)
        {
            Shop shop = Resources.Load<Shop>("Shop/Shop" + (i + 1));
            shopList.Add(shop);
            Item item = Resources.Load<Item>("Items/Item" + shop.itemID);
            itemList.Add(item);
        }
        RefreshBagItem();
    }

    public void RefreshBagItem()
    {
        // Destroy is deferred to the end of the frame, so the indices stay valid while the old
        // slots are removed.
        for (int i = 0; i < content.transform.childCount; i++)
        {
            if (content.transform.childCount == 0)
                break;
            GameObject.Destroy(content.transform.GetChild(i).gameObject);
        }

        for (var i = 0; i < this.shopList.Count; i++)
        {
            this.CreateNewItem(this.itemList[i],this.shopList[i]);
        }
    }
    /// <summary>
    /// 创建新商品
    /// </summary>
    /// <param name="item"></param>
    /// <param name="shop"></param>
    private void CreateNewItem(Item item , Shop shop)
    {
        ShopSlot slot = Instantiate(slotPrefab, content.transform.position, Quaternion.identity);
        slot.slotItem = item;
        slot.slotImage.sprite = Resources.Load<Sprite>(item.itemImagePath);
        slot.bgImage.color = GameData.Instance.GetColorByLevel(item.itemLevel);
        // A slot shows the quantity one purchase gives, not a bag count.
        slot.numberTxt.text = shop.count.ToString();
        slot.gameObject.transform.SetParent(content.transform);
        slot.gameObject.transform.localScale = new Vector3(1, 1, 1);
    }
    /// <summary>
    /// 点击购买道具
    /// </summary>
    public void OnBuyShop()
    {
        if(this.currShop == null)
        {
            ItemUseManager.ium.ShowTxt("请先选择需要购买的商品");
            return;
        }
        //玩家数据
        PlayerDataEntity playData = GameData.Instance.GetPlayerData();
        //购买限制
        if(playData.vipLevel < currShop.buyLevel)
        {
            ItemUseManager.ium.ShowTxt("VIP等级不足 , 不能购买");
            return;
        }
        //购买金币限制
        if(playData.glod < currShop.glod)
        {
            ItemUseManager.ium.ShowTxt("金币不足");
            return;
        }
        //添加放入背包
        Item item = ItemManager.im.AddItemByID(currShop.itemID, currShop.count);
        // When AddItemToBag fails, no gold is taken and nothing is saved.
        if (ItemManager.im.AddItemToBag(item))
        {
            //金币
            if (currShop.glod > 0)
            {
                playData.glod -= currShop.glod;
            }
            GameData.Instance.SaveItem(item);
            GameData.Instance.SavePlayerData();
            ItemUseManager.ium.ShowTxt("商品购买成功");
        }
        // The top bar is refreshed whether or not the purchase went through.
        ItemUseManager.ium.UpdateTopData();
    }
}
