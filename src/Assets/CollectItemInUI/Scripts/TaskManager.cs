/*
 * Generates and tracks kill tasks. Awake builds one daily task per row text, and OnEnable writes
 * each task's progress into its row. Each task targets an enemy at or below the player's level.
 * CheckTask and CheckZTask advance matching tasks when an enemy is beaten.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//任务管理: 每日任务列表 , 连环任务
public class TaskManager : MonoBehaviour {

	public static TaskManager tm;

	//每日任务行的任务说明
	public List<Text> taskTxts;

	//当前连环任务
	public Task zTask;

	private List<Task> dayTaskList;

	private void Awake()
	{
		if (tm != null)
		{
			Destroy(this);
			return;
		}
		tm = this;
		dayTaskList = new List<Task>();
		for (int i = 1; i <= taskTxts.Count; i++)
		{
			// Random.Range with int arguments excludes 3, so each daily task's offset is 0, 1 or
			// 2, and task IDs run from 1 to the row count.
			dayTaskList.Add(CreateTask(i, Random.Range(0, 3)));
		}
	}

	private void OnEnable()
	{
		for (int i = 0; i < taskTxts.Count; i++)
		{
			Task task = dayTaskList[i];
			taskTxts[i].text = "任务" + task.taskID + ": " + task.taskInfo + "  (" + task.runCount + "/" + task.exeCount + ")";
		}
	}

	public List<Task> GetDayTaskList()
	{
		return dayTaskList;
	}

	//第n个连环任务
	public Task CreateOneTask(int n)
	{
		return CreateTask(n, n);
	}

	//击杀玩家等级能战胜的敌人 (按offset向前选更弱的) , 次数和奖励随序号增加
	private Task CreateTask(int id, int offset)
	{
		PlayerDataEntity player = GameData.Instance.GetPlayerData();
		List<string> enemys = GameData.Instance.allEnemys;
		int index = 0;
		// index ends at the last listed enemy whose level is within the player's; if none
		// qualifies it stays 0.
		for (int i = 0; i < enemys.Count; i++)
		{
			if (Resources.Load<EnemyData>("Prefabs/EnemyData/" + enemys[i]).level <= player.level)
			{
				index = i;
			}
		}
		EnemyData enemy = Resources.Load<EnemyData>("Prefabs/EnemyData/" + enemys[System.Math.Max(0, index - offset)]);
		// For id 3 the task asks for 5 kills and pays 5 times the enemy's exp and silver, plus 3
		// gold.
		int count = 2 + id;
		return new Task()
		{
			taskID = id,
			taskType = 1,
			taskInfo = "击败 " + enemy.objName + " " + count + " 次",
			exeEnemyID = enemy.id,
			exeCount = count,
			resExp = enemy.addExp * count,
			resSilver = enemy.addSilver * count,
			resGlod = id,
			resMark = 1
		};
	}

	//每日任务计数
	public void CheckTask(EnemyData ed)
	{
		foreach (Task task in dayTaskList)
		{
			Count(task, ed);
		}
	}

	//连环任务计数
	public void CheckZTask(EnemyData ed)
	{
		if (zTask != null)
		{
			Count(zTask, ed);
		}
	}

	private void Count(Task task, EnemyData ed)
	{
		if (!task.isDone && task.exeEnemyID == ed.id)
		{
			task.runCount++;
			// Once isDone is set, the check above stops any further counting for that task.
			task.isDone = task.runCount >= task.exeCount;
		}
	}
}
