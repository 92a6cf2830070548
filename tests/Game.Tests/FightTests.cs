/*
 * Plays fights through the game process and checks what each show command printed and what the
 * save holds afterwards. Each test builds a save with GameProcess.SavedPlayer or NewDataPath and
 * tweaks player fields so a fight ends one way. It then sends clicks, waits and shows through
 * Continue or NewGame. Shows cuts the output into one piece per show, Count counts regex matches
 * in a piece, and Enemy reads an enemy definition from the build output, so expected numbers
 * follow the game's own data.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Xunit;

public class FightTests
{
    /// <summary>What each `show` printed, in order.</summary>
    static string[] Shows(string output)
    {
        // Splitting on each echoed show command makes the text before the first show element 0,
        // which Skip drops. Each kept piece runs to the next show, so it also holds what later
        // commands printed: "a> show X> show Y" gives " X" and " Y".
        return output.Split("> show").Skip(1).ToArray();
    }

    static int Count(string text, string pattern)
    {
        // The pattern is a regular expression and matches do not overlap. Callers include the
        // leading newline and spaces, so only lines at that indentation count.
        return Regex.Matches(text, pattern).Count;
    }

    static EnemyData Enemy(string name)
    {
        // Enemy files are read as plain JSON from the test's output folder, not decrypted like the
        // saves GameProcess.Read opens.
        return JsonConvert.DeserializeObject<EnemyData>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources/Prefabs/EnemyData/" + name + ".json")));
    }

    [Fact]
    public void TheWorldListsTheMapsAndAMapSpawnsItsEnemiesAndHiddenOnesAsHideAllows()
    {
        string data = GameProcess.SavedPlayer(p => p.hide = 1);

        // 地图000的隐藏敌人要在第二次打开地图之后
        string[] shows = Shows(GameProcess.Continue(data, "click WorldBtn", "show", "click Map002", "show",
            "click MapCloseBtn", "show", "click Map000", "show"));

        // The world panel lists 34 map buttons. Map002 then spawns 10 of its enemies 004 to 006
        // plus one hidden 90x enemy, with hide set to 1.
        Assert.Equal(34, Count(shows[0], @"\n    Map0\d\d \[button\]"));
        Assert.Equal(10, Count(shows[1], @"\n        enemy00[456]\(Clone\) \[click\]"));
        Assert.Equal(1, Count(shows[1], @"\n        enemy90[123]\(Clone\) \[click\]"));
        Assert.DoesNotContain("Panel002", shows[2]);
        Assert.Contains("WorldPanel", shows[2]);
        Assert.Equal(10, Count(shows[3], @"\n        enemy00[123]\(Clone\) \[click\]"));
        Assert.Equal(1, Count(shows[3], @"\n        enemy90[123]\(Clone\) \[click\]"));
    }

    [Fact]
    public void AMapWhoseEnemiesAreAllBeatenSpawnsNewOnesWhenItShowsAgain()
    {
        string data = GameProcess.SavedPlayer(p => { p.hp = 1000000; p.ak = 100000; });
        var commands = new System.Collections.Generic.List<string> { "click WorldBtn", "click Map000" };
        foreach (string enemy in new[] { "enemy001", "enemy002", "enemy003" })
            for (int i = 0; i < 10; i++) commands.AddRange(new[] { "click " + enemy + "(Clone)", "wait 5", "click OkBtn" });
        commands.Add("show");

        string output = GameProcess.Continue(data, commands.ToArray());

        // The lookahead counts only OkBtn echoes not followed by a line starting "no active", so
        // at least 10 of the 30 OkBtn clicks must have been answered. The last show must still
        // list some of enemies 001 to 003.
        Assert.True(Count(output, "> click OkBtn\n(?!no active)") >= 10);
        Assert.NotEqual(0, Count(GameProcess.LastShow(output), @"\n        enemy00[123]\(Clone\) \[click\]"));
    }

    [Fact]
    public void ClickingAMapEnemyFightsItAndAWinPaysExpSilverAndDropsAndLevelsUp()
    {
        string data = GameProcess.NewDataPath();

        // shows[0] comes right after clicking enemy001: the map panel is hidden and round 1 shows
        // both levels and full hp. After 60 seconds the win panel is up, and OkBtn returns to a
        // map with 9 of its 10 enemies.
        string[] shows = Shows(GameProcess.NewGame(data, "click WorldBtn", "click Map000", "click enemy001(Clone)", "show",
            "wait 60", "show", "click OkBtn", "show"));

        Assert.DoesNotContain("Panel000", shows[0]);
        Assert.Contains("time \"第1回合\"", shows[0]);
        Assert.Contains("playInfoTxt \"小明  Lv.1\"", shows[0]);
        Assert.Contains("enemyInfoTxt \"野兔  Lv.1\"", shows[0]);
        Assert.Contains("playerHP \"300 / 300\"", shows[0]);
        Assert.Contains("SuccessPanel", shows[1]);
        Assert.DoesNotContain("time \"第1回合\"", shows[1]);
        Assert.Contains("expTxt \"经验:20\"", shows[1]);
        Assert.Contains("glodTxt \"金币:5\"", shows[1]);
        Assert.Contains("slotName \"强化石\"", shows[1]);
        Assert.DoesNotContain("AttackPanel", shows[2]);
        Assert.Equal(9, Count(shows[2], @"\(Clone\) \[click\]"));
        PlayerDataEntity player = GameProcess.Read<PlayerDataEntity>(data, "Player/Player.json");
        Assert.Equal(2, player.level);
        Assert.Equal(5, player.silver);
        Assert.Equal(1, GameProcess.Read<Item>(data, "Item/PropItem/Item1.json").itemCount);
    }

    [Fact]
    public void ALostFightShowsTheFailedPanelWhoseButtonsLeadToTheMapPlayerCraftingAndShop()
    {
        // With hp 1 and miss 0 the player loses every fight against enemy001, and each loss is
        // followed by a different button of the failed panel.
        string data = GameProcess.SavedPlayer(p => { p.hp = 1; p.miss = 0; });
        string fight = "click enemy001(Clone)";

        string[] shows = Shows(GameProcess.Continue(data, "click WorldBtn", "click Map000", fight, "wait 3", "show",
            "click BackBtn", "show", fight, "wait 3", "click EquipUpBtn", "show",
            "click WorldBtn", "click Map000", fight, "wait 3", "click CreateEquipBtn", "show",
            "click WorldBtn", "click Map000", fight, "wait 3", "click EquipLvBtn", "show"));

        Assert.Contains("FailedPanel", shows[0]);
        Assert.DoesNotContain("SuccessPanel", shows[0]);
        Assert.Equal(10, Count(shows[1], @"\(Clone\) \[click\]"));
        Assert.DoesNotContain("AttackPanel", shows[1]);
        // EquipUpBtn, CreateEquipBtn and EquipLvBtn must open PlayerPanel, MakePanel and
        // ShopPanel. Each is matched as a whole line at two-space indentation, with the world and
        // fight panels both closed.
        foreach (var (show, panel) in new[] { (shows[2], "PlayerPanel"), (shows[3], "MakePanel"), (shows[4], "ShopPanel") })
        {
            Assert.Contains("\n  " + panel + "\n", show);
            Assert.DoesNotContain("WorldPanel", show);
            Assert.DoesNotContain("AttackPanel", show);
        }
        Assert.Equal(1, GameProcess.Read<PlayerDataEntity>(data, "Player/Player.json").level);
    }

    [Fact]
    public void TheDifficultySliderScalesTheNextEnemysHpAttackAndDefence()
    {
        string data = GameProcess.SavedPlayer(p => { p.miss = 0; p.bob = 0; p.zoz = 0; });
        EnemyData hare = Enemy("Enemy001");

        string[] shows = Shows(GameProcess.Continue(data, "click WorldBtn", "slide enemyLevelSlider 3", "show",
            "click Map000", "click enemy001(Clone)", "show", "wait 6", "show"));

        Assert.Contains("levelTxt \"困难\"", shows[0]);
        // Enemy hp is scaled by the slider value: a hare hp of 100 with a ratio of 1.5 gives
        // floor(100 x 1.5 x 3) = 450. The et line then prints "450 / 450" when the fight opens.
        int hp = (int)Math.Floor(hare.hp * Content.AD_BAS_RATIO * 3);
        Assert.Contains("et \"" + hp + " / " + hp + "\"", shows[1]);
        // 受到的伤害 = 等级 + (攻击 - 防御) x 0.9~1.1 , 难度1时最多 1 + (1.2 x 攻击 - 10) x 1.1 (暴击翻倍)
        int taken = int.Parse(Regex.Match(shows[2], "playTxt \"-(\\d+)").Groups[1].Value);
        // This bound is twice the most a difficulty-1 hit could take, so it passes only if the
        // enemy attack was scaled further. The dealt bound below is the least a difficulty-1 hit
        // could deal with 30 in the attack place, so it passes only if the enemy defence grew.
        Assert.True(taken > 2 * (1 + (hare.ak * 1.2 - 10) * 1.1), "damage taken " + taken);
        int dealt = int.Parse(Regex.Match(shows[2], "enemyTxt \"-(\\d+)").Groups[1].Value);
        Assert.True(dealt < 1 + (30 - hare.bk * 1.2) * 0.9, "damage dealt " + dealt);
    }

    [Fact]
    public void FullRageCastsASkillAndAStunSkipsATurn()
    {
        // Huge hp with attack 1 keeps the fight going for the whole 30 seconds. The stun message
        // is searched in the whole output, not only the last show.
        string data = GameProcess.SavedPlayer(p => { p.hp = 100000; p.ak = 1; p.initHPN = 100; p.miss = 0; });

        string output = GameProcess.Continue(data, "click WorldBtn", "click Map000", "click enemy002(Clone)", "wait 30", "show");

        string show = GameProcess.LastShow(output);
        Assert.Contains("playSkillTxt \"破军斩\"", show);
        Assert.Contains("enemySkillTxt \"" + Enemy("Enemy002").skills[0].skillName + "\"", show);
        Assert.Contains("玩家被晕眩", output);
    }

    [Fact]
    public void AnEnemysSkillPlaysOutBeforeThePlayerAnswers()
    {
        string data = GameProcess.SavedPlayer(p => { p.hp = 100000; p.ak = 1; });
        string[] waits = Enumerable.Range(0, 40).SelectMany(i => new[] { "wait 0.1", "show" }).ToArray();

        string[] shows = Shows(GameProcess.Continue(data, new[] { "click WorldBtn", "click Map000", "click enemy001(Clone)" }.Concat(waits).ToArray()));

        // 野兔第4次出手怒气已满放出技能, 玩家等技能动画放完才还手
        int cast = Array.FindIndex(shows, s => s.Contains("enemySkillTxt \"猛击\""));
        // Reads the first number of the et line, the enemy's hp. It must be the same in the show
        // before the skill and the show naming it, and must change within five shows, half a
        // second later.
        Func<int, string> hp = i => Regex.Match(shows[i], "\n    et \"(\\d+)").Groups[1].Value;
        Assert.Equal(hp(cast - 1), hp(cast));
        Assert.NotEqual(hp(cast), hp(cast + 5));
    }

    [Fact]
    public void ASkillOfFixedAndPercentDamageWithoutACoefficientHits()
    {
        // 破军斩改为固定50点加敌方气血10%的伤害
        string data = GameProcess.SavedPlayer(p =>
        {
            p.initHPN = 100; p.bob = 0; p.zoz = 0;
            p.skills[0].skillactions[0].damageCoe = 0;
            p.skills[0].skillactions[0].fixedNumber = 50;
            p.skills[0].skillactions[0].finxedPerc = 0.1f;
        });

        string show = GameProcess.LastShow(GameProcess.Continue(data, "click WorldBtn", "click Map000", "click enemy001(Clone)", "wait 2.5", "show"));

        int hp = (int)Math.Floor(Enemy("Enemy001").hp * Content.AD_BAS_RATIO);
        Assert.Contains("playSkillTxt \"破军斩\"", show);
        // hp / 10 is integer division: a scaled hp of 125 gives 125 - 50 - 12 = 63, printed as "63
        // / 125".
        Assert.Contains("et \"" + (hp - 50 - hp / 10) + " / " + hp + "\"", show);
    }

    [Fact]
    public void ADungeonChecksLevelAndTicketThenFightsItsEnemiesInTurnAndPaysAtTheEnd()
    {
        // Level 10 is below the level-15 dungeon, so ADEnemy15 is refused. currexp must hold the
        // whole pay, with nextExp set far above it, and attack 5000 wins each of the three fights.
        string data = GameProcess.SavedPlayer(p => { p.level = 10; p.nextExp = 100000; p.hp = 100000; p.ak = 5000; });
        var ticket = new Item { itemID = 21, itemName = "副本券", itemType = 0, itemCount = 1 };
        File.WriteAllText(Path.Combine(data, "Item/PropItem/Item21.json"), SecurityHelper.AESEncrypt(JsonConvert.SerializeObject(ticket), Content.KEY));

        string output = GameProcess.Continue(data, "click AdEnemyBtn", "click ADEnemy15", "click ADEnemy10", "show",
            "wait 40", "show", "click OkBtn", "click ADEnemy10", "show");

        string[] shows = Shows(output);
        Assert.Contains("等级未达到15级,无法挑战", output);
        Assert.Contains("CurrTxt \"1 / 3\"", shows[0]);
        Assert.DoesNotContain("AdEnemyPanel", shows[0]);
        Assert.Contains("CurrTxt \"3 / 3\"", shows[1]);
        Assert.Contains("expTxt \"经验:" + 3 * Enemy("Enemy709").addExp * 2 + "\"", shows[1]);
        Assert.Contains("slotName \"强化石\"", shows[1]);
        Assert.Contains("AdEnemyPanel", shows[2]);
        // The second ADEnemy10 click is refused for lack of a ticket, and the ticket file is gone,
        // spent on the first entry.
        Assert.Contains("缺少副本券 , 无法进入", output);
        Assert.False(File.Exists(Path.Combine(data, "Item/PropItem/Item21.json")));
        Assert.Equal(3 * Enemy("Enemy709").addExp * 2, GameProcess.Read<PlayerDataEntity>(data, "Player/Player.json").currexp);
    }

    [Fact]
    public void TheSkyLadderSpendsTheDaysAttemptsAndAWinAtTheMaxLevelRaisesIt()
    {
        string data = GameProcess.SavedPlayer(p => { p.level = 20; p.hp = 1000000; p.ak = 100000; });
        // adxDoneCount 4 leaves one of the day's five attempts. The AdxBtn fight uses it and the
        // next AdxBtn is refused. The MaxBtn fight still runs, raising maxLevel to 2 while the
        // count stays 5 / 5.
        GameProcess.Edit<CountManager>(data, "Player/CountManager.json", c => c.adxDoneCount = 4);

        string output = GameProcess.Continue(data, "click AdxEnemyBtn", "show", "click AdxBtn", "wait 40", "show",
            "click OkBtn", "click AdxBtn", "click MaxBtn", "wait 40", "click OkBtn", "show");

        string[] shows = Shows(output);
        Assert.Contains("titleTxt \"当前最高1关\"", shows[0]);
        Assert.Equal(5, Count(shows[0], "梦化[^ ]+ 等级 21"));
        Assert.Contains("adxCountTxt \"4 / 5\"", shows[0]);
        Assert.Contains("CurrTxt \"5 / 5\"", shows[1]);
        Assert.Contains("SuccessPanel", shows[1]);
        Assert.Contains("今日挑战次数已用完", output);
        Assert.Contains("titleTxt \"当前最高2关\"", shows[2]);
        Assert.Contains("adxCountTxt \"5 / 5\"", shows[2]);
        ADXEntity adx = GameProcess.Read<ADXEntity>(data, "ADEnemy/ADEnemy.json");
        Assert.Equal(2, adx.maxLevel);
        Assert.Equal(5, adx.enemys.Count);
    }
}
