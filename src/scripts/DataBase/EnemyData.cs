/*
 * This asset is created from the Inspector and holds one enemy's data: its ID, name and level, the
 * experience and silver given when it dies, combat values such as hp, rage, attack and defense,
 * several percentage rates, and its skill list.
 */
using System.Collections.Generic;
using UnityEngine;

[SerializeField]
[CreateAssetMenu(fileName = "New Enemy", menuName = "Enemy/New Enemy")]
public class EnemyData : ScriptableObject
{
    public int id;//编号

    [Tooltip("用户名称")]
    public string objName;//对象名称
    [Tooltip("等级")]
    public int level;//等级

    [Tooltip("怪物被击杀后掉落的经验")]
    public long addExp;//加经验
    [Tooltip("怪物被击杀后掉落的银币")]
    public long addSilver;//加银币

    [Tooltip("气血")]
    public float hp;//气血
    [Tooltip("怒气")]
    public float hpN;//怒气
    [Tooltip("每回合增加的怒气值")]
    public float hpNAdd;//每回合增加的怒气值
    [Tooltip("攻击")]
    public float ak;//攻击
    [Tooltip("防御")]
    public float bk;//防御
    [Tooltip("称号")]
    public string title;//称号
    [Tooltip("每回合回血数量")]
    public float retHp;//每回合回血数量
    [Tooltip("暴击率")]
    public float bob;//暴击率
    [Tooltip("卓越一击率")]
    public float zoz;//卓越一击率
    [Tooltip("闪避率")]
    public float miss;//闪避率
    [Tooltip("无视防御百分比")]
    public float nobk;//无视防御百分比
    [Tooltip("攻击吸血百分比")]
    public float akrun;//攻击吸血百分比
    [Tooltip("每回合回血百分比")]
    public float retHps;//每回合回血百分比
    [Tooltip("免伤百分比 , 伤害结算时扣减")]
    public float diffKills;//免伤百分比 , 伤害结算时扣减
    [Tooltip("初始满怒率")]
    public float fullHPN;//初始满怒率

    [Tooltip("技能列表")]
    [SerializeField]
    public List<EnemySkills> skills;//技能列表

    /// <summary>
    /// MemberwiseClone is shallow. The copy shares the same skills list instance, so adding or
    /// removing skills on one changes the other, while value fields are copied separately.
    /// </summary>
    public EnemyData clone()
    {

        return (EnemyData)this.MemberwiseClone();
    }


}
