/*
 * Runs the game against a server process on this machine. Each OnlineTests instance picks a free
 * loopback URL, launches GameServer.dll under dotnet with that URL in GAME_SERVER_URL, and kills
 * it in Dispose. Because xUnit builds one instance per test, every test gets a server process of
 * its own. The helpers put the start-screen steps in front of a test's commands and run them
 * through GameProcess.PlayOn against a chosen URL. The server-down test points them at a port
 * where nothing answers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

/// <summary>
/// Job 21: the game talks to the game's server stand-in, which each test starts on a free port of this machine.
/// </summary>
public class OnlineTests : IDisposable
{
    /// <summary>
    /// A loopback URL where no server is started, so every call the game makes fails and its
    /// offline handling runs.
    /// </summary>
    const string ClosedPort = "http://127.0.0.1:9";
    readonly string url;
    readonly Process server;

    public OnlineTests()
    {
        url = FreeUrl();
        // dotnet runs GameServer.dll from the test assembly's folder, and standard output is
        // redirected so the constructor can wait on it.
        var psi = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, WorkingDirectory = AppContext.BaseDirectory };
        psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "GameServer.dll"));
        psi.Environment["GAME_SERVER_URL"] = url;
        server = Process.Start(psi);
        // Reading one line blocks until the server process has printed something, so no test
        // command is sent before that.
        server.StandardOutput.ReadLine();
    }

    /// <summary>An address of this machine with a free port.</summary>
    public static string FreeUrl()
    {
        // Port 0 lets the system choose an unused port, which is read back from the bound
        // endpoint.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        string freeUrl = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port;
        // The listener is stopped so the server process can bind the same port.
        free.Stop();
        return freeUrl;
    }

    public void Dispose()
    {
        // Runs after every test, so each server process lives for one test only.
        server.Kill();
        server.Dispose();
    }

    static string NewGame(string serverUrl, string data, string name, string referee, params string[] commands)
    {
        // An empty name or referee still sends a type command with nothing after the field name.
        // The referee field takes another player's id, and the short wait comes before the test's
        // own commands.
        var all = new List<string> { "click StartBtn", "type NameInput " + name, "type IdInput " + referee, "click NextBtn", "wait 0.2" };
        all.AddRange(commands);
        return GameProcess.PlayOn(serverUrl, data, all.ToArray());
    }

    public static string Continue(string serverUrl, string data, params string[] commands)
    {
        // On a save that already holds a player, the start button continues that player instead of
        // opening the new-game form.
        var all = new List<string> { "click StartBtn", "wait 0.2" };
        all.AddRange(commands);
        return GameProcess.PlayOn(serverUrl, data, all.ToArray());
    }

    static void MaxLadderLevel(string data, int level)
    {
        // The ladder's maxLevel in ADEnemy/ADEnemy.json is the level the ladder tests see for this
        // player on the server.
        GameProcess.Edit<ADXEntity>(data, "ADEnemy/ADEnemy.json", e => e.maxLevel = level);
    }

    [Fact]
    public void ARegisteredRefereeGetsItsRewardOnceFromTheAccountPanel()
    {
        string referee = GameProcess.NewDataPath();
        // The first player registers with no referee, and its saved id then becomes the second
        // player's referee entry.
        NewGame(url, referee, "甲", "");
        PlayerDataEntity player = GameProcess.Read<PlayerDataEntity>(referee, "Player/Player.json");
        NewGame(url, GameProcess.NewDataPath(), "乙", player.id.ToString());

        // The referee button is clicked twice, so the assertions show that the reward is paid only
        // once.
        string output = Continue(url, referee, "click MoreBtn", "click AccBtn", "show", "click RefereeBtn", "click RefereeBtn");

        Assert.Contains("accTxt \"" + player.id + "\"", output);
        Assert.Contains("deviceTxt \"" + player.cpuSerial + "\"", output);
        // Splitting on the reward message gives two pieces only when the message appears exactly
        // once.
        Assert.Equal(2, output.Split("获得金币 100   积分 10").Length);
        PlayerDataEntity saved = GameProcess.Read<PlayerDataEntity>(referee, "Player/Player.json");
        Assert.Equal(100, saved.glod);
        Assert.Equal(10, saved.taskMark);
    }

    [Fact]
    public void TheMainSceneShowsTheNoticeAndPaysTheDaysLadderRewardOnce()
    {
        // An unchanged saved player at ladder level 5 is the only player on this test's server, so
        // it ranks first and the notice counts one player.
        string data = GameProcess.SavedPlayer(p => { });
        MaxLadderLevel(data, 5);

        string first = Continue(url, data, "show");
        // The second start on the same day finds the claim recorded in CountManager.getSkyGlod and
        // pays nothing more, so gold stays at 100.
        string second = Continue(url, data);

        Assert.Contains("NoticePanel \"欢迎小明来到梦之客! 全服1位少侠", first);
        Assert.Contains("今日天梯排名:第1,获得奖励: 100 金币", first);
        Assert.Contains("GlodTxt \"100\"", first);
        Assert.Contains("今日天梯排名:第1,已领取过奖励!", second);
        Assert.Equal(100, GameProcess.Read<PlayerDataEntity>(data, "Player/Player.json").glod);
        Assert.Equal(1, GameProcess.Read<CountManager>(data, "Player/CountManager.json").getSkyGlod);
    }

    [Fact]
    public void OpeningTheLadderUploadsTheMaxLevelAndShowsTheRankAndTheRankList()
    {
        // Starting the other save once puts it on the server at ladder level 9. That is ahead of
        // the player at level 5, who then ranks second.
        string other = GameProcess.SavedPlayer(p => p.objName = "乙");
        MaxLadderLevel(other, 9);
        Continue(url, other);
        // Level 20 meets the ladder's level requirement, so the ladder button opens its panel.
        string data = GameProcess.SavedPlayer(p => p.level = 20);
        MaxLadderLevel(data, 5);

        string shown = GameProcess.LastShow(Continue(url, data, "click AdxEnemyBtn", "show"));

        Assert.Contains("RankTxt \"全服排名: 2\"", shown);
        Assert.Contains("RankListTxt \"1. 乙 9关 / 2. 小明 5关\"", shown);
    }

    [Fact]
    public void WithTheServerDownEachCallOnlyLogsItsErrorAndTheGameGoesOn()
    {
        string data = GameProcess.NewDataPath();
        // The new game runs with the server unreachable. Registering logs an error, yet the main
        // scene still shows level 1.
        string started = NewGame(ClosedPort, data, "丙", "", "show");
        // Raising the level lets the ladder open, so the upload call is attempted.
        GameProcess.Edit<PlayerDataEntity>(data, "Player/Player.json", p => p.level = 20);

        string output = Continue(ClosedPort, data, "click AdxEnemyBtn", "click MoreBtn", "click AccBtn", "click RefereeBtn",
            "click BuyBtn", "click BuyItemsBtn", "show");

        Assert.Contains("\nRegister: ", started);
        Assert.Contains("LevelTxt \"等级:1\"", started);
        // Each failed call logs its name followed by a colon at the start of a line.
        foreach (string call in new[] { "CheckUser", "NewNotice", "UploadMaxLevel", "GetReferee", "GetBuyItems" })
            Assert.Contains("\n" + call + ": ", output);
        string shown = GameProcess.LastShow(output);
        // Each panel name must appear alone on a line at two spaces of indent, so the panels
        // opened even though every call failed.
        foreach (string panel in new[] { "AdxEnemyPanel", "AccPanel", "BuyPanel" })
            Assert.Contains("\n  " + panel + "\n", shown);
        Assert.DoesNotContain("NoticePanel", shown);
    }
}

/// <summary>Billing: the test runs the server stand-in in its own process, and only its own call sets a purchase.</summary>
public class PurchaseTests
{
    [Fact]
    public void TheBuyPanelShowsThePaidTotalAndGetsNothingUntilAPurchaseIsSet()
    {
        string url = OnlineTests.FreeUrl();
        // The server runs inside the test process on a background thread. GameServer.Pay can then
        // set the purchase directly, and the thread does not keep the process alive.
        HttpListener listener = GameServer.Listen(url);
        new Thread(() => GameServer.Serve(listener)) { IsBackground = true }.Start();
        string data = GameProcess.SavedPlayer(p => { p.buyCount = 30; p.vipLevel = 2; });
        string[] buy = { "click MoreBtn", "click BuyBtn", "show", "click BuyItemsBtn" };

        string unpaid = OnlineTests.Continue(url, data, buy);
        long id = GameProcess.Read<PlayerDataEntity>(data, "Player/Player.json").id;
        // Sets this player's purchased items between the two runs, so the first run asked for
        // items before any purchase existed.
        GameServer.Pay(id.ToString(), "[{\"itemID\":\"201\",\"itemCount\":1,\"itemLevel\":10}]");
        string paid = OnlineTests.Continue(url, data, buy);

        Assert.Contains("buyCountTxt \"已累计充值:30\"", unpaid);
        Assert.Contains("vipLevelTxt \"VIP2\"", unpaid);
        // The reward header followed directly by a newline means the unpaid request listed no
        // items.
        Assert.Contains("> click BuyItemsBtn\n获得\n", unpaid);
        Assert.Contains("获得物品: 精铁木剑 , 数量: 1", paid);
        // Exactly one equipment file for item 201 shows the purchase was added once.
        Assert.Single(Directory.GetFiles(Path.Combine(data, "Item/EquipItem"), "Item201_*"));
    }
}
