/*
 * Runs a chained-task dialogue: on enable it queues lines chosen from the saved task counts and
 * the shared task, paying rewards and saving when that task is done. Each click then types the
 * next line character by character in a coroutine, skips to the end of a line when clicked
 * mid-typing, or closes the panel once every line has been shown.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DlalogSystem : MonoBehaviour
{
    [Header("UI 组件")]
    public Text showText;
    public Image leftImage, rightImage;
    public GameObject dlalogPanel;
    [Header("文本文件")]
    public int index;
    public static DlalogSystem ds;
    public List<string> textList;
    public float textSpeed = 0.1f;
    [Header("头像")]
    public Sprite face01, face02;

    private bool textFinished;
    private bool cancelTyping;
    public Task task;
    public PlayerDataEntity player;

    private void Awake()
    {
        if(ds!=null)
        {
            // Only this component is removed, not its GameObject, so the first instance stays in
            // ds.
            Destroy(this);
            return;
        }
        ds = this;
        index = 0;
        textFinished = true;
        leftImage.sprite = face01;
        rightImage.sprite = face02;
        textList = new List<string>();
    }

    int countTask = 5;
    int indexTask = 1;
    string endTask = "Z姐: 今天的任务做完了哦!\r\n明天再来哈!";
    private void OnEnable()
    {
        player = GameData.Instance.GetPlayerData();
        task = TaskManager.tm.zTask;
        showText.text = "Z姐:少侠 , 来领连环任务的吗?";
        // The next task number is one past today's completed count, so with 5 done and a count of
        // 5, 6 > 5 queues only the end-of-day line.
        indexTask = GameData.Instance.cmEntity.ztaskDoneCount + 1;
        countTask = GameData.Instance.cmEntity.ztaskCount;
        if (indexTask > countTask)
        {
            textList.Add(endTask);
        }
        else if (task == null)
        {
            task = TaskManager.tm.CreateOneTask(indexTask);
            TaskManager.tm.zTask = task;
            textList.Add("Z姐:少侠 , 今天的第 " + task.taskID + " 个连环任务是:" + task.taskInfo + "\r\n完成有丰厚奖励哦!");
        }
        else if (task.isDone)
        {
            textList.Add("Z姐:恭喜你完成今天的第 " + task.taskID + " 个任务!\r\n 任务奖励请查收!");
            // Experience and silver scale with the task number (resExp 100 on task 3 pays 300),
            // while gold and marks are paid flat.
            GameData.Instance.AddPlayerExp(player, task.resExp*indexTask);
            player.silver += task.resSilver*indexTask;
            player.glod += task.resGlod;
            player.taskMark += task.resMark;
            ItemUseManager.ium.ShowTxt("经验:" + task.resExp * indexTask + "  银币:" + task.resSilver * indexTask + "  金币:" + task.resGlod + "  任务积分:" + task.resMark);
            GameData.Instance.SavePlayerData();
            GameData.Instance.cmEntity.ztaskDoneCount += 1;
            GameData.Instance.SaveCountManager();
            // Clearing the shared task lets the next enable create a new task for the following
            // number.
            task = null;
            TaskManager.tm.zTask = task;
            textList.Add("谢谢 Z姐 !");
            ItemUseManager.ium.UpdateTopData();
        }
        else
        {
            textList.Add("Z姐:少侠 , 今天的第 " + task.taskID + " 个连环任务是:" + task.taskInfo + "\r\n完成有丰厚奖励哦!");
        }
    }

    public void OnClickShowNext()
    {
        // At the end of the queue the panel hides and index and list reset for the next fill.
        if(index==textList.Count)
        {
            dlalogPanel.SetActive(false);
            index = 0;
            textList.Clear();
        }
        else if(textFinished && !cancelTyping)
        {
            StartCoroutine(SetTextUI());
        }
        else if(!textFinished)
        {
            // Setting cancelTyping ends the typing loop early, and the coroutine then shows the
            // full line and clears the flag.
            cancelTyping = !cancelTyping;
        }
    }

    private void Update()
    {
    }

    private void GetTextFromFile(TextAsset file)
    {
        textList.Clear();
        index = 0;
        // Lines keep any carriage return before each newline, and display restarts from the first
        // line.
        string[] lineData = file.text.Split('\n');
        foreach (var line in lineData)
        {
            textList.Add(line);
        }
    }

    public IEnumerator SetTextUI()
    {
        textFinished = false;
        showText.text = "";
        // Lines starting with Z show the left portrait, and all others show the right one.
        switch (textList[index].StartsWith("Z"))
        {
            case true:
                leftImage.gameObject.SetActive(true);//换头像
                rightImage.gameObject.SetActive(false);
                break;
            case false:
                leftImage.gameObject.SetActive(false);
                rightImage.gameObject.SetActive(true);
                break;
        }
        int letter = 0;
        while(!cancelTyping&&letter<textList[index].Length-1)
        {
            showText.text += textList[index][letter];
            letter++;
            yield return new WaitForSeconds(textSpeed);
        }
        // The whole line is written here, whether typing ran out or was cancelled.
        showText.text = textList[index];
        cancelTyping = false;
        textFinished = true;
        index++;
    }
}
