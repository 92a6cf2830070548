using UnityEngine;

//任务数据
public class Task {

	//任务ID
	public int taskID
	{
		get;
		set;
	}

	//任务类型
	public int taskType
	{
		get;
		set;
	}

	//任务描述
	public string taskInfo
	{
		get;
		set;
	}

	//执行任务的NPC
	public int exeNpcID
	{
		get;
		set;
	}

	//执行任务的MapID
	public int exeMapID
	{
		get;
		set;
	}

	//任务对象敌人ID
	public int exeEnemyID
	{
		get;
		set;
	}

	//任务对象物品ID
	public int exeItemID
	{
		get;
		set;
	}

	//任务执行总次数
	public int exeCount
	{
		get;
		set;
	}

	//任务运行次数
	public int runCount
	{
		get;
		set;
	}

	//任务完成标志
	public bool isDone
	{
		get;
		set;
	}

	//任务领取标志
	public bool isGet
	{
		// Set when the reward is claimed in TaskDone; isDone alone only decides whether a claim is
		// allowed.
		get;
		set;
	}

	//奖励任务积分
	public int resMark;
	//奖励元宝
	public long resGlod ;
	//奖励银币
	public long resSilver ;
	//奖励经验
	public long resExp ;
	//奖励道具
	public int resItemID;
	//奖励道具数
	public int resCount ;
}
