/*
 * Holds the per-level experience table and a countdown of experience bonus time. AddExpTime adds
 * seconds up to a three-hour cap, and Update removes one second for each real second that passes.
 * When the countdown reaches zero, Update clears GameData.tmpExp once and blanks the label, until
 * more time is added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ExpControlScript : MonoBehaviour
{
    /// <summary>
    /// A value of -1 means no bonus has started yet. Update does nothing until AddExpTime moves it
    /// to zero or above.
    /// </summary>
    private float totalTime = -1;
    private float intervalTime = 1;
    private float maxTotalTime = 180 * 60;   //3小时最长时间
    private bool isEnd = false;
    private bool isRes = false;
    public static ExpControlScript ecs;
    public Text expAddTxt;
    Dictionary<int, Int64> expDict = new Dictionary<int, Int64>();
    public PlayerDataEntity myPlayer;
    void Awake()
    {
        if (ecs != null)
        {
            Destroy(this);
            return;
        }
        myPlayer = GameData.Instance.GetPlayerData();
        ecs = this;
        for (int i = 1; i <= 10; i++)
        {
            // The factor rises by 10 and the divisor by 1 per band of ten levels. For example,
            // level 5 needs 5*5*100 = 2500, and level 12 needs 12*12*360/2 = 25920.
            expDict.Add(i, i * i * (i * 20));
        }
        for (int i = 11; i <= 20; i++)
        {
            expDict.Add(i, i * i * (i * 30) / 2);
        }
        for (int i = 21; i <= 30; i++)
        {
            expDict.Add(i, i * i * (i * 40) / 3);
        }
        for (int i = 31; i <= 40; i++)
        {
            expDict.Add(i, i * i * (i * 50) / 4);
        }
        for (int i = 41; i <= 50; i++)
        {
            expDict.Add(i, i * i * (i * 60) / 5);
        }
        for (int i = 51; i <= 60; i++)
        {
            expDict.Add(i, i * i * (i * 70) / 6);
        }
        for (int i = 61; i <= 70; i++)
        {
            expDict.Add(i, i * i * (i * 80) / 7);
        }
        for (int i = 71; i <= 80; i++)
        {
            expDict.Add(i, i * i * (i * 90) / 8);
        }
        for (int i = 81; i <= 100; i++)
        {
            expDict.Add(i, i * i * (i * 100) / 1);
        }
    }
    public Int64 GetNextLevelExp(int level)
    {
        // Levels outside 1 to 100 aren't keys in the table, so the dictionary lookup throws.
        return expDict[level];
    }

    public float GetCurrTotalTime()
    {
        return totalTime;
    }
    public void AddExpTime(int time)
    {
        if (totalTime < 0) totalTime = 0;
        // Example: 10700 seconds plus 300 would pass the cap, so the value is set to 10800.
        if (totalTime + time >= maxTotalTime)
        {
            totalTime = maxTotalTime;
        }
        else
        {
            totalTime += time;
        }
        isEnd = false;
        isRes = false;
    }
    void Update()
    {
        if (totalTime > 0)
        {
            // Frame time builds up in intervalTime, and adding 1 back keeps the leftover fraction
            // so seconds don't drift.
            intervalTime -= Time.deltaTime;
            if (intervalTime <= 0)
            {
                totalTime -= 1;
                intervalTime += 1;
            }
            isEnd = false;
            expAddTxt.text = "经验加成时间:" + totalTime + "秒";
        }
        else if(totalTime == 0)
        {
            isEnd = true;
        }
        // isRes makes the reset run once per expiry. AddExpTime clears both flags so the next
        // expiry resets again.
        if (isEnd && !isRes)
        {
            GameData.Instance.tmpExp = 0;
            isRes = true;
            expAddTxt.text = "";
        }        
    }
}
