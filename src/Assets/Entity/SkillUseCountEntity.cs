/*
 * Records which fragment type one DIY skill attribute star uses, how often fragments were applied,
 * and a count per item ID.
 */
using System.Collections.Generic;

/// <summary>
/// 自创技能属性星使用碎片记录
/// </summary>
public class SkillUseCountEntity
{
    public int id { get; set; }
    //碎片类型 0=未使用
    public int skillAttrType { get; set; }
    //使用碎片次数
    public int skillCount { get; set; }
    //物品ID , 数量
    public Dictionary<int, int> useMgr { get; set; }

    /// <summary>
    /// The constructor always creates an empty useMgr, so it is never null after construction.
    /// </summary>
    public SkillUseCountEntity(int id)
    {
        this.id = id;
        useMgr = new Dictionary<int, int>();
    }
}
