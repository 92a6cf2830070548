/// <summary>
/// 技能描述实体类 (存档)
/// </summary>
public class SkillDescriptionEntity {
    /// <summary>
    /// ID tells entries apart: SkillUtils gives its system hits and effects 1 to 10 and the blank
    /// custom-skill attribute stars 90 to 98.
    /// </summary>
    public int ID { get; set; }
    public string info { get; set; }
    public string descName { get; set; }
    public bool isAttack { get; set; }
    public bool isMi { get; set; }
    public bool isAdd { get; set; }
    public string attr { get; set; }
    public int round { get; set; }
    public int exeRound { get; set; }
    public int count { get; set; }
    public float fixedNumber { get; set; }
    /// <summary>
    /// This holds a fraction, not a percent: the 20% defence and attack cuts in SkillUtils store
    /// 0.2f here.
    /// </summary>
    public float finxedPerc { get; set; }
    /// <summary>
    /// A multiplier on attack: SkillUtils stores 1.5f for "150%伤害打击" and 2f for the heal of 200% of
    /// attack.
    /// </summary>
    public float damageCoe { get; set; }
    public float addHPPerc { get; set; }
    public float noBK { get; set; }
    public int addHPN { get; set; }
    public int subHPN { get; set; }
    public float roundVal { get; set; }
    public bool isPause { get; set; }
    public bool isEnd { get; set; }
    public bool isAct { get; set; }
}
