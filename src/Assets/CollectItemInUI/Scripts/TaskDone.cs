/*
 * Claims a daily task's reward: finds the task at index in TaskManager's daily list and, if it is
 * done, credits experience, silver, gold and task points, then saves the player and the daily
 * completion count.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

//任务完成处理
public class TaskDone : MonoBehaviour {

	private Task task;
	//任务列表ID
	public int index;

	public Text doneTxt;
	public PlayerDataEntity player;
	//完成任务领取奖品
	public void OnClickDoneTask()
	{
		//玩家数据
		player = GameData.Instance.GetPlayerData ();


		//根据index获得当前任务
		List<Task> taskList = TaskManager.tm.GetDayTaskList();

		task = taskList [index];

		//完成任务
		if (task.isDone) 
		{
			//更新用户经验
			GameData.Instance.AddPlayerExp(player , task.resExp);
			//增加多少银币
			player.silver += task.resSilver;
			//增加多少元宝
			player.glod += task.resGlod;
			//任务积分值
			player.taskMark += task.resMark;

			ItemUseManager.ium.ShowTxt ("经验:" + task.resExp +
			"  银币:" + task.resSilver +
			"  金币:" + task.resGlod +
			"  任务积分:" + task.resMark);

			//当前任务完成
			this.gameObject.SetActive(false);
			//当前任务已经领取
			doneTxt.gameObject.SetActive (true);
			task.isGet = true;

			//刷新用户界面数据
			GameData.Instance.SavePlayerData ();
			ItemUseManager.ium.UpdateTopData();

			//每日任务完成数加 1
			GameData.Instance.cmEntity.taskDoneCount += 1;
			GameData.Instance.SaveCountManager ();
		} 
		else 
		{
			ItemUseManager.ium.ShowTxt ("当前任务" + task.taskID + "还没有完成");
		}

	}
}
