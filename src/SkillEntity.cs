/*
 * Two shapes of skill data: SkillEntitys holds a definition with its SkillAction list and two
 * lists of attribute strings, while SkillEntity, the save form, adds level, minimum player level,
 * flags, and lists of description and use-count entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

[SerializeField]
public class SkillEntitys {
    public string skillName { get; set; }
    public string skillDesc { get; set; }
    
    //技能ID
    public int skillID { get; set; }
    
    //技能排列顺序
    public int displayNo { get; set; }
    
    //是否是主动技能
    public bool isMain { get; set; }
    
    //技能行为
    public List<SkillAction> skillactions { get; set; }
    
    public List<string> attrs { get; set; }
    public List<string> mattrs { get; set; }
}

/// <summary>
/// 技能实体类 (存档)
/// </summary>
public class SkillEntity {
    public int skillID { get; set; }
    public string skillName { get; set; }
    public string skillDesc { get; set; }
    public int displayNo { get; set; }
    public bool isMain { get; set; }
    public int skillLevel { get; set; }
    public int skillMinPlayerLevel { get; set; }
    public bool isActi { get; set; }
    public bool isDIY { get; set; }
    /// <summary>
    /// Although it shares a name with SkillEntitys.skillactions, this list holds
    /// SkillDescriptionEntity items, not SkillAction.
    /// </summary>
    public List<SkillDescriptionEntity> skillactions { get; set; }
    public List<SkillUseCountEntity> skillUseCount { get; set; }
}
