/*
 * Drives the game's shop, task-mark exchange, red exchange and crafting screens through scripted
 * clicks against a saved player made by GameProcess.SavedPlayer, then checks both the printed UI
 * text and the saved JSON files. Each test first seeds currencies or props in the data directory,
 * then runs GameProcess.Continue with a command sequence, and reads results back with
 * GameProcess.Read. Failing purchases must leave every saved balance and bag exactly as seeded.
 */
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using Xunit;

public class TradeTests
{
    [Fact]
    public void TheShopShowsTheItemAndItsPriceAndBuysItWithGold()
    {
        // With glod at 100 and the item priced at 20, one purchase must leave 100 - 20 = 80.
        string data = GameProcess.SavedPlayer(p => p.glod = 100);

        string output = GameProcess.Continue(data, "click ShopBtn", "click ShopSlot(Clone)#1", "show", "click BuyShopBtn", "show");

        Assert.Contains("nameTxt \"强化石\"", output);
        Assert.Contains("商品售价: 20 金币  / VIP限制:0", output);
        Assert.Contains("商品购买成功", output);
        // LastShow restricts the check to the final show, so the earlier 100 cannot satisfy it.
        Assert.Contains("GlodTxt \"80\"", GameProcess.LastShow(output));
        Assert.Equal(80, GameProcess.Read<PlayerDataEntity>(data, "Player/Player.json").glod);
        // A single purchase is expected to leave an itemCount of 5 in the saved Item1 file.
        Assert.Equal(5, GameProcess.Read<Item>(data, "Item/PropItem/Item1.json").itemCount);
    }

    [Fact]
    public void TheShopAnswersNoChoiceThenTheVipLevelBeforeTheGoldThenTooLittleGold()
    {
        // Fifteen gold is below the slot 1 price of 20, so the last attempt must fail on gold.
        string data = GameProcess.SavedPlayer(p => p.glod = 15);

        // Buying before choosing a slot comes first, then slot 4, which is expected to fail on the
        // VIP check and not on gold.
        string output = GameProcess.Continue(data, "click ShopBtn", "click BuyShopBtn",
            "click ShopSlot(Clone)#4", "click BuyShopBtn", "click ShopSlot(Clone)#1", "click BuyShopBtn");

        Assert.Contains("请先选择需要购买的商品", output);
        Assert.Contains("VIP等级不足 , 不能购买", output);
        Assert.Contains("金币不足", output);
        Assert.DoesNotContain("商品购买成功", output);
        Assert.Equal(15, GameProcess.Read<PlayerDataEntity>(data, "Player/Player.json").glod);
        // No purchase succeeded, so no prop file may have been created.
        Assert.False(File.Exists(Path.Combine(data, "Item/PropItem/Item1.json")));
    }

    [Fact]
    public void TheMarkExchangeSpendsTaskMarksAndAnswersTooFew()
    {
        // Forty marks cover the slot 1 exchange (40 to 30), but not the later slot 3 attempt.
        string data = GameProcess.SavedPlayer(p => p.taskMark = 40);

        string output = GameProcess.Continue(data, "click ConvertBtn", "show", "click ConvertSlot(Clone)#1", "click ConvertShopBtn",
            "click ConvertSlot(Clone)#3", "click ConvertShopBtn", "show");

        Assert.Contains("TaskMarkTxt \"40\"", output);
        Assert.Contains("商品兑换成功", output);
        Assert.Contains("任务积分不足 , 不能兑换", output);
        Assert.Contains("TaskMarkTxt \"30\"", GameProcess.LastShow(output));
        Assert.Equal(30, GameProcess.Read<PlayerDataEntity>(data, "Player/Player.json").taskMark);
        // Afterwards the saved bags must hold one Item20 prop and one Item999 ring.
        Assert.Equal(1, GameProcess.Read<Item>(data, "Item/PropItem/Item20.json").itemCount);
        Assert.Equal(1, GameProcess.Read<Item>(data, "Item/RingItem/Item999.json").itemCount);
    }

    [Fact]
    public void TheRedExchangeGivesARedItemForRedSoulsOrGoldAndAnswersTooFew()
    {
        // Resolve backs the red-soul count; 120 covers one 100-soul exchange and leaves 20. The
        // gold is then spent by the first gold purchase, down to 0.
        string data = GameProcess.SavedPlayer(p => { p.resolve = 120; p.glod = 1000; });

        // Each button is clicked twice so that the second click of each hits the too-few answer.
        string output = GameProcess.Continue(data, "click RedBtn", "show", "click ConvertRedSlot(Clone)#1",
            "click RedShopBtn", "click RedShopBtn", "click RedGlodBtn", "click RedGlodBtn", "show");

        Assert.Contains("RedSoulTxt \"120\"", output);
        Assert.Contains("商品兑换: 100 红魂", output);
        Assert.Contains("商品兑换成功", output);
        Assert.Contains("红魂数量不足 , 不能兑换", output);
        Assert.Contains("商品购买成功", output);
        Assert.Contains("金币数量不足 , 不能兑换", output);
        string shown = GameProcess.LastShow(output);
        Assert.Contains("RedSoulTxt \"20\"", shown);
        Assert.Contains("glodTxt \"0\"", shown);
        PlayerDataEntity player = GameProcess.Read<PlayerDataEntity>(data, "Player/Player.json");
        Assert.Equal(20, player.resolve);
        Assert.Equal(0, player.glod);
        // Every red item is saved as its own Item700_*.json file, so the two successes give two
        // files.
        string[] reds = Directory.GetFiles(Path.Combine(data, "Item/EquipItem"), "Item700_*.json");
        Assert.Equal(2, reds.Length);
        Assert.All(reds, f => Assert.Equal(4, GameProcess.Read<Item>(data, f).itemLevel));
    }

    [Fact]
    public void CraftingShowsTheRecipeAndSpendsSilverAndMaterialsForTheItem()
    {
        string data = GameProcess.SavedPlayer(p => p.silver = 1000);
        // Three of prop 14 exactly meets the recipe's need of 3, and five of prop 22 exceeds its
        // need of 2.
        PutProp(data, 14, 3);
        PutProp(data, 22, 5);

        string output = GameProcess.Continue(data, "click MakeBtn", "click MakeSlot(Clone)#1", "show", "click MakeItemBtn", "show");

        Assert.Contains("nameTxt \"精铁布衣\"", output);
        Assert.Contains("金币: 0  银币: 500  红魂: 0", output);
        Assert.Contains("srcsTxt \"玄铁: 3 / 3 / 兽皮: 5 / 2 / \"", output);
        Assert.Contains("合成成功: 精铁布衣", output);
        string shown = GameProcess.LastShow(output);
        // After crafting, prop 14 falls from 3 to 0 and prop 22 from 5 to 3, as the have / need
        // pairs show.
        Assert.Contains("srcsTxt \"玄铁: 0 / 3 / 兽皮: 3 / 2 / \"", shown);
        Assert.Contains("SilverTxt \"500\"", shown);
        Assert.Equal(500, GameProcess.Read<PlayerDataEntity>(data, "Player/Player.json").silver);
        // A prop whose count reaches 0 must have its file removed, not kept with a zero count.
        Assert.False(File.Exists(Path.Combine(data, "Item/PropItem/Item14.json")));
        Assert.Equal(3, GameProcess.Read<Item>(data, "Item/PropItem/Item22.json").itemCount);
        Assert.Single(Directory.GetFiles(Path.Combine(data, "Item/EquipItem"), "Item101_*.json"));
    }

    [Fact]
    public void CraftingAnswersNoRecipeThenMissingGoldRedSoulsOrMaterials()
    {
        string data = GameProcess.SavedPlayer(p => p.silver = 1000);

        // MakeItemBtn is pressed first with no recipe selected, then once for each of recipes 1 to
        // 3. No materials are seeded, and the player has only silver.
        string output = GameProcess.Continue(data, "click MakeBtn", "click MakeItemBtn",
            "click MakeSlot(Clone)#1", "click MakeItemBtn", "click MakeSlot(Clone)#2", "click MakeItemBtn",
            "click MakeSlot(Clone)#3", "click MakeItemBtn");

        Assert.Contains("请先选择配方", output);
        Assert.Contains("材料不足", output);
        Assert.Contains("金币不足", output);
        Assert.Contains("红魂不足", output);
        Assert.DoesNotContain("合成成功", output);
        Assert.Equal(1000, GameProcess.Read<PlayerDataEntity>(data, "Player/Player.json").silver);
    }

    [Fact]
    public void AFullEquipmentBagTakesNoPriceForARedItemOrACraftedItem()
    {
        string data = GameProcess.SavedPlayer(p => { p.resolve = 120; p.glod = 1000; p.silver = 1000; });
        PutProp(data, 14, 3);
        PutProp(data, 22, 5);
        JObject white = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources/Items/Item201.json")));
        // Copies of the white Item201 are written under item codes 4 up to BAG_EQUIP_COUNT - 1,
        // which is expected to fill the equipment bag with what the save already holds.
        for (int code = 4; code < Content.BAG_EQUIP_COUNT; code++)
        {
            white["itemCode"] = code;
            // Files are AES-encrypted with Content.KEY to match the saved format the game reads
            // back.
            File.WriteAllText(Path.Combine(data, "Item/EquipItem/Item201_" + code + ".json"), SecurityHelper.AESEncrypt(white.ToString(), Content.KEY));
        }

        string output = GameProcess.Continue(data, "click RedBtn", "click ConvertRedSlot(Clone)#1", "click RedShopBtn",
            "click RedGlodBtn", "show", "click CloseBtn", "click MakeBtn", "click MakeSlot(Clone)#1", "click MakeItemBtn", "show");

        Assert.Contains("背包已满 , 装备获取失败!", output);
        // No message containing the success word may appear, so both the red exchange and the
        // craft must have been refused.
        Assert.DoesNotContain("成功", output);
        Assert.Contains("RedSoulTxt \"120\"", output);
        Assert.Contains("glodTxt \"1000\"", output);
        Assert.Contains("srcsTxt \"玄铁: 3 / 3 / 兽皮: 5 / 2 / \"", GameProcess.LastShow(output));
        PlayerDataEntity player = GameProcess.Read<PlayerDataEntity>(data, "Player/Player.json");
        // All three balances must be unchanged, so no price was taken before the full-bag check.
        Assert.Equal((120, 1000, 1000), (player.resolve, player.glod, player.silver));
        Assert.Equal(3, GameProcess.Read<Item>(data, "Item/PropItem/Item14.json").itemCount);
    }

    /// <summary>Puts count of a catalogue prop into the saved prop bag.</summary>
    static void PutProp(string data, int id, long count)
    {
        // The catalogue entry from Resources serves as the template, and only its count is
        // changed.
        JObject item = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources/Items/Item" + id + ".json")));
        item["itemCount"] = count;
        // This overwrites any saved prop with the same id rather than adding to its count.
        File.WriteAllText(Path.Combine(data, "Item/PropItem/Item" + id + ".json"), SecurityHelper.AESEncrypt(item.ToString(), Content.KEY));
    }
}
