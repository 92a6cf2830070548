/*
 * Builds scene 1 in a fixed order: the GameData object and its selection sprites, the camera and
 * canvas, the item managers with their slot prefabs, the top bar texts, the menu with its buttons
 * and one closed panel per button, then the help, start and dialog panels, and last the area
 * builders. The static fields hold what the builders in the other MainScene files share, so they
 * must be set before those Build* calls. Panel and SlotPrefab build the repeated pieces, and
 * MenuButton adds a red-point child to the buttons marked true.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Scene 1, the main scene: GameData first (its Awake loads the save), the managers, the top bar, the menu with the
/// panel each button opens, and the guidance panels. Each area fills its own panels (MainScene.*.cs).
/// </summary>
internal static partial class MainScene
{
    /// <summary>
    /// Set only inside Build and read by the Build* methods of the other MainScene files.
    /// </summary>
    static GameData gameData;
    static Transform canvas;
    static MenuBtnControl menu;
    static ItemManager itemManager;
    static ItemUseManager itemUse;
    // 主城第二个NPC打开的面板
    static GameObject luckPanel;

    public static void Build()
    {
        gameData = Ui.Node<GameData>("GameData", null);
        gameData.SelSprite = Ui.Sprite("UI/Sel");
        gameData.DisSprite = Ui.Sprite("UI/Dis");
        Ui.Node<Camera>("Main Camera", null).gameObject.AddComponent<CameraScript>();
        canvas = Ui.Node<Canvas>("Canvas", null).transform;

        itemManager = Ui.Node<ItemManager>("ItemManager", canvas);
        itemManager.slotPrefab = SlotPrefab<Slot>(s => s.OnClick);
        itemManager.dslotPrefab = SlotPrefab<DropSlot>(s => s.OnClick);

        Transform top = Ui.Node("TopBar", canvas).transform;
        // itemUse has to exist before any Panel call, because Panel("BagPanel") wires
        // itemUse.OnCloseBagPanel into its close button.
        itemUse = Ui.Node<ItemUseManager>("ItemUseManager", canvas);
        itemUse.glod = Ui.Text("GlodTxt", top);
        itemUse.silver = Ui.Text("SilverTxt", top);
        itemUse.level = Ui.Text("LevelTxt", top);
        itemUse.exp = Ui.Text("ExpTxt", top);
        // The experience control sits under the canvas, while its text is a leaf of the top bar.
        Ui.Node<ExpControlScript>("ExpControl", canvas).expAddTxt = Ui.Text("ExpAddTxt", top);
        Ui.Node<RedPointSystem>("RedPointSystem", canvas);

        menu = Ui.Node<MenuBtnControl>("Menu", canvas);
        Transform bar = Ui.Node("MenuBar", menu.transform).transform;
        // The true flag gives the World, Skill, AdEnemy and AdxEnemy buttons a red-point child.
        menu.WorldBtn = MenuButton("WorldBtn", bar, "世界", true);
        menu.PlayerBtn = MenuButton("PlayerBtn", bar, "角色");
        menu.BagBtn = MenuButton("BagBtn", bar, "背包");
        menu.SkillBtn = MenuButton("SkillBtn", bar, "技能", true);
        menu.TaskBtn = MenuButton("TaskBtn", bar, "任务");
        menu.MakeBtn = MenuButton("MakeBtn", bar, "合成");
        menu.HomeBtn = MenuButton("HomeBtn", bar, "主城");
        menu.ShopBtn = MenuButton("ShopBtn", bar, "商店");
        menu.AdEnemyBtn = MenuButton("AdEnemyBtn", bar, "副本", true);
        menu.AdxEnemyBtn = MenuButton("AdxEnemyBtn", bar, "天梯", true);
        menu.ConvertBtn = MenuButton("ConvertBtn", bar, "积分兑换");
        menu.RedBtn = MenuButton("RedBtn", bar, "红魂兑换");
        menu.HelpBtn = MenuButton("HelpBtn", bar, "帮助");
        menu.MoreBtn = MenuButton("MoreBtn", bar, "更多");

        menu.WorldPanel = Panel("WorldPanel");
        menu.PlayerPanel = Panel("PlayerPanel");
        menu.BagPanel = Panel("BagPanel");
        menu.SkillPanel = Panel("SkillPanel");
        menu.TaskPanel = Panel("TaskPanel");
        menu.MakePanel = Panel("MakePanel");
        menu.HomePanel = Panel("HomePanel");
        menu.ShopPanel = Panel("ShopPanel");
        menu.AdEnemyPanel = Panel("AdEnemyPanel");
        menu.AdxEnemyPanel = Panel("AdxEnemyPanel");
        menu.ConvertPanel = Panel("ConvertPanel");
        menu.RedPanel = Panel("RedPanel");
        menu.MorePanel = Panel("MorePanel");
        // No listener is passed here, so these buttons react only if a script adds one.
        menu.TKSBtn = Ui.Button("TKSBtn", menu.MorePanel.transform, "鸣谢");
        menu.AboutBtn = Ui.Button("AboutBtn", menu.MorePanel.transform, "关于");
        menu.BuyBtn = Ui.Button("BuyBtn", menu.MorePanel.transform, "充值");
        menu.AccBtn = Ui.Button("AccBtn", menu.MorePanel.transform, "账号");
        menu.TKSPanel = Panel("TKSPanel");
        Ui.Text("TKSTxt", menu.TKSPanel.transform, "感谢每一位陪伴梦之客的少侠!");
        menu.AboutPanel = Panel("AboutPanel");
        Ui.Text("AboutTxt", menu.AboutPanel.transform, "梦之客: 回合制角色扮演游戏");
        menu.BuyPanel = Panel("BuyPanel");
        menu.AccPanel = Panel("AccPanel");
        luckPanel = Panel("LuckPanel");

        // 帮助和新手引导
        menu.HelpPanel = Ui.Node("HelpPanel", canvas, false);
        // The help panel gets no Ui.Close; its own close button calls itemUse.OnCloseHelpPanel,
        // and the same panel is handed to both gameData and itemUse.
        Ui.Text("HelpTxt", menu.HelpPanel.transform, "获得了新的技能! 打开技能面板启用技能 , 战斗中怒气满时释放技能。");
        Ui.Button("CloseBtn", menu.HelpPanel.transform, "关闭", itemUse.OnCloseHelpPanel);
        gameData.helpPanel = menu.HelpPanel;
        itemUse.helpPanel = menu.HelpPanel;
        // The start and dialog panels begin inactive and get a plain close button that only hides
        // them.
        itemUse.startPanel = Ui.Node("StartPanel", canvas, false);
        Ui.Text("StartTxt", itemUse.startPanel.transform, "少侠 , 欢迎来到梦之世界! 先打开背包穿上新手装备吧。");
        Ui.Close(itemUse.startPanel);
        itemUse.dialogPanel1 = Ui.Node("DialogPanel1", canvas, false);
        Ui.Text("DialogTxt", itemUse.dialogPanel1.transform, "装备好了就点击世界 , 选择地图开始冒险吧!");
        Ui.Close(itemUse.dialogPanel1);
        itemUse.showTxt = Ui.Text("MsgTxt", canvas);
        itemUse.showTxt.gameObject.SetActive(false);

        // These run last because the area builders hang their content on the menu panels and use
        // the canvas, menu, gameData and itemUse set above.
        BuildFights();
        BuildItems();
        BuildTrade();
        BuildSkills();
        BuildTasks();
        BuildOnline();
    }

    static partial void BuildFights();
    static partial void BuildItems();
    static partial void BuildTrade();
    static partial void BuildSkills();
    static partial void BuildTasks();
    static partial void BuildOnline();

    /// <summary>A menu button; some carry a red point until their panel is first opened.</summary>
    static Button MenuButton(string name, Transform bar, string label, bool redPoint = false)
    {
        Button b = Ui.Button(name, bar, label);
        if (redPoint) Ui.Node<Image>("RedPoint", b.transform);
        return b;
    }

    /// <summary>A menu panel under the canvas, closed, with its close button.</summary>
    static GameObject Panel(string name)
    {
        GameObject panel = Ui.Node(name, canvas, false);
        // Only the bag panel runs an extra action when closed; every other panel's close button
        // just deactivates it.
        Ui.Close(panel, name == "BagPanel" ? itemUse.OnCloseBagPanel : null);
        return panel;
    }

    /// <summary>A slot prefab: its first child is the selection frame (bgImage) that the panels' DisSelItem marks,
    /// then its leaves; a click calls the slot's own handler.</summary>
    static T SlotPrefab<T>(Func<T, UnityAction> onClick) where T : MonoBehaviour
    {
        T slot = Ui.Node<T>(typeof(T).Name, canvas);
        // Reflection needs a public field named bgImage on T; without one, GetField gives null and
        // SetValue throws. The field is made before Ui.Fill, so it is the slot's first child and
        // Fill skips it.
        typeof(T).GetField("bgImage").SetValue(slot, Ui.Node<Image>("bgImage", slot.transform));
        // The Button is added to the slot's own object, and its listener is the handler that
        // onClick picks from this slot instance.
        Ui.Fill(slot).gameObject.AddComponent<Button>().onClick.AddListener(onClick(slot));
        Resources.AddPrefab(slot.gameObject);
        return slot;
    }
}
