/*
 * Plays the skill panel on saved players through GameProcess.Continue and checks both the printed
 * tree and the JSON files left in the data folder. The scripts cover showing and enabling skills,
 * the build panel for self-made skills, activating attribute stars, spending fragments from the
 * ring bag, resetting and renaming. Several tests first edit the saved skill or item files so that
 * one click meets a chosen rule. Slot turns an item id into the clickable ring-bag slot name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

public class SkillTests
{
    /// <summary>
    /// Save file of the first self-made skill, shown as Skill6. The second self-made skill is
    /// EmptySkill02, shown as Skill7.
    /// </summary>
    const string DiySkill = "Skill/Skill/EmptySkill01.json";

    [Fact]
    public void TheSkillPanelShowsEnabledSkillsTheirLevelsAndTheSelectedDescription()
    {
        string data = GameProcess.SavedPlayer(p => p.level = 20);

        string output = GameProcess.Continue(data, "click SkillBtn", "click Skill2", "show", "click Skill6", "show");

        // Cuts out the text of the first show only: it runs from the first show marker up to the
        // last, where the second show begins.
        string system = output.Substring(output.IndexOf("> show"), output.LastIndexOf("> show") - output.IndexOf("> show"));
        // Skill 1 is enabled as fight skill number 1. The disabled skill needing level 10 shows no
        // fight number.
        Assert.Contains("Skill1Txt \"破军斩\"\n      SkillImage <Act> [button]\n        SkillNoTxt \"1\"\n      SkpLevelTxt \"角色等级1\"\n      SkLevelTxt \"Lv.1\"", system);
        Assert.Contains("SkillImage <Dis> [button]\n        SkillNoTxt\n      SkpLevelTxt \"角色等级10\"", system);
        Assert.Contains("SkillDescTxt \"破甲击 / 140%伤害打击 / 降低敌方20%防御 / 技能效果影响 2 回合\"", system);
        Assert.DoesNotContain("DiyPanel", system);
        // The last show follows the click on the self-made skill, and only there do its
        // description and build controls appear.
        string diy = GameProcess.LastShow(output);
        Assert.Contains("SkillDescTxt \"自创技能一 / ", diy);
        Assert.Contains("DiyPanel", diy);
        Assert.Contains("Skill6Txt \"自创技能一\"", diy);
    }

    [Fact]
    public void EnablingAddsOrRemovesAFightSkillAndTheNumbersFollow()
    {
        string data = GameProcess.SavedPlayer(p => p.level = 30);

        // The order matters. Skill 5 needs level 31 and the player has 30, and self-made skill 6
        // has no attributes yet. Skills 2 and 3 join the already enabled skill 1, so skill 4 hits
        // the limit of three, and the last click takes skill 1 out.
        string output = GameProcess.Continue(data, "click SkillBtn", "click SkillImage#5", "click SkillImage#6",
            "click SkillImage#2", "click SkillImage#3", "click SkillImage#4", "click SkillImage#1", "show");

        Assert.Contains("角色等级未达到 31 级", output);
        Assert.Contains("自创技能没有属性 , 不能启用", output);
        Assert.Contains("最多启用三个技能", output);
        string shown = GameProcess.LastShow(output);
        // After skill 1 leaves, skills 2 and 3 carry fight numbers 1 and 2, while skills 1 and 4
        // show none.
        Assert.Contains("Skill1Txt \"破军斩\"\n      SkillImage <Dis> [button]\n        SkillNoTxt\n", shown);
        Assert.Contains("Skill2Txt \"破甲击\"\n      SkillImage <Act> [button]\n        SkillNoTxt \"1\"", shown);
        Assert.Contains("Skill3Txt \"震慑斩\"\n      SkillImage <Act> [button]\n        SkillNoTxt \"2\"", shown);
        Assert.Contains("Skill4Txt \"雷霆一击\"\n      SkillImage <Dis> [button]\n        SkillNoTxt\n", shown);
        // 下一场战斗使用存档中的技能列表
        Assert.Equal(new[] { 2, 3 }, GameProcess.Read<PlayerDataEntity>(data, "Player/Player.json").skills.Select(s => s.skillID));
    }

    [Fact]
    public void OnlyADiySkillOpensTheBuildPanelWhichListsStarsAndFragmentsAndCloseClearsTheChoice()
    {
        string data = GameProcess.SavedPlayer(p => p.level = 20);

        // Build is clicked first with nothing selected and then with a system skill, and both give
        // the same refusal. Closing with CloseBtn#2 and reopening checks that the chosen star was
        // dropped.
        string output = GameProcess.Continue(data, "click SkillBtn", "click BuildBtn", "click Skill1", "click BuildBtn",
            "show", "click Skill6", "click BuildBtn", "click Star1", "click " + Slot(data, 901), "show",
            "click CloseBtn#2", "click BuildBtn", "click ActBtn", "show");

        // Three pieces mean the refusal appeared exactly twice.
        Assert.Equal(3, output.Split("\n请先选中自创技能\n").Length);
        // first and second bound the text of the first show, where the build panel must not appear
        // yet.
        int first = output.IndexOf("> show"), second = output.IndexOf("> show", first + 1);
        Assert.DoesNotContain("BuildPanel", output.Substring(first, second - first));
        string build = output.Substring(second, output.LastIndexOf("> show") - second);
        // A fresh self-made skill has no attribute text, zero of twenty uses and all three stars
        // inactive. The description belongs to the clicked fragment 901.
        Assert.Contains("TitleTxt \"自创技能一\"\n    AttrTxt \"还未使用技能碎片,请使用右侧背包中的碎片增强属性\"\n    UseCountTxt \"0 / 20\"\n" +
            "    Star1 <Dis> [button]\n    Star2 <Dis> [button]\n    Star3 <Dis> [button]\n    ItemDescTxt \"技能碎片: 伤害+10%\"", build);
        // The clicked fragment's slot is selected with its stock of 16, and the other ring items
        // show as disabled.
        Assert.Contains("bgImage <Sel>\n        slotImage <Item901>\n        slotNumber \"16\"", build);
        foreach (int id in new[] { 902, 903, 999 }) Assert.Contains("bgImage <Dis>\n        slotImage <Item" + id + ">", build);
        Assert.Contains("请先选中属性星", output);
        // After closing and reopening, the attribute text is empty.
        Assert.Contains("\n    AttrTxt\n", GameProcess.LastShow(output));
    }

    [Fact]
    public void ActivatingTheChosenStarSpendsASkillStar()
    {
        string data = GameProcess.SavedPlayer(p => p.level = 20);

        // Activating without a chosen star is refused. Star 1 then activates, a repeat on it is
        // refused as already active, and star 2 fails because the only skill star was spent.
        string output = GameProcess.Continue(data, "click SkillBtn", "click Skill6", "click BuildBtn", "click ActBtn",
            "click Star1", "click ActBtn", "click ActBtn", "click Star2", "click ActBtn", "show");

        Assert.Contains("请先选中属性星", output);
        Assert.Contains("当前属性已是激活状态", output);
        Assert.Contains("没有技能星,无法激活属性", output);
        string shown = GameProcess.LastShow(output);
        Assert.Contains("Star1 <Act> [button]\n    Star2 <Dis> [button]", shown);
        // The star item's slot and file are both gone, so activation consumed it.
        Assert.DoesNotContain("<Item999>", shown);
        Assert.False(File.Exists(Path.Combine(data, "Item/RingItem/Item999.json")));
        Assert.Equal(new[] { true, false, false }, GameProcess.Read<SkillEntity>(data, DiySkill).skillactions.Select(a => a.isAct));
    }

    [Fact]
    public void AFragmentOnAnActiveStarOfItsKindAddsToTheSkillUpToTwentyUses()
    {
        string data = GameProcess.SavedPlayer(p => p.level = 20);
        // Item 904 is a copy of fragment 901 with a new id and skill type 2, so it starts with the
        // same stock of 16.
        File.Copy(Path.Combine(data, "Item/RingItem/Item901.json"), Path.Combine(data, "Item/RingItem/Item904.json"));
        GameProcess.Edit<Item>(data, "Item/RingItem/Item904.json", i => { i.itemID = 904; i.itemSkillType = 2; });
        // Stars 1 and 2 start active, and the second star's use counter already holds type 2 at
        // twenty uses. This lets the script meet the rules on fragment kinds and on the twenty-use
        // cap.
        GameProcess.Edit<SkillEntity>(data, DiySkill, s =>
        {
            s.skillactions[0].isAct = s.skillactions[1].isAct = true;
            s.skillUseCount[1].skillAttrType = 2;
            s.skillUseCount[1].skillCount = 20;
        });

        // Fragment 901 on inactive star 3 is refused. 904 on star 1 is refused both before and
        // after 901 is used there, and the last use, on star 2, meets the cap.
        string output = GameProcess.Continue(data, "click SkillBtn", "click Skill6", "click BuildBtn",
            "click " + Slot(data, 901), "click Star3", "click UseItemBtn",
            "click Star1", "click " + Slot(data, 904), "click UseItemBtn",
            "click " + Slot(data, 901), "click UseItemBtn", "show",
            "click " + Slot(data, 904), "click UseItemBtn",
            "click Star2", "click UseItemBtn");

        Assert.Contains("当前属性星未激活,不能使用碎片", output);
        Assert.Contains("使用碎片成功", output);
        string used = GameProcess.LastShow(output);
        // One use of fragment 901 gives 10% damage and 1 of 20 uses, and its stock drops from 16
        // to 15.
        Assert.Contains("AttrTxt \"10%伤害打击\"\n    UseCountTxt \"1 / 20\"", used);
        Assert.Contains("slotImage <Item901>\n        slotNumber \"15\"", used);
        Assert.Contains("当前技能碎片与属性星的类型不一致", output);
        Assert.Contains("已经有属性星使用过该类型的技能碎片", output);
        Assert.Contains("当前类型技能碎片已使用20次", output);
        Assert.Contains("技能碎片已经达到上限", output);
        SkillEntity skill = GameProcess.Read<SkillEntity>(data, DiySkill);
        Assert.Equal(0.1f, skill.skillactions[0].damageCoe);
        // Only the accepted use is recorded, keyed by item id with its count.
        Assert.Equal(new Dictionary<int, int> { { 901, 1 } }, skill.skillUseCount[0].useMgr);
        Assert.Equal(20, skill.skillUseCount[1].skillCount);
        // A separate use-count file also records the one use.
        Assert.Equal(1, GameProcess.Read<SkillUseCountEntity>(data, "Skill/SkillUseCount/SkillUseCount11.json").skillCount);
        Assert.Equal(15, GameProcess.Read<Item>(data, "Item/RingItem/Item901.json").itemCount);
        // Every use of 904 was refused, so it keeps the 16 it was copied with.
        Assert.Equal(16, GameProcess.Read<Item>(data, "Item/RingItem/Item904.json").itemCount);
    }

    [Fact]
    public void ResettingCostsGoldReturnsTheFragmentsAndTakesTheSkillOutOfTheFight()
    {
        // The built skill has star 1 active at 40% damage, with three fragments spent (two of 901
        // and one of 903). It is also added to the player's fight skills.
        SkillEntity built = SkillUtils.GetInstance().InitEmptySkill01();
        built.skillactions[0].isAct = true;
        built.skillactions[0].damageCoe = 0.4f;
        built.skillUseCount[0].skillAttrType = 1;
        built.skillUseCount[0].skillCount = 3;
        built.skillUseCount[0].useMgr = new Dictionary<int, int> { { 901, 2 }, { 903, 1 } };
        string data = GameProcess.SavedPlayer(p => { p.level = 20; p.glod = 200; p.skills.Add(built); });
        GameProcess.Edit<SkillEntity>(data, DiySkill, s => { s.skillactions = built.skillactions; s.skillUseCount = built.skillUseCount; });
        // 第二个自创技能只激活了第二颗属性星
        GameProcess.Edit<SkillEntity>(data, "Skill/Skill/EmptySkill02.json", s =>
        {
            s.skillactions[1].isAct = true;
            s.skillactions[1].damageCoe = 0.2f;
            s.skillUseCount[1].skillAttrType = 1;
            s.skillUseCount[1].skillCount = 2;
            s.skillUseCount[1].useMgr = new Dictionary<int, int> { { 903, 2 } };
        });
        // With the 903 file deleted, the refunds recreate it: one from the first skill and two
        // from the second make 3.
        File.Delete(Path.Combine(data, "Item/RingItem/Item903.json"));

        // Two resets with 200 gold succeed and leave none, so the third, on skill 7 again, is
        // refused for lack of gold.
        string output = GameProcess.Continue(data, "click SkillBtn", "click Skill6", "click BuildBtn",
            "click ResetBtn", "click ResetOkBtn", "click Skill7", "click ResetBtn", "click ResetOkBtn", "show",
            "click ResetBtn", "click ResetOkBtn");

        Assert.Contains("自创技能自创技能一已重置 , 并返还所有碎片!", output);
        Assert.Contains("金币不足!", output);
        string shown = GameProcess.LastShow(output);
        Assert.Contains("GlodTxt \"0\"", shown);
        Assert.Contains("Skill6Txt \"自创技能一\"\n      SkillImage <Dis> [button]", shown);
        // Fragment 901 goes from 16 to 18 with its two returned fragments.
        Assert.Equal(18, GameProcess.Read<Item>(data, "Item/RingItem/Item901.json").itemCount);
        Assert.Equal(3, GameProcess.Read<Item>(data, "Item/RingItem/Item903.json").itemCount);
        SkillEntity skill = GameProcess.Read<SkillEntity>(data, DiySkill);
        Assert.Equal(0f, skill.skillactions[0].damageCoe);
        Assert.Equal(0, skill.skillUseCount[0].skillAttrType);
        Assert.Empty(skill.skillUseCount[0].useMgr);
        SkillEntity second = GameProcess.Read<SkillEntity>(data, "Skill/Skill/EmptySkill02.json");
        Assert.Equal(0f, second.skillactions[1].damageCoe);
        Assert.Empty(second.skillUseCount[1].useMgr);
        PlayerDataEntity player = GameProcess.Read<PlayerDataEntity>(data, "Player/Player.json");
        Assert.Equal(0, player.glod);
        // The reset skill is dropped from the fight list, leaving only skill 1.
        Assert.Equal(new[] { 1 }, player.skills.Select(s => s.skillID));
    }

    [Fact]
    public void RenamingKeepsTheNameRulesThenShowsAndSavesTheName()
    {
        string data = GameProcess.SavedPlayer(p => p.level = 20);

        // An empty name, a seven-character name and a six-character name meet, in that order, the
        // empty-name refusal, the six-character limit and success.
        string output = GameProcess.Continue(data, "click SkillBtn", "click Skill6", "click RenameBtn", "click RenameOkBtn",
            "type SkillNameInput 一二三四五六七", "click RenameOkBtn", "type SkillNameInput 天外飞仙一剑", "click RenameOkBtn", "show");

        Assert.Contains("请输入技能名称", output);
        Assert.Contains("技能名称不能超过6个字", output);
        Assert.Contains("技能名称修改成功", output);
        string shown = GameProcess.LastShow(output);
        Assert.Contains("Skill6Txt \"天外飞仙一剑\"", shown);
        // A successful rename closes the rename panel.
        Assert.DoesNotContain("RenamePanel", shown);
        Assert.Equal("天外飞仙一剑", GameProcess.Read<SkillEntity>(data, DiySkill).skillName);
    }

    /// <summary>The ring bag's slot of an item, in the order the game reads the item files.</summary>
    static string Slot(string data, int id)
    {
        // Files are kept when their path contains RingItem and are compared by file name, so the
        // index follows the listing order of every item file under Item.
        List<string> ring = Directory.GetFiles(Path.Combine(data, "Item"), "*.json", SearchOption.AllDirectories)
            .Where(f => f.Contains("RingItem")).Select(Path.GetFileNameWithoutExtension).ToList();
        // Slot names are 1-based. An id with no file gives IndexOf -1 and so slot #0.
        return "RingSlot(Clone)#" + (ring.IndexOf("Item" + id) + 1);
    }
}
