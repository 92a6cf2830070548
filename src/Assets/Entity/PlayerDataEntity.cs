/*
 * A player's saved state: identity, level and experience, currencies, combat stats with per-level
 * gains, the selected skill number and the enabled skills.
 */
using System.Collections.Generic;

/// <summary>
/// 玩家数据实体类 (存档)
/// </summary>
public class PlayerDataEntity
{
    public long id { get; set; }
    public string objName { get; set; }
    public string cpuSerial { get; set; }
    /// <summary>
    /// TaskManager.CreateTask compares this with each enemy's level to choose which enemies the
    /// daily and chain tasks target.
    /// </summary>
    public int level { get; set; }
    public long currexp { get; set; }
    public long nextExp { get; set; }
    //经验加成倍率
    public float exp { get; set; }
    public long glod { get; set; }
    public long silver { get; set; }
    public long taskMark { get; set; }
    //红魂 / 技魂
    public long resolve { get; set; }
    public int vipLevel { get; set; }
    public long buyCount { get; set; }
    public float hp { get; set; }
    public float hpN { get; set; }
    public float initHPN { get; set; }
    public float hpNAdd { get; set; }
    public float hpNRcp { get; set; }
    public float ak { get; set; }
    public float bk { get; set; }
    public float retHp { get; set; }
    public float retHps { get; set; }
    public float bob { get; set; }
    public float zoz { get; set; }
    public float miss { get; set; }
    public float nobk { get; set; }
    public float akrun { get; set; }
    public float diffKills { get; set; }
    public float fullHPN { get; set; }
    public float hide { get; set; }
    //银币获取倍率
    public float glodprc { get; set; }
    public float addLevelHP { get; set; }
    public float addLevelAK { get; set; }
    public float addLevelBK { get; set; }
    public int currSkillsNo { get; set; }
    //启用的技能
    public List<SkillEntity> skills { get; set; }
}
