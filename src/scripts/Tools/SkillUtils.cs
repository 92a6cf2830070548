/*
 * A lazily created singleton builds the default skills of a save. Each skill is a SkillEntity
 * holding an ordered list of SkillDescriptionEntity actions. The system skills pair a damage hit
 * with an optional second effect and differ in ID, display slot and required level. The three
 * custom skills start with three blank, inactive attribute stars and three use counters each.
 * Skill is the shared constructor: DIYSkill builds on it and then marks the skill as custom.
 */
using System.Collections.Generic;

/// <summary>
/// 技能工具类: 新存档的系统技能 (0-5) , 自创技能 (6-8) 和它们的描述
/// </summary>
public class SkillUtils
{
    private static SkillUtils instance;
    private SkillUtils() { }
    public static SkillUtils GetInstance()
    {
        if (instance == null)
        {
            instance = new SkillUtils();
        }
        return instance;
    }

    #region 系统技能描述  ID: 1-10
    //按攻击力回复气血
    public SkillDescriptionEntity InitSDToMeHPByDoubleAK()
    {
        // The only system description with isMi set. damageCoe 2f turns attack into HP restored on
        // the caster.
        return new SkillDescriptionEntity() { ID = 1, descName = "回复200%攻击力的气血", isAttack = true, isMi = true, isAdd = true, attr = "hp", round = 1, count = 1, damageCoe = 2f };
    }
    public SkillDescriptionEntity InitSDToTargetAttack1()
    {
        // The five hit descriptions take IDs 2 to 6 and differ only in their multiplier.
        return Damage(2, 1.5f);
    }
    public SkillDescriptionEntity InitSDToTargetAttack2()
    {
        return Damage(3, 1.4f);
    }
    public SkillDescriptionEntity InitSDToTargetAttack3()
    {
        return Damage(4, 1.2f);
    }
    public SkillDescriptionEntity InitSDToTargetAttack4()
    {
        return Damage(5, 1.2f);
    }
    public SkillDescriptionEntity InitSDToTargetAttack5()
    {
        return Damage(6, 1.4f);
    }
    //降低敌方防御
    public SkillDescriptionEntity InitSDToTargetSubBK1()
    {
        // Unlike the hits, this lasts round 2 and is not an attack; finxedPerc 0.2f is the size of
        // the cut.
        return new SkillDescriptionEntity() { ID = 7, descName = "降低敌方20%防御", isAttack = false, isMi = false, isAdd = false, attr = "bk", round = 2, count = 1, finxedPerc = 0.2f };
    }
    //降低敌方攻击
    public SkillDescriptionEntity InitSDToTargetSubAK1()
    {
        return new SkillDescriptionEntity() { ID = 8, descName = "降低敌方20%攻击", isAttack = false, isMi = false, isAdd = false, attr = "ak", round = 2, count = 1, finxedPerc = 0.2f };
    }
    //晕眩敌方
    public SkillDescriptionEntity InitSDToTargetPause1()
    {
        // Stun uses the isPause flag instead of a number.
        return new SkillDescriptionEntity() { ID = 9, descName = "晕眩敌方1回合", isAttack = false, isMi = false, isAdd = false, attr = "pause", round = 1, count = 1, isPause = true };
    }
    //攻击吸血
    public SkillDescriptionEntity InitSDToMeAddHPRec()
    {
        // addHPPerc 0.15f is the share of damage returned as HP.
        return new SkillDescriptionEntity() { ID = 10, descName = "攻击吸血15%", isAttack = true, isMi = false, isAdd = true, attr = "hp", round = 1, count = 1, addHPPerc = 0.15f };
    }

    private SkillDescriptionEntity Damage(int id, float damageCoe)
    {
        // The label comes from the multiplier, so 1.5f gives "150%伤害打击".
        return new SkillDescriptionEntity() { ID = id, descName = (damageCoe * 100) + "%伤害打击", isAttack = true, isMi = false, isAdd = false, attr = "hp", round = 1, count = 1, damageCoe = damageCoe };
    }
    #endregion

    #region 系统技能
    public SkillEntity InitAddMeHPByAK()
    {
        // Its ID is 101, outside the 1 to 8 range of the other skills, and it sits in display slot
        // 0.
        return Skill(101, "回春诀", 0, 1, true, InitSDToMeHPByDoubleAK());
    }
    public SkillEntity InitDoubleAttack1()
    {
        // This is the one skill a new character starts with in PlayerUtils: active, and open from
        // level 1.
        return Skill(1, "破军斩", 1, 1, true, InitSDToTargetAttack1());
    }
    public SkillEntity InitDoubleAttack2()
    {
        // Inactive until unlocked, with level 10 required. The hit comes first and the defence cut
        // second, because the params order becomes the skillactions order.
        return Skill(2, "破甲击", 2, 10, false, InitSDToTargetAttack2(), InitSDToTargetSubBK1());
    }
    public SkillEntity InitDoubleAttack3()
    {
        return Skill(3, "震慑斩", 3, 17, false, InitSDToTargetAttack3(), InitSDToTargetSubAK1());
    }
    public SkillEntity InitDoubleAttack4()
    {
        return Skill(4, "雷霆一击", 4, 24, false, InitSDToTargetAttack4(), InitSDToTargetPause1());
    }
    public SkillEntity InitDoubleAttack5()
    {
        return Skill(5, "噬血斩", 5, 31, false, InitSDToTargetAttack5(), InitSDToMeAddHPRec());
    }

    /// <summary>
    /// skillDesc repeats the name. Every skill starts at skill level 1 as a main skill with no use
    /// counters; DIYSkill adds counters afterwards.
    /// </summary>
    private SkillEntity Skill(int id, string name, int displayNo, int minLevel, bool isActi, params SkillDescriptionEntity[] actions)
    {
        return new SkillEntity()
        {
            skillID = id,
            skillName = name,
            skillDesc = name,
            displayNo = displayNo,
            isMain = true,
            skillLevel = 1,
            skillMinPlayerLevel = minLevel,
            isActi = isActi,
            isDIY = false,
            skillactions = new List<SkillDescriptionEntity>(actions),
            skillUseCount = new List<SkillUseCountEntity>()
        };
    }
    #endregion

    #region 自创技能  属性星描述 ID: 90-98 , 碎片记录 11-33
    /// <summary>
    /// Each custom skill takes three consecutive star IDs: skill one gets 90 to 92, two gets 93 to
    /// 95, three gets 96 to 98.
    /// </summary>
    public SkillDescriptionEntity InitSDDIYSkill11() { return DIYAttr(90); }
    public SkillDescriptionEntity InitSDDIYSkill12() { return DIYAttr(91); }
    public SkillDescriptionEntity InitSDDIYSkill13() { return DIYAttr(92); }
    public SkillDescriptionEntity InitSDDIYSkill21() { return DIYAttr(93); }
    public SkillDescriptionEntity InitSDDIYSkill22() { return DIYAttr(94); }
    public SkillDescriptionEntity InitSDDIYSkill23() { return DIYAttr(95); }
    public SkillDescriptionEntity InitSDDIYSkill31() { return DIYAttr(96); }
    public SkillDescriptionEntity InitSDDIYSkill32() { return DIYAttr(97); }
    public SkillDescriptionEntity InitSDDIYSkill33() { return DIYAttr(98); }

    public SkillEntity InitEmptySkill01()
    {
        return DIYSkill(6, "自创技能一", InitSDDIYSkill11(), InitSDDIYSkill12(), InitSDDIYSkill13());
    }
    public SkillEntity InitEmptySkill02()
    {
        return DIYSkill(7, "自创技能二", InitSDDIYSkill21(), InitSDDIYSkill22(), InitSDDIYSkill23());
    }
    public SkillEntity InitEmptySkill03()
    {
        return DIYSkill(8, "自创技能三", InitSDDIYSkill31(), InitSDDIYSkill32(), InitSDDIYSkill33());
    }

    //未激活的属性星
    private SkillDescriptionEntity DIYAttr(int id)
    {
        // A blank star: no name and no attribute, with isAct false until it is filled.
        return new SkillDescriptionEntity() { ID = id, descName = "", attr = "", count = 1, isAct = false };
    }

    private SkillEntity DIYSkill(int id, string name, params SkillDescriptionEntity[] actions)
    {
        // The skill ID doubles as its display slot (6 to 8). Every custom skill needs level 15 and
        // starts active.
        SkillEntity skill = Skill(id, name, id, 15, true, actions);
        skill.isDIY = true;
        // Counter keys are the skill number times ten plus 1 to 3: skill 6 gives 11, 12 and 13,
        // and skill 8 gives 31, 32 and 33.
        int no = id - 5;
        skill.skillUseCount.AddRange(new[] { new SkillUseCountEntity(no * 10 + 1), new SkillUseCountEntity(no * 10 + 2), new SkillUseCountEntity(no * 10 + 3) });
        return skill;
    }
    #endregion
}
