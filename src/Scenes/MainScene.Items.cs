/*
 * Builds the bag, the player panel and the item showcases in code. The bag has three tab parts
 * that share the item manager's slot prefab; each part has its own manager, content node and
 * action buttons. The equipment part starts visible and is pre-filled with starter slots.
 * BuildPlayerPanel links nine worn-equipment images to one detail panel and an enhancing panel.
 * The showcase, gift and drop-description panels stay hidden until opened.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Items and the player: the bag (props, equipment, fragments), the player panel with the worn equipment's details
/// and enhancing, the item showcases, the gifts and a drop's description.
/// </summary>
internal static partial class MainScene
{
    static partial void BuildItems()
    {
        Transform bag = menu.BagPanel.transform;
        // Only the equipment part starts active; the prop and fragment parts stay hidden until
        // their tab is clicked.
        GameObject prop = Ui.Node("PropPanel", bag, false);
        GameObject equip = Ui.Node("EquipPanel", bag);
        GameObject ring = Ui.Node("RingPanel", bag, false);
        Ui.Button("PropTab", bag, "道具", () => Tab(prop, equip, ring));
        Ui.Button("EquipTab", bag, "装备", () => Tab(equip, prop, ring));
        Ui.Button("RingTab", bag, "碎片", () => Tab(ring, prop, equip));

        PropPanelManager ppm = prop.AddComponent<PropPanelManager>();
        ppm.slotPrefab = itemManager.slotPrefab;
        ppm.content = Ui.Node("Content", prop.transform);
        ppm.useBtn = Ui.Button("UseBtn", prop.transform, "使用", ppm.UseItem);
        Ui.Button("SaleBtn", prop.transform, "出售", ppm.SaleItem);
        // Fill creates a leaf only for Text, Image, Slider or InputField fields that are still
        // unset, so the nodes and buttons assigned above are kept.
        Ui.Fill(ppm);

        EquipPanelManager epm = equip.AddComponent<EquipPanelManager>();
        epm.slotPrefab = itemManager.slotPrefab;
        epm.content = Ui.Node("Content", equip.transform);
        // 新游戏首次打开不刷新: 场景里摆好的新手装备 (FileUtils 建档时写入的同一物品)
        foreach (int id in new[] { 100, 200, 300, 400 }) StarterSlot(epm.content, id);
        epm.equipBtn = Ui.Button("EquipBtn", equip.transform, "装备", epm.Equip);
        Ui.Button("SaleBtn", equip.transform, "出售", epm.SaleItem);
        Ui.Button("WSaleBtn", equip.transform, "出售白装", epm.WSaleItem);
        Ui.Button("GSaleBtn", equip.transform, "出售绿装", epm.GSaleItem);
        // The worn-equipment panel starts hidden and is closed by its own button, which calls
        // CloseShowEquipPanel.
        epm.showEquipPanel = Ui.Node("WornEquipPanel", equip.transform, false);
        Transform worn = epm.showEquipPanel.transform;
        Ui.Text("WornTip", worn, "已装备:");
        epm.nameTxt = Ui.Text("nameTxt", worn);
        epm.levelTxt = Ui.Text("levelTxt", worn);
        epm.showAttrTxt = Ui.Text("showAttrTxt", worn);
        epm.image = Ui.Node<Image>("image", worn);
        Ui.Button("CloseBtn", worn, "关闭", epm.CloseShowEquipPanel);
        Ui.Fill(epm);

        RingPanelManager rpm = ring.AddComponent<RingPanelManager>();
        rpm.slotPrefab = itemManager.slotPrefab;
        rpm.content = Ui.Node("Content", ring.transform);
        rpm.resolveBtn = Ui.Button("ResolveBtn", ring.transform, "分解", rpm.ResolveItem);
        Ui.Fill(rpm);

        BuildPlayerPanel();

        // 展示: 充值面板的红色装备, 幸运面板的礼物, 掉落物品的描述
        GameObject showcase = Ui.Node("ShowEquipPanel1", menu.BuyPanel.transform, false);
        Ui.Fill(showcase.AddComponent<ShowEquipPanel1>());
        Ui.Close(showcase);
        // Each showcase button carries its item ID, is labelled with the item's name, and shares
        // the single hidden showcase panel.
        foreach (int id in new[] { 700, 703, 706 })
        {
            Button b = Ui.Button("ShowEquip" + id, menu.BuyPanel.transform, Resources.Load<Item>("Items/Item" + id).itemName);
            ShowEquip se = b.gameObject.AddComponent<ShowEquip>();
            se.itemID = id;
            se.showPanel = showcase;
            b.onClick.AddListener(se.OnClick);
        }
        // Each pair is an item ID, then an item level: items 1 and 17 at level 2, item 700 at
        // level 4.
        foreach (int[] gift in new[] { new[] { 1, 2 }, new[] { 17, 2 }, new[] { 700, 4 } })
        {
            Button b = Ui.Button("GetItem" + gift[0], luckPanel.transform, Resources.Load<Item>("Items/Item" + gift[0]).itemName);
            GetItem2Bag g = b.gameObject.AddComponent<GetItem2Bag>();
            g.itemID = gift[0];
            g.itemlevel = gift[1];
            b.onClick.AddListener(g.GetItem);
        }
        // The drop-description panel hangs off the canvas rather than the bag, and gets its close
        // button after Fill.
        gameData.showEquipDescPanel = Ui.Node("EquipDescPanel", canvas, false);
        Ui.Fill(gameData.showEquipDescPanel.AddComponent<ShowEquipDesc>());
        Ui.Close(gameData.showEquipDescPanel);
    }

    /// <summary>The player's stats and worn equipment; a worn item shows its details, from which it is enhanced.</summary>
    static void BuildPlayerPanel()
    {
        Transform panel = menu.PlayerPanel.transform;
        // Fill must run first, because it creates the equipment Image fields that are read below.
        PlayerPanelScript pps = Ui.Fill(menu.PlayerPanel.AddComponent<PlayerPanelScript>());
        menu.PlayerPanel.AddComponent<EquipListManager>();

        GameObject detail = Ui.Node("EquipDetailPanel", panel, false);
        Text nameTxt = Ui.Text("nameTxt", detail.transform);
        Text levelTxt = Ui.Text("levelTxt", detail.transform);
        Text attrTxt = Ui.Text("showAttrTxt", detail.transform);
        Image image = Ui.Node<Image>("image", detail.transform);
        Ui.Close(detail);

        GameObject power = Ui.Node("EquipPowerPanel", panel, false);
        EquipPowerPanel epp = power.AddComponent<EquipPowerPanel>();
        // The enhancing panel shares the detail panel's attribute text. Because the field is set
        // before Fill, Fill creates no separate text.
        epp.showAttrTxt = attrTxt;
        Ui.Button("StoneUpBtn", power.transform, "强化石强化", epp.EquipUpLevel);
        Ui.Button("GlodUpBtn", power.transform, "金币强化", epp.EquipUpLevelByGlod);
        Ui.Close(power);
        Ui.Fill(epp);
        // The detail panel's enhance button only shows the enhancing panel.
        Ui.Button("PowerBtn", detail.transform, "强化", () => power.SetActive(true));

        Image[] images = { pps.handImage, pps.clotImage, pps.armsImage, pps.neckImage, pps.ringImage, pps.shoesImage,
            pps.field1Image, pps.field2Image, pps.field3Image };
        // Tags pair with images by index, so images[0] gets "head" and images[8] gets "field3".
        string[] tags = { "head", "clot", "arms", "neck", "ring", "shoes", "field1", "field2", "field3" };
        for (int i = 0; i < images.Length; i++)
        {
            images[i].tag = tags[i];
            // All nine handlers share one detail panel and its texts; thisImage tells each handler
            // which slot was clicked.
            ShowEquipPanel sep = images[i].gameObject.AddComponent<ShowEquipPanel>();
            sep.showEquip = detail;
            sep.nameTxt = nameTxt;
            sep.levelTxt = levelTxt;
            sep.showAttrTxt = attrTxt;
            sep.image = image;
            sep.thisImage = images[i];
            images[i].gameObject.AddComponent<Button>().onClick.AddListener(sep.ShowEquipDesc);
        }
    }

    /// <summary>A bag tab: shows its part, hides the others.</summary>
    static void Tab(GameObject show, GameObject hide1, GameObject hide2)
    {
        // The two other parts are hidden before the chosen one is shown, so exactly one part is
        // active afterwards.
        hide1.SetActive(false);
        hide2.SetActive(false);
        show.SetActive(true);
    }

    /// <summary>A new player's starter in the equipment list, as the scene holds it before the first refresh.</summary>
    static void StarterSlot(GameObject content, int id)
    {
        // The slot's texts are fixed, count "1" and power "+12", and are not read from save data.
        Slot slot = Object.Instantiate(itemManager.slotPrefab);
        slot.transform.SetParent(content.transform);
        slot.slotItem = Resources.Load<Item>("Items/Item" + id);
        slot.slotNumber.text = "1";
        slot.slotPower.text = "+12";
    }
}
