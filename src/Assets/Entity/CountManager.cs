using System;

/// <summary>
/// 次数管理实体类
/// </summary>
public class CountManager
{
    //天梯挑战次数
    public int adxCount { get; set; }
    public int adxDoneCount { get; set; }
    //天梯排名奖励是否领取 1=已领取
    public int getSkyGlod { get; set; }
    //每日任务完成数
    public int taskDoneCount { get; set; }
    //连环任务次数
    public int ztaskCount { get; set; }
    public int ztaskDoneCount { get; set; }
    //这些次数所属的日期
    public DateTime day { get; set; }
}
