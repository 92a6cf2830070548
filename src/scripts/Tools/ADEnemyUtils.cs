/*
 * A lazily created singleton builds the ladder record for a new save: no level cleared (currLevel
 * 0), level 1 open as the highest reached, and empty enemy and enemy-description lists.
 */
using System.Collections.Generic;

/// <summary>
/// 天梯工具类
/// </summary>
public class ADEnemyUtils
{
    private static ADEnemyUtils instance;
    private ADEnemyUtils() { }
    public static ADEnemyUtils GetInstance()
    {
        if (instance == null)
        {
            instance = new ADEnemyUtils();
        }
        return instance;
    }

    //天梯从第1关开始 , 敌人在首次打开天梯时生成
    public ADXEntity InitADEnemy()
    {
        return new ADXEntity()
        {
            currLevel = 0,
            maxLevel = 1,
            enemys = new List<string>(),
            enemysDes = new List<string>(),
            isMaxAttack = false
        };
    }
}
