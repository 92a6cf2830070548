/*
 * Stat container for one combatant, filled by AttackUtils and read in combat. skills and
 * currSkillsNo drive the skill rotation, and EnemyScript.Attack charges the helpEntity's hpN.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战斗实体类
/// </summary>
public class ComboEntity
{
    public int level { get; set; }
    public float hp { get; set; }
    public float hpN { get; set; }
    public float hpNAdd { get; set; }
    public float initHPN { get; set; }
    public float hpNRcp { get; set; }
    public float ak { get; set; }
    public float bk { get; set; }
    public float retHp { get; set; }
    public float bob { get; set; }
    public float zoz { get; set; }
    public float miss { get; set; }
    public float exp { get; set; }
    public float hide { get; set; }
    public float glod { get; set; }
    public float nobk { get; set; }
    public float akrun { get; set; }
    public float retHps { get; set; }
    public float diffKills { get; set; }
    public float fullHPN { get; set; }
    /// <summary>
    /// Index of the next skill to use; getCurrSkillEntity wraps it to 0 at skills.Count.
    /// </summary>
    public int currSkillsNo { get; set; }
    public List<SkillEntitys> skills { get; set; }
    public ComboEntity helpEntity { get; set; }

}
