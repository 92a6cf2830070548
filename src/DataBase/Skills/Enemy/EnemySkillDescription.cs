using UnityEngine;

[SerializeField]
[CreateAssetMenu(fileName = "New EnemySkillDesc", menuName = "EnemySkill/New EnemySkillDesc")]
public class EnemySkillDescription : ScriptableObject
{
    [Tooltip("技能描述唯一ID")]
    public int ID;//技能描述ID

    [Tooltip("描述说明")]
    public string info;//描述说明
    [Tooltip("描述名称")]
    public string descName;//描述名称
    [Tooltip("是否为伤害类技能描述")]
    public bool isAttack;//是否为伤害类技能描述
    [Tooltip("技能影响的是否是自己")]
    public bool isMi;//技能影响的是否是自己
    [Tooltip("技能是否正向")]
    public bool isAdd;//技能是否正向
    [Tooltip("技能影响的属性 , 举例: hp , ak , bk")]
    public string attr;//技能影响的属性 "hp" "ak" "bk" "bob" "miss"
    [Tooltip("技能影响的回合数")]
    public int round;//技能影响的回合数
    /// <summary>
    /// Per-instance progress that must be reset each time a new buffer is applied, or the round
    /// count carries over from the previous application.
    /// </summary>
    [Tooltip("统计回合数用 , 每次加入新Buffer时需要重新赋值")]
    public int exeRound;//统计回合数用
    [Tooltip("每回合的伤害次数")]
    public int count;//每回合的伤害次数
    [Tooltip("每次影响的固定伤害值")]
    public float fixedNumber;//每次伤害影响的数据
    [Tooltip("每次影响的百分比")]
    public float finxedPerc;//每次影响的百分比
    [Tooltip("攻击力伤害系数 , 直接作用于攻击力")]
    public float damageCoe;//攻击力伤害系数 , 直接作用于攻击力
    [Tooltip("吸血率")]
    public float addHPPerc;//吸血率
    [Tooltip("无视防御率")]
    public float noBK;//无视防御伤害程度
    [Tooltip("怒气增加")]
    public int addHPN;//怒气增加
    [Tooltip("怒气减少")]
    public int subHPN;//怒气减少
    /// <summary>
    /// Cached per-round amount, computed once so it is not recalculated every round and can be
    /// subtracted back when the effect ends.
    /// </summary>
    [Tooltip("每回合影响的数值计算 , 避免重复计算和影响结束后扣除")]
    public float roundVal;//每回合影响的数值计算 , 避免重复计算和影响结束后扣除
    [Tooltip("是否暂停攻击")]
    public bool isPause;//是否暂停攻击
    [Tooltip("是否结束")]
    public bool isEnd;//是否结束
    [Tooltip("是否生效")]
    public bool isAct;//是否生效


}
