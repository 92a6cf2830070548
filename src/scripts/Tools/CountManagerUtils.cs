/*
 * Lazily made singleton that builds a fresh daily counter record: 5 ladder challenges and 5 chain
 * tasks, none done, no ladder reward taken, dated with today's local date at midnight.
 */
using System;

/// <summary>
/// 次数管理工具类
/// </summary>
public class CountManagerUtils
{
    private static CountManagerUtils instance;
    private CountManagerUtils() { }
    public static CountManagerUtils GetInstance()
    {
        if (instance == null)
        {
            instance = new CountManagerUtils();
        }
        return instance;
    }

    //每日次数: 天梯挑战5次 , 连环任务5个
    public CountManager InitCountManager()
    {
        return new CountManager()
        {
            adxCount = 5,
            adxDoneCount = 0,
            getSkyGlod = 0,
            taskDoneCount = 0,
            ztaskCount = 5,
            ztaskDoneCount = 0,
            day = DateTime.Today
        };
    }
}
