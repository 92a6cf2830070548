/*
 * Crafting panel: each time it is enabled it reloads the recipes Make/Make1, Make/Make2 and on
 * until the first missing one, rebuilds one slot per recipe showing its product, and clears the
 * texts and the chosen recipe. ShowMakeDesc and ShowMakeSrcs take a product item, look its recipe
 * up by product id and set currMake, which MakeItem then checks and crafts. Materials come from
 * Srcs and bag counts from HasCount, so the shown counts and the crafting check read the same
 * numbers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 合成面板: 配方 Make/Make1.. 列表 , 配方说明 , 材料 , 合成
/// </summary>
public class MakePanelInit : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance's Awake; a later instance destroys only its own component, not its
    /// GameObject.
    /// </summary>
    public static MakePanelInit mpi;
    public List<Make> makeList;
    public MakeSlot slotPrefab;
    public GameObject content;
    public Text nameTxt;
    public Text descTxt;
    public Text srcsTxt;
    public Make currMake;

    private void Awake()
    {
        if (mpi != null)
        {
            Destroy(this);
            return;
        }
        mpi = this;
    }

    private void OnEnable()
    {
        InitMake();
        nameTxt.text = "";
        descTxt.text = "";
        srcsTxt.text = "";
        currMake = null;
    }

    private void InitMake()
    {
        makeList = new List<Make>();
        // There is no upper bound: the loop ends at the first index with no asset, so with Make1,
        // Make2 and Make4 only two recipes load.
        for (int i = 1; ; i++)
        {
            Make make = Resources.Load<Make>("Make/Make" + i);
            if (make == null)
            {
                break;
            }
            makeList.Add(make);
        }
        // Destroy takes effect at the end of the frame, so childCount stays the same during this
        // loop and every old slot is reached by index.
        for (int i = 0; i < content.transform.childCount; i++)
        {
            Destroy(content.transform.GetChild(i).gameObject);
        }
        foreach (Make make in makeList)
        {
            Item item = Resources.Load<Item>("Items/Item" + make.itemId);
            MakeSlot slot = Instantiate(slotPrefab, content.transform.position, Quaternion.identity);
            slot.slotItem = item;
            slot.slotImage.sprite = Resources.Load<Sprite>(item.itemImagePath);
            slot.bgImage.color = GameData.Instance.GetColorByLevel(item.itemLevel);
            // SetParent keeps the world transform by default, which can change the slot's scale,
            // so the scale is reset to 1 afterwards.
            slot.gameObject.transform.SetParent(content.transform);
            slot.gameObject.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    //配方说明
    public void ShowMakeDesc(Item item)
    {
        currMake = makeList.Find(m => m.itemId == item.itemID);
        nameTxt.text = currMake.makeName;
        descTxt.text = EquipUtils.ShowItemAttr(item) + "\r\n金币: " + currMake.glod + "  银币: " + currMake.silver + "  红魂: " + currMake.resolve;
    }

    //配方材料: 需要数量和背包中的数量
    public void ShowMakeSrcs(Item item)
    {
        currMake = makeList.Find(m => m.itemId == item.itemID);
        string str = "";
        // For a recipe needing 3 of item 5 with 2 in the bag, the line shows that item's name,
        // then ": 2 / 3".
        foreach (KeyValuePair<int, long> src in Srcs(currMake))
        {
            Item srcItem = GameData.Instance.GetItemByID(src.Key);
            str += srcItem.itemName + ": " + HasCount(src.Key) + " / " + src.Value + "\r\n";
        }
        srcsTxt.text = str;
    }

    //合成物品
    public void MakeItem()
    {
        if (currMake == null)
        {
            ItemUseManager.ium.ShowTxt("请先选择配方");
            return;
        }
        PlayerDataEntity player = GameData.Instance.GetPlayerData();
        if (player.glod < currMake.glod)
        {
            ItemUseManager.ium.ShowTxt("金币不足");
            return;
        }
        if (player.silver < currMake.silver)
        {
            ItemUseManager.ium.ShowTxt("银币不足");
            return;
        }
        if (player.resolve < currMake.resolve)
        {
            ItemUseManager.ium.ShowTxt("红魂不足");
            return;
        }
        // Every cost and material is checked before anything is created or spent, and only the
        // first shortage is reported.
        Dictionary<int, long> srcs = Srcs(currMake);
        foreach (KeyValuePair<int, long> src in srcs)
        {
            if (HasCount(src.Key) < src.Value)
            {
                ItemUseManager.ium.ShowTxt("材料不足");
                return;
            }
        }
        Item item = ItemManager.im.AddItemByID(currMake.itemId, 1);
        // The product goes into the bag before payment, so when the bag refuses it the player
        // keeps all gold, silver, red souls and materials.
        if (!ItemManager.im.AddItemToBag(item))
        {
            return;
        }
        player.glod -= currMake.glod;
        player.silver -= currMake.silver;
        player.resolve -= currMake.resolve;
        foreach (KeyValuePair<int, long> src in srcs)
        {
            Item bagItem = GameData.Instance.FindItemByBag(GameData.Instance.GetItemByID(src.Key));
            // A result of 1 saves the reduced stack and 2 deletes the bag item; any other result
            // saves nothing for it.
            switch (ItemManager.im.SubItemByBag(bagItem, src.Value))
            {
                case 1: GameData.Instance.SaveItem(bagItem); break;
                case 2: GameData.Instance.DelItem(bagItem); break;
            }
        }
        GameData.Instance.SaveItem(item);
        ItemUseManager.ium.ShowTxt("合成成功: " + item.itemName);
        GameData.Instance.SavePlayerData();
        ItemUseManager.ium.UpdateTopData();
        ShowMakeSrcs(GameData.Instance.GetItemByID(currMake.itemId));
    }

    private Dictionary<int, long> Srcs(Make make)
    {
        Dictionary<int, long> srcs = new Dictionary<int, long>();
        // Slots with an id of 0 or less are empty. If two slots name the same id, the later count
        // replaces the earlier one, so 2 of item 7 then 3 of item 7 gives {7: 3}.
        if (make.item1ID > 0) srcs[make.item1ID] = make.item1Count;
        if (make.item2ID > 0) srcs[make.item2ID] = make.item2Count;
        if (make.item3ID > 0) srcs[make.item3ID] = make.item3Count;
        return srcs;
    }

    private long HasCount(int id)
    {
        Item bagItem = GameData.Instance.FindItemByBag(GameData.Instance.GetItemByID(id));
        return bagItem == null ? 0 : bagItem.itemCount;
    }
}
