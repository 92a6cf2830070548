/*
 * Builds the scripts of four trade panels: shop, task-mark exchange, red-soul exchange and
 * crafting. Each follows the same steps: add the script, give it a Content node for its slots and
 * a slot prefab whose click calls that slot's OnClick, let Ui.Fill make leaves for its unset Text,
 * Image, Slider and InputField fields, and add an action button bound to the script's handler.
 */
using UnityEngine;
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
        shop.slotPrefab = SlotPrefab<ShopSlot>(s => s.OnClick);
        Ui.Fill(shop);
        Ui.Button("BuyShopBtn", menu.ShopPanel.transform, "购买", shop.OnBuyShop);

        ConvertPanel convert = menu.ConvertPanel.AddComponent<ConvertPanel>();
        convert.content = Ui.Node("Content", menu.ConvertPanel.transform);
        convert.slotPrefab = SlotPrefab<ConvertSlot>(s => s.OnClick);
        // markTxt and redSoulTxt below are set before Ui.Fill, which skips fields that are already
        // set, so they get no second leaf.
        convert.markTxt = Ui.Text("TaskMarkTxt", menu.ConvertPanel.transform);
        Ui.Fill(convert);
        Ui.Button("ConvertShopBtn", menu.ConvertPanel.transform, "兑换", convert.OnBuyShop);

        ConvertRedPanel red = menu.RedPanel.AddComponent<ConvertRedPanel>();
        red.content = Ui.Node("Content", menu.RedPanel.transform);
        red.slotPrefab = SlotPrefab<ConvertRedSlot>(s => s.OnClick);
        red.redSoulTxt = Ui.Text("RedSoulTxt", menu.RedPanel.transform);
        Ui.Fill(red);
        Ui.Button("RedShopBtn", menu.RedPanel.transform, "红魂兑换", red.OnBuyShop);
        Ui.Button("RedGlodBtn", menu.RedPanel.transform, "金币购买", red.OnBuyGlod);

        MakePanelInit make = menu.MakePanel.AddComponent<MakePanelInit>();
        make.content = Ui.Node("Content", menu.MakePanel.transform);
        make.slotPrefab = SlotPrefab<MakeSlot>(s => s.OnClick);
        Ui.Fill(make);
        Ui.Button("MakeItemBtn", menu.MakePanel.transform, "合成", make.MakeItem);
    }
}
