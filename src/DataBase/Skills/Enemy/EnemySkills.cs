/*
 * This asset is created from the Inspector and describes one enemy skill: its name, description,
 * ID and level, whether it is active, and a list of EnemySkillDescription entries for its effects.
 */
using System.Collections.Generic;
using UnityEngine;

[SerializeField]
[CreateAssetMenu(fileName = "New EnemySkill", menuName = "EnemySkill/New EnemySkill")]
public class EnemySkills : ScriptableObject
{
    [Tooltip("技能名称")]
    public string skillName;//技能名称
    [Tooltip("技能描述")]
    public string skillDesc;//技能描述
    [Tooltip("技能编号")]
    public int skillID;//技能编号
    [Tooltip("技能等级")]
    public int skillLevel;//技能等级
    [Tooltip("是否主动技能")]
    public bool isMain;//是否主动技能(目前进行攻击时伤害和怒气释放技能处理在触发方)


    [Tooltip("技能描述")]
    [SerializeField]
    public List<EnemySkillDescription> skillactions;//技能描述


}
