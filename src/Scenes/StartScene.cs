/*
 * Builds scene 0's UI and hands each object to a SceneControl field: the title, start and exit
 * buttons on the visible UiPanel; the name and referee inputs, error text and enter button on the
 * hidden NamePanel; and a hidden loading image with a 0..1 progress slider and its text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene 0, the start: start and exit, the new player's name and referee id, the loading bar.
/// </summary>
internal static class StartScene
{
    public static void Build()
    {
        Transform canvas = Ui.Node<Canvas>("Canvas", null).transform;
        SceneControl sc = Ui.Node<SceneControl>("SceneControl", canvas);
        sc.uiPanel = Ui.Node("UiPanel", canvas);
        Ui.Text("TitleTxt", sc.uiPanel.transform, "梦之客");
        sc.startBtn = Ui.Button("StartBtn", sc.uiPanel.transform, "开始游戏");
        sc.exitBtn = Ui.Button("ExitBtn", sc.uiPanel.transform, "退出游戏");
        sc.namePanel = Ui.Node("NamePanel", canvas, false);
        Ui.Text("NameTip", sc.namePanel.transform, "请输入昵称和推荐人ID");
        sc.nameTxt = Ui.Node<InputField>("NameInput", sc.namePanel.transform);
        sc.idTxt = Ui.Node<InputField>("IdInput", sc.namePanel.transform);
        sc.errorTxt = Ui.Text("ErrorTxt", sc.namePanel.transform);
        sc.nextBtn = Ui.Button("NextBtn", sc.namePanel.transform, "进入游戏");
        sc.image = Ui.Node("LoadingImage", canvas, false);
        sc.objProcessBar = Ui.Slider("ProcessBar", sc.image.transform, 0, 1, 0);
        sc.processTxt = Ui.Text("ProcessTxt", sc.image.transform);
    }
}
