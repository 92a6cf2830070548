/*
 * Checks daily tasks, chain tasks and the day reset on saved players through GameProcess.Continue,
 * reading the printed shows and the saved Player and CountManager files. FightThreeWolves is a
 * shared script that wins three fights on map 000 and returns to the main scene. The tests splice
 * it between task-panel and NPC steps. Output is split on the show marker and the part before the
 * first show is dropped, so shows[0] holds what the first show printed.
 */
using System;
using System.Linq;
using Xunit;

public class TaskTests
{
    // GAME_RANDOM_SEED 7: the first daily task and the first chain task are 击败 灰狼 3 次, and map 000 spawns five 灰狼 (enemy002).
    static readonly string[] FightThreeWolves =
    {
        "click WorldBtn", "click Map000",
        "click enemy002(Clone)", "wait 10", "click OkBtn",
        "click enemy002(Clone)", "wait 10", "click OkBtn",
        "click enemy002(Clone)", "wait 10", "click OkBtn",
        "click MapCloseBtn", "click CloseBtn#1"
    };

    /// <summary>
    /// High attack and hit points let the player win every fight in the shared script.
    /// </summary>
    static string StrongPlayer()
    {
        return GameProcess.SavedPlayer(p => { p.ak = 999; p.hp = 99999; });
    }

    [Fact]
    public void FightsCountTowardTheDailyTasksAndADoneTaskPaysWhenClaimed()
    {
        string data = StrongPlayer();

        // DoneBtn1 is pressed once before the fights and once after, and only the second claim
        // pays.
        string output = GameProcess.Continue(data, new[] { "click TaskBtn", "show", "click DoneBtn1", "click CloseBtn#1" }
            .Concat(FightThreeWolves).Concat(new[] { "click TaskBtn", "show", "click DoneBtn1", "show" }).ToArray());

        string[] shows = output.Split("> show").Skip(1).ToArray();
        Assert.Contains("TaskTxt \"任务1: 击败 灰狼 3 次  (0/3)\"", shows[0]);
        Assert.Contains("当前任务1还没有完成", output);
        Assert.Contains("TaskTxt \"任务1: 击败 灰狼 3 次  (3/3)\"", shows[1]);
        // The first task pays 1 gold and 1 task point, and the saved player and the done count
        // match that.
        Assert.Contains("金币:1  任务积分:1", output);
        Assert.Contains("DoneTxt \"已领取\"", shows[2]);
        Assert.DoesNotContain("DoneBtn1 [button]", shows[2]);
        PlayerDataEntity player = GameProcess.Read<PlayerDataEntity>(data, "Player/Player.json");
        Assert.Equal(1, player.glod);
        Assert.Equal(1, player.taskMark);
        Assert.Equal(1, GameProcess.Read<CountManager>(data, "Player/CountManager.json").taskDoneCount);
    }

    [Fact]
    public void TheNpcGivesTheChainTaskPaysItWhenDoneAndGivesTheNext()
    {
        string data = StrongPlayer();

        // The NPC first refuses. Once the task panel has been opened and closed, the same NPC
        // starts the chain dialog, and after the fights it pays the first chain task and offers
        // the second.
        string output = GameProcess.Continue(data, new[] { "click HomeBtn", "click NPC1", "click TaskBtn", "click CloseBtn#1",
            "click NPC1", "show", "click ShowNextBtn", "wait 8", "show", "click ShowNextBtn", "show", "click CloseBtn#1" }
            .Concat(FightThreeWolves).Concat(new[] { "click HomeBtn", "click NPC1", "click ShowNextBtn", "wait 5",
            "show", "click ShowNextBtn", "wait 2", "click ShowNextBtn", "click NPC1", "click ShowNextBtn", "wait 8", "show" }).ToArray());

        string[] shows = output.Split("> show").Skip(1).ToArray();
        Assert.Contains("请先完成每日任务后再来!", output);
        Assert.Contains("showText \"Z姐:少侠 , 来领连环任务的吗?\"", shows[0]);
        Assert.Contains("今天的第 1 个连环任务是:击败 灰狼 3 次", shows[1]);
        Assert.DoesNotContain("DlalogPanel", shows[2]);
        Assert.Contains("恭喜你完成今天的第 1 个任务!", shows[3]);
        Assert.Contains("金币:1  任务积分:1", output);
        Assert.Contains("今天的第 2 个连环任务是:", shows[4]);
        Assert.Equal(1, GameProcess.Read<CountManager>(data, "Player/CountManager.json").ztaskDoneCount);
        Assert.Equal(1, GameProcess.Read<PlayerDataEntity>(data, "Player/Player.json").taskMark);
    }

    [Fact]
    public void TheDaysCountsStartAgainOnANewDayAndASpentLadderAttemptStaysSpent()
    {
        string data = GameProcess.SavedPlayer(p => { p.level = 20; p.ak = 999; p.hp = 99999; });
        // allUsed spends the day's chain tasks, ladder attempts and ladder reward, and the first
        // edit also dates the counts to yesterday.
        Action<CountManager> allUsed = c => { c.ztaskDoneCount = c.ztaskCount; c.adxDoneCount = c.adxCount; c.getSkyGlod = 1; };
        GameProcess.Edit<CountManager>(data, "Player/CountManager.json", c => { allUsed(c); c.day = DateTime.Today.AddDays(-1); });
        string[] play = { "click TaskBtn", "click CloseBtn#1", "click HomeBtn", "click NPC1", "click ShowNextBtn", "wait 8", "show",
            "click AdxEnemyBtn", "show", "click AdxBtn", "show" };

        string newDay = GameProcess.Continue(data, play);
        // The counts are read right after the new-day run, before they are spent again for the
        // same-day run.
        CountManager saved = GameProcess.Read<CountManager>(data, "Player/CountManager.json");
        GameProcess.Edit(data, "Player/CountManager.json", allUsed);
        string sameDay = GameProcess.Continue(data, play);

        string[] shows = newDay.Split("> show").Skip(1).ToArray();
        Assert.Contains("今天的第 1 个连环任务是:", shows[0]);
        Assert.Contains("adxCountTxt \"0 / 5\"", shows[1]);
        Assert.Contains("AttackPanel", shows[2]);
        Assert.Equal(DateTime.Today, saved.day);
        // The new day reset the counts, and the script's one ladder attempt left adxDoneCount at
        // 1.
        Assert.Equal(1, saved.adxDoneCount);
        // A sum of zero checks that both the ladder reward claim and the chain count were reset.
        Assert.Equal(0, saved.getSkyGlod + saved.ztaskDoneCount);
        // On the same day every chain task is used, so the NPC's show reports the day's tasks done
        // and the ladder refuses another attempt.
        Assert.Contains("今天的任务做完了哦!", sameDay.Split("> show")[1]);
        Assert.Contains("今日挑战次数已用完", sameDay);
    }
}
