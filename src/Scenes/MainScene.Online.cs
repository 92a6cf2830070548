using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Online (NewWork and the game's server): the notice panel, the ladder's rank texts, the account and buy panels.
/// </summary>
internal static partial class MainScene
{
    /// <summary>
    /// Runs last in Build, after the menu and its panels exist. It only adds to them.
    /// </summary>
    static partial void BuildOnline()
    {
        // 公告界面: 它的Text显示公告
        gameData.noticePanel = Ui.Node<Text>("NoticePanel", canvas, false).gameObject;
        Ui.Close(gameData.noticePanel);

        // 天梯排名 (天梯面板的其余内容在MainScene.Fights.cs)
        gameData.rankTxt = Ui.Text("RankTxt", menu.AdxEnemyPanel.transform);
        gameData.rankListTxt = Ui.Text("RankListTxt", menu.AdxEnemyPanel.transform);

        // 账号: ID , 机器码 , 推荐人奖励
        AccPanel acc = Ui.Fill(menu.AccPanel.AddComponent<AccPanel>());
        Ui.Button("RefereeBtn", menu.AccPanel.transform, "推荐奖励", acc.GetReferee);

        // 充值: 累计充值 , VIP等级 , 领取充值物品
        BuyPanel buy = Ui.Fill(menu.BuyPanel.AddComponent<BuyPanel>());
        Ui.Button("BuyItemsBtn", menu.BuyPanel.transform, "领取充值物品", buy.GetBuyItems);
    }
}
