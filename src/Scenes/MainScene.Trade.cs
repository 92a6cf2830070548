using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Trade and crafting: the shop, the exchange for task marks, the exchange for red souls or gold, crafting.
/// </summary>
internal static partial class MainScene
{
    static partial void BuildTrade()
    {
        ShopPanel shop = menu.ShopPanel.AddComponent<ShopPanel>();
        shop.content = Ui.Node("Content", menu.ShopPanel.transform);
        shop.slotPrefab = TradeSlot<ShopSlot>(s => s.OnClick, (s, bg) => s.bgImage = bg);
        Ui.Fill(shop);
        Ui.Button("BuyShopBtn", menu.ShopPanel.transform, "购买", shop.OnBuyShop);

        ConvertPanel convert = menu.ConvertPanel.AddComponent<ConvertPanel>();
        convert.content = Ui.Node("Content", menu.ConvertPanel.transform);
        convert.slotPrefab = TradeSlot<ConvertSlot>(s => s.OnClick, (s, bg) => s.bgImage = bg);
        convert.markTxt = Ui.Text("TaskMarkTxt", menu.ConvertPanel.transform);
        Ui.Fill(convert);
        Ui.Button("ConvertShopBtn", menu.ConvertPanel.transform, "兑换", convert.OnBuyShop);

        ConvertRedPanel red = menu.RedPanel.AddComponent<ConvertRedPanel>();
        red.content = Ui.Node("Content", menu.RedPanel.transform);
        red.slotPrefab = TradeSlot<ConvertRedSlot>(s => s.OnClick, (s, bg) => s.bgImage = bg);
        red.markTxt = Ui.Text("RedSoulTxt", menu.RedPanel.transform);
        Ui.Fill(red);
        Ui.Button("RedShopBtn", menu.RedPanel.transform, "红魂兑换", red.OnBuyShop);
        Ui.Button("RedGlodBtn", menu.RedPanel.transform, "金币购买", red.OnBuyGlod);

        MakePanelInit make = menu.MakePanel.AddComponent<MakePanelInit>();
        make.content = Ui.Node("Content", menu.MakePanel.transform);
        make.slotPrefab = TradeSlot<MakeSlot>(s => s.OnClick, (s, bg) => s.bgImage = bg);
        Ui.Fill(make);
        Ui.Button("MakeItemBtn", menu.MakePanel.transform, "合成", make.MakeItem);
    }

    /// <summary>A trade slot prefab: its first child is the frame (bgImage) that the panel's DisSelItem marks,
    /// then the icon (and count); a click calls the slot's own OnClick.</summary>
    static T TradeSlot<T>(Func<T, UnityAction> onClick, Action<T, Image> setBg) where T : MonoBehaviour
    {
        T slot = Ui.Node<T>(typeof(T).Name, canvas);
        setBg(slot, Ui.Node<Image>("bgImage", slot.transform));
        Ui.Fill(slot).gameObject.AddComponent<Button>().onClick.AddListener(onClick(slot));
        Resources.AddPrefab(slot.gameObject);
        return slot;
    }
}
