/*
 * Runs the start flow and the main menu through GameProcess on fresh or saved data, checking the
 * printed tree and the saved player. The new-game test goes through name validation before
 * reaching the main scene. The other tests continue a saved player and check that menu buttons
 * open their panels, that level gates refuse the dungeon and the ladder, and that closing the
 * first panels leads to the first dialog. Panel checks match a name alone on a line at two spaces
 * of indent, so other text containing it does not count.
 */
using System.IO;
using Xunit;

public class StartTests
{
    [Fact]
    public void NewGameChecksTheNameThenSavesThePlayerAndOpensTheMainScene()
    {
        string data = GameProcess.NewDataPath();
        // Each rejected name gets its own show so its error can be matched: a refused nickname,
        // six characters against the limit of five, and a symbol. The fourth attempt is valid.
        string output = GameProcess.Play(data, "click StartBtn", "show",
            "type NameInput 神秘人", "click NextBtn", "show",
            "type NameInput 六个字的名字", "click NextBtn", "show",
            "type NameInput a@b", "click NextBtn", "show",
            "type NameInput 小明", "type IdInput 42", "click NextBtn", "wait 0.2", "show");

        Assert.Contains("NameInput [input", output);
        Assert.Contains("ErrorTxt \"昵称不可用,请更换\"", output);
        Assert.Contains("ErrorTxt \"昵称长度不能超过5个字\"", output);
        Assert.Contains("ErrorTxt \"只能输入汉字,字母,数字作为昵称\"", output);
        string main = GameProcess.LastShow(output);
        Assert.Contains("LevelTxt \"等级:1\"", main);
        Assert.Contains("GlodTxt \"0\"", main);
        Assert.Contains("StartPanel", main);
        Assert.DoesNotContain(File.ReadAllText(Path.Combine(data, "Player/Player.json")), "小明");
        PlayerDataEntity player = GameProcess.Read<PlayerDataEntity>(data, "Player/Player.json");
        Assert.Equal("小明", player.objName);
        Assert.Equal(1, player.level);
    }

    [Fact]
    public void ContinueOpensTheMainSceneWithTheSavedPlayer()
    {
        // Experience 5 of 20 shows as 25.00%.
        string data = GameProcess.SavedPlayer(p => { p.level = 12; p.glod = 345; p.silver = 678; p.currexp = 5; p.nextExp = 20; });

        string main = GameProcess.LastShow(GameProcess.Continue(data, "show"));

        Assert.Contains("LevelTxt \"等级:12\"", main);
        Assert.Contains("GlodTxt \"345\"", main);
        Assert.Contains("SilverTxt \"678\"", main);
        Assert.Contains("ExpTxt \"经验:25.00%\"", main);
        Assert.DoesNotContain("StartPanel", main);
    }

    [Theory]
    [InlineData("WorldBtn", "WorldPanel")]
    [InlineData("PlayerBtn", "PlayerPanel")]
    [InlineData("BagBtn", "BagPanel")]
    [InlineData("SkillBtn", "SkillPanel")]
    [InlineData("TaskBtn", "TaskPanel")]
    [InlineData("MakeBtn", "MakePanel")]
    [InlineData("HomeBtn", "HomePanel")]
    [InlineData("ShopBtn", "ShopPanel")]
    [InlineData("ConvertBtn", "ConvertPanel")]
    [InlineData("RedBtn", "RedPanel")]
    [InlineData("HelpBtn", "HelpPanel")]
    [InlineData("MoreBtn", "MorePanel")]
    public void EachMenuButtonOpensItsPanel(string button, string panel)
    {
        string data = GameProcess.SavedPlayer(p => p.level = 20);

        string output = GameProcess.Continue(data, "show", "click " + button, "show");

        // Text before the last show covers the main scene before the click, and the panel must
        // appear only after it.
        int opened = output.LastIndexOf("> show");
        Assert.DoesNotContain("\n  " + panel + "\n", output.Substring(0, opened));
        Assert.Contains("\n  " + panel + "\n", output.Substring(opened));
    }

    [Fact]
    public void TheMorePanelOpensItsPanels()
    {
        string data = GameProcess.SavedPlayer(p => { });

        // All four panels opened from the more panel are still present at the last show.
        string output = GameProcess.Continue(data, "click MoreBtn", "click TKSBtn", "click AboutBtn", "click BuyBtn", "click AccBtn", "show");

        string shown = GameProcess.LastShow(output);
        foreach (string panel in new[] { "TKSPanel", "AboutPanel", "BuyPanel", "AccPanel" })
            Assert.Contains("\n  " + panel + "\n", shown);
    }

    [Fact]
    public void DungeonAndLadderAnswerBelowTheirLevels()
    {
        string data = GameProcess.SavedPlayer(p => p.level = 9);

        // At level 9 both entry buttons only print their level requirement, and neither panel
        // appears anywhere in the output.
        string output = GameProcess.Continue(data, "click AdEnemyBtn", "click AdxEnemyBtn", "show");

        Assert.Contains("10级后才能进入副本挑战!", output);
        Assert.Contains("20级后才能进入天梯挑战!", output);
        Assert.DoesNotContain("AdEnemyPanel", output);
        Assert.DoesNotContain("AdxEnemyPanel", output);
    }

    [Fact]
    public void ClosingTheBagAndTheHelpPanelLeadsToTheFirstDialog()
    {
        string data = GameProcess.NewDataPath();

        // The first show comes after closing the bag and the last after closing help.
        string output = GameProcess.NewGame(data, "click CloseBtn", "click BagBtn", "click CloseBtn", "show",
            "click CloseBtn", "click HelpBtn", "click CloseBtn", "show");

        int first = output.IndexOf("> show");
        // The dialog panel is already up after the bag is closed and is still there after help is
        // closed.
        Assert.Contains("DialogPanel1", output.Substring(first, output.LastIndexOf("> show") - first));
        Assert.DoesNotContain("HelpPanel", GameProcess.LastShow(output));
        Assert.Contains("DialogPanel1", GameProcess.LastShow(output));
    }
}
