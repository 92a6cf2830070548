/*
 * Tests the bag, equipment and shop screens by writing items straight into a saved game, then
 * reading back what show printed and the files and player fields the game saved. Give copies an
 * item from the catalogue in the build output, encrypts it with Content.KEY and writes it into the
 * folder for its type, where the next start finds it. Files and Clear work on those same folders.
 * Each Continue starts the game anew, so a test can change the save between runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Xunit;

public class ItemTests
{
    /// <summary>Puts an item of the catalogue into a saved bag, as the game saves it (one file an item).</summary>
    static Item Give(string data, int id, long count, Action<Item> change = null)
    {
        // The catalogue file is plain JSON. An equipment item (type 1) takes its id as itemCode
        // before change runs, and the file name is built after change, so id 200 is saved as
        // Item200_200.json unless change alters the code.
        Item item = JsonConvert.DeserializeObject<Item>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Items", "Item" + id + ".json")));
        item.itemCount = count;
        if (item.itemType == 1) item.itemCode = id;
        change?.Invoke(item);
        string file = "Item" + id + (item.itemType == 1 ? "_" + item.itemCode : "") + ".json";
        File.WriteAllText(Path.Combine(data, "Item", Folder(item.itemType), file), SecurityHelper.AESEncrypt(JsonConvert.SerializeObject(item), Content.KEY));
        return item;
    }

    static string Folder(int itemType)
    {
        // Types 0, 1 and 2 map to the prop, equip and ring folders; any other type throws
        // IndexOutOfRangeException.
        return new[] { "PropItem", "EquipItem", "RingItem" }[itemType];
    }

    static string[] Files(string data, int itemType)
    {
        return Directory.GetFiles(Path.Combine(data, "Item", Folder(itemType))).Select(Path.GetFileName).ToArray();
    }

    static void Clear(string data, int itemType)
    {
        foreach (string f in Directory.GetFiles(Path.Combine(data, "Item", Folder(itemType)))) File.Delete(f);
    }

    [Fact]
    public void PropBagSelectsUsesAndSellsAProp()
    {
        string data = GameProcess.SavedPlayer(p => { });
        Give(data, 5, 2);

        // SaleBtn with nothing selected gives 未选中物品. Then one of the two props is used, raising
        // attack from 30 to 35, and the other is sold for 20 silver, leaving the prop folder
        // empty.
        string output = GameProcess.Continue(data, "click BagBtn", "click PropTab", "click SaleBtn",
            "click Slot(Clone)", "show", "click UseBtn", "click SaleBtn", "wait 1", "show");

        Assert.Contains("未选中物品", output);
        // Everything from the first show on, which covers the selected item's panel and its count
        // of 2 before use.
        string selected = output.Substring(output.IndexOf("> show"));
        Assert.Contains("itemNameTxt \"小力量丹\"", selected);
        Assert.Contains("itemDescTxt \"使用后永久增加5点攻击\"", selected);
        Assert.Contains("UseBtn [button]", selected);
        Assert.Contains("slotNumber \"2\"", selected);
        Assert.Contains("售卖 小力量丹 所得:20银币", output);
        string last = GameProcess.LastShow(output);
        Assert.Contains("SilverTxt \"20\"", last);
        Assert.DoesNotContain("Slot(Clone)", last);
        Assert.Empty(Files(data, 0));
        PlayerDataEntity player = GameProcess.Read<PlayerDataEntity>(data, "Player/Player.json");
        Assert.Equal(35, player.ak);
        Assert.Equal(20, player.silver);
    }

    [Theory]
    [InlineData(17)]
    [InlineData(18)]
    public void ABoxGivesItsRandomItemAndIsSpent(int box)
    {
        string data = GameProcess.SavedPlayer(p => { });
        Give(data, box, 1);

        string output = GameProcess.Continue(data, "click BagBtn", "click PropTab", "click Slot(Clone)", "click UseBtn");

        Assert.Contains("获得物品:", output);
        // The id printed after 获得物品ID: names the file expected in one of the three folders, either
        // Item{id}.json or a name starting Item{id}_. The box's own file must be gone.
        string got = "Item" + Regex.Match(output, "获得物品ID:(\\d+)").Groups[1].Value;
        Assert.Contains(Files(data, 0).Concat(Files(data, 1)).Concat(Files(data, 2)), f => f == got + ".json" || f.StartsWith(got + "_"));
        Assert.DoesNotContain("Item" + box + ".json", Files(data, 0));
    }

    [Fact]
    public void AnExpItemStartsTheBoostTimeWhichCountsDownAndEnds()
    {
        string data = GameProcess.SavedPlayer(p => { });
        Give(data, 2, 1);

        string output = GameProcess.Continue(data, "click BagBtn", "click PropTab", "click Slot(Clone)", "click UseBtn",
            "wait 2", "show", "wait 1800", "show");

        // The first show, 2 seconds after use, must print boost text starting with 179. After 1800
        // more seconds the ExpAddTxt line has no quoted text at all.
        Assert.Contains("ExpAddTxt \"经验加成时间:179", output.Substring(output.IndexOf("> show")));
        Assert.Contains("ExpAddTxt\n", GameProcess.LastShow(output));
        Assert.Empty(Files(data, 0));
    }

    [Fact]
    public void ANewPlayerSeesTheStartersAndEquipsOne()
    {
        string data = GameProcess.NewDataPath();

        string output = GameProcess.NewGame(data, "click CloseBtn", "click BagBtn", "show", "click Slot(Clone)#2", "show", "click EquipBtn");

        int first = output.IndexOf("> show");
        string bag = output.Substring(first, output.LastIndexOf("> show") - first);
        // Splitting on the text counts its occurrences: four starter items show +12. Attack 260 is
        // 30 plus the +230 the equipped sword shows, and the worn sword leaves the equip folder.
        Assert.Equal(4, bag.Split("slotPower \"+12\"").Length - 1);
        Assert.Contains("itemNameTxt \"新手木剑+12\"", GameProcess.LastShow(output));
        Assert.Contains("itemDescTxt \"攻击: +230 / \"", GameProcess.LastShow(output));
        Assert.Equal(260, GameProcess.Read<PlayerDataEntity>(data, "Player/Player.json").ak);
        Assert.Equal(200, GameProcess.Read<Equiping>(data, "Equiping/MyEquips.json").armsItem.itemID);
        Assert.DoesNotContain(Files(data, 1), f => f.StartsWith("Item200_"));
    }

    [Fact]
    public void EquipingNeedsTheItemsLevelAndReplacesTheWornItem()
    {
        string data = GameProcess.NewDataPath();
        GameProcess.NewGame(data, "click CloseBtn", "click BagBtn", "click Slot(Clone)#2", "click EquipBtn");
        Clear(data, 1);
        Give(data, 201, 1);

        string output = GameProcess.Continue(data, "click BagBtn", "click Slot(Clone)", "show", "click EquipBtn");
        Assert.Contains("未达到装备等级", output);
        // The part after WornEquipPanel must still name the +12 sword, since item 201 needs a
        // higher level.
        Assert.Contains("nameTxt \"新手木剑+12\"", GameProcess.LastShow(output).Split("WornEquipPanel")[1]);

        GameProcess.Edit<PlayerDataEntity>(data, "Player/Player.json", p => p.level = 10);
        GameProcess.Continue(data, "click BagBtn", "click Slot(Clone)", "click EquipBtn");
        // At level 10, attack becomes 30 plus item 201's 40 in place of the sword's 230, and the
        // sword goes back to the bag as an Item200_ file.
        Assert.Equal(30 + 40, GameProcess.Read<PlayerDataEntity>(data, "Player/Player.json").ak);
        Assert.Equal(201, GameProcess.Read<Equiping>(data, "Equiping/MyEquips.json").armsItem.itemID);
        Assert.Contains(Files(data, 1), f => f.StartsWith("Item200_"));
    }

    [Fact]
    public void EquipmentSalesSellUnenhancedWhitesGreensAndTheSelectedItem()
    {
        string data = GameProcess.SavedPlayer(p => { });
        Give(data, 201, 1);
        // Item 201 keeps its catalogue quality and 202 is given quality 2. WSaleBtn and GSaleBtn
        // each sell one of them for 40 and 60 silver, 100 in all, and the sale with nothing
        // selected is refused.
        Give(data, 202, 1, i => i.itemLevel = 2);
        Give(data, 700, 1);

        string output = GameProcess.Continue(data, "click BagBtn", "click WSaleBtn", "click GSaleBtn", "click SaleBtn");
        Assert.Contains("售卖白装 1 件 , 所得:40银魂币", output);
        Assert.Contains("售卖白装 1 件 , 所得:60银魂币", output);
        Assert.Contains("未选中物品", output);
        Assert.Equal(5, Files(data, 1).Length);
        Assert.Equal(100, GameProcess.Read<PlayerDataEntity>(data, "Player/Player.json").silver);

        Clear(data, 1);
        Give(data, 700, 1);
        output = GameProcess.Continue(data, "click BagBtn", "click Slot(Clone)", "click SaleBtn", "show");
        // Selling item 700 pays 200 silver on top of the earlier 100, for the 300 shown, plus one
        // resolve point.
        Assert.Contains("售卖 寻宝罗盘 所得: 200 银魂币 + 红魂: 1", output);
        Assert.Contains("SilverTxt \"300\"", GameProcess.LastShow(output));
        Assert.Empty(Files(data, 1));
        Assert.Equal(1, GameProcess.Read<PlayerDataEntity>(data, "Player/Player.json").resolve);
    }

    [Fact]
    public void RingBagResolvesAFragmentOneAtATime()
    {
        string data = GameProcess.SavedPlayer(p => { });
        Clear(data, 2);
        // The ring folder is emptied, so the only slot holds two 902 fragments. Each resolve uses
        // one and gives 2, so two resolves leave no file and resolve at 4.
        Give(data, 902, 2);

        string output = GameProcess.Continue(data, "click BagBtn", "click RingTab", "click ResolveBtn", "click Slot(Clone)", "show",
            "click ResolveBtn");
        Assert.Contains("未选中物品", output);
        Assert.Contains("itemNameTxt \"长刀碎片\"", GameProcess.LastShow(output));
        Assert.Contains("分解得到:2技魂", output);
        Assert.Equal(1, GameProcess.Read<Item>(data, "Item/RingItem/Item902.json").itemCount);

        output = GameProcess.Continue(data, "click BagBtn", "click RingTab", "click Slot(Clone)", "click ResolveBtn", "show");
        Assert.Contains("分解得到:2技魂", output);
        Assert.Empty(Files(data, 2));
        Assert.Equal(4, GameProcess.Read<PlayerDataEntity>(data, "Player/Player.json").resolve);
    }

    [Fact]
    public void PlayerPanelShowsTheWornItemAndEnhancesItWithStonesOrGold()
    {
        string data = GameProcess.SavedPlayer(p => { p.glod = 1; p.ak = 50; });
        Give(data, 1, 1);
        // Give writes the sword into the equip folder too, and Clear then deletes it, so it exists
        // only as the worn arms item.
        GameProcess.Edit<Equiping>(data, "Equiping/MyEquips.json", e => e.armsItem = Give(data, 200, 1));
        Clear(data, 1);

        string output = GameProcess.Continue(data, "click PlayerBtn", "click armsImage", "click PowerBtn", "show",
            "click StoneUpBtn", "click StoneUpBtn", "click GlodUpBtn", "click GlodUpBtn");

        string shown = GameProcess.LastShow(output);
        Assert.Contains("ak \"50\"", shown);
        Assert.Contains("nameTxt \"新手木剑+0\"", shown);
        Assert.Contains("showAttrTxt \"攻击: +20 / \"", shown);
        Assert.Contains("itemCountTxt \"1/1\"", shown);
        Assert.Contains("glodCountTxt \"1/1\"", shown);
        Assert.Contains("roseTxt \"100%\"", shown);
        Assert.Equal(2, output.Split("装备升级成功!").Length - 1);
        Assert.Contains("升级所需强化石不足", output);
        Assert.Contains("升级所需金币不足", output);
        Item weapon = GameProcess.Read<Equiping>(data, "Equiping/MyEquips.json").armsItem;
        PlayerDataEntity player = GameProcess.Read<PlayerDataEntity>(data, "Player/Player.json");
        Assert.Equal(2, weapon.itemPowerLevel);
        Assert.True(weapon.itemEquipAk > 20);
        Assert.Equal(30 + weapon.itemEquipAk, player.ak);
        Assert.Equal(0, player.glod);
        Assert.Empty(Files(data, 0));

        // At Content.POWER_MAX_LEVEL the rate shows 已满级, and the gold upgrade is refused with the
        // same text.
        GameProcess.Edit<Equiping>(data, "Equiping/MyEquips.json", e => e.armsItem.itemPowerLevel = Content.POWER_MAX_LEVEL);
        output = GameProcess.Continue(data, "click PlayerBtn", "click armsImage", "click PowerBtn", "click GlodUpBtn", "show");
        Assert.Contains("roseTxt \"已满级\"", GameProcess.LastShow(output));
        Assert.Contains("MsgTxt \"已满级\"", GameProcess.LastShow(output));
    }

    [Fact]
    public void TheBuyPanelShowcasesARedItem()
    {
        string data = GameProcess.SavedPlayer(p => { });

        string output = GameProcess.Continue(data, "click MoreBtn", "click BuyBtn", "click ShowEquip703", "show");

        // Only the text after the first ShowEquipPanel1 is checked, so the item must appear in
        // that panel.
        string shown = GameProcess.LastShow(output).Split("ShowEquipPanel1")[1];
        Assert.Contains("equipName \"聚财宝珠\"", shown);
        Assert.Contains("equipDesc \"银币加成: +20% /  / 红色装备:", shown);
    }

    [Fact]
    public void TheLuckPanelsGiftGoesIntoTheBagAndAFightsDropShowsItsDescription()
    {
        string data = GameProcess.SavedPlayer(p => { });

        string output = GameProcess.Continue(data, "click HomeBtn", "click NPC2", "click GetItem1", "click CloseBtn#1",
            "click WorldBtn", "click Map000", "click enemy001(Clone)", "wait 60", "click DropSlot(Clone)", "show");

        Assert.Contains("获得 强化石", output);
        // The NPC gift and the fight together must leave a count of 2 in Item1.json, the 强化石 file.
        Assert.Equal(2, GameProcess.Read<Item>(data, "Item/PropItem/Item1.json").itemCount);
        string shown = GameProcess.LastShow(output).Split("EquipDescPanel")[1];
        Assert.Contains("nameTxt \"强化石\"", shown);
    }
}
