/*
 * Sky ladder state: the current and highest level, this level's enemy files and descriptions, and
 * a flag for challenging the top level.
 */
using System.Collections.Generic;

/// <summary>
/// 天梯实体类
/// </summary>
public class ADXEntity
{
    public int currLevel { get; set; }
    public int maxLevel { get; set; }
    //当前关敌人文件名
    public List<string> enemys { get; set; }
    //当前关敌人描述
    public List<string> enemysDes { get; set; }
    //是否挑战最高关
    public bool isMaxAttack { get; set; }
}
