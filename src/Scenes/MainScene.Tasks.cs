/*
 * Builds five daily-task rows, the dialogue panel and the two NPCs on the home panel in code.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The daily tasks (task panel) and the chain task with the NPCs (home panel).
/// </summary>
internal static partial class MainScene
{
    static partial void BuildTasks()
    {
        Transform taskPanel = menu.TaskPanel.transform;
        TaskManager tm = taskPanel.gameObject.AddComponent<TaskManager>();
        tm.taskTxts = new List<Text>();
        // Five rows give TaskManager five row texts, so it makes five daily tasks with IDs 1 to 5.
        for (int i = 0; i < 5; i++)
        {
            Transform row = Ui.Node("TaskRow" + (i + 1), taskPanel).transform;
            tm.taskTxts.Add(Ui.Text("TaskTxt", row));
            TaskDone done = Ui.Node<TaskDone>("DoneBtn" + (i + 1), row);
            // index is the row's zero-based position, 0 to 4, in the same order as taskTxts.
            done.index = i;
            Ui.Text("DoneBtnTxt", done.transform, "领取奖励");
            done.gameObject.AddComponent<Button>().onClick.AddListener(done.OnClickDoneTask);
            done.doneTxt = Ui.Text("DoneTxt", row, "已领取");
            // The claimed text starts hidden beside the claim button.
            done.doneTxt.gameObject.SetActive(false);
        }

        GameObject dlalogPanel = Ui.Node("DlalogPanel", canvas, false);
        DlalogSystem ds = dlalogPanel.AddComponent<DlalogSystem>();
        ds.dlalogPanel = dlalogPanel;
        ds.face01 = Ui.Sprite("UI/FaceZ");
        ds.face02 = Ui.Sprite("UI/FacePlayer");
        Ui.Fill(ds);
        Ui.Button("ShowNextBtn", dlalogPanel.transform, "继续", ds.OnClickShowNext);

        Transform home = menu.HomePanel.transform;
        ClickNPC1 npc1 = Ui.Node<ClickNPC1>("NPC1", home);
        npc1.dlalogPanel = dlalogPanel;
        Ui.Text("NPC1Txt", npc1.transform, "Z姐");
        ClickNPC2 npc2 = Ui.Node<ClickNPC2>("NPC2", home);
        // NPC2 links to the luck panel, which BuildItems fills with the gift buttons.
        npc2.luckPanel = luckPanel;
        Ui.Text("NPC2Txt", npc2.transform, "幸运婆婆");
    }
}
