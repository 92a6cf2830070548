/*
 * Rolls random attributes onto an equipment item and renders them as text. CreateEquipAttr can
 * first roll a quality, then maps that quality to how many normal, good and red attributes to add.
 * Pick chooses distinct attribute slots for each group. Normal values scale with the item's equip
 * level, while good and red values are fixed ranges. ShowItemAttr then lists every positive
 * attribute, one per line.
 */
using System.Collections.Generic;

/// <summary>
/// 装备工具类: 按品质生成随机属性 , 显示装备属性
/// 绿色: 1条普通属性; 黄色: 2条普通属性 , 1条极品属性; 红色: 2条普通属性 , 2条极品属性 , 1条红色属性
/// </summary>
public class EquipUtils
{
    /// <summary>
    /// 生成装备属性
    /// </summary>
    /// <param name="item">装备</param>
    /// <param name="isRandomLevel">是否随机品质 (掉落的装备) , 否则按物品已有的品质</param>
    public static Item CreateEquipAttr(Item item, bool isRandomLevel)
    {
        if (isRandomLevel)
        {
            // Range(0, 100) gives 0 to 99, so the odds are 60% quality 1, 25% quality 2 (60 to
            // 84), 12% quality 3 (85 to 96) and 3% quality 4 (97 to 99).
            int rd = UnityEngine.Random.Range(0, 100);
            item.itemLevel = rd < 60 ? 1 : rd < 85 ? 2 : rd < 97 ? 3 : 4;
        }
        int normal = 0, good = 0, red = 0;
        // Quality 1, and any value outside 2 to 4, leaves all three counts at zero, so no
        // attribute is rolled.
        switch (item.itemLevel)
        {
            case 2: normal = 1; break;
            case 3: normal = 2; good = 1; break;
            case 4: normal = 2; good = 2; red = 1; break;
        }
        // An equip level of 0 or below counts as 1, so normal rolls are never zeroed out.
        int level = item.itemEquipLevel < 1 ? 1 : item.itemEquipLevel;
        // Values add to what the item already has. The upper bound of Range is exclusive, so HP
        // rolls 5 to 10 per level: a level-3 item that rolls 7 gains 21 HP.
        foreach (int attr in Pick(4, normal))
        {
            switch (attr)
            {
                case 0: item.itemEquipHP += UnityEngine.Random.Range(5, 11) * level; break;
                case 1: item.itemEquipAk += UnityEngine.Random.Range(1, 4) * level; break;
                case 2: item.itemEquipBk += UnityEngine.Random.Range(1, 3) * level; break;
                case 3: item.itemEquipRetHp += UnityEngine.Random.Range(1, 3) * level; break;
            }
        }
        foreach (int attr in Pick(9, good))
        {
            // The value is drawn once per chosen attribute and runs from 0.01 to 0.05, shown as 1%
            // to 5%.
            float val = UnityEngine.Random.Range(1, 6) / 100f;
            switch (attr)
            {
                case 0: item.itemEquipBob += val; break;
                case 1: item.itemEquipZoz += val; break;
                case 2: item.itemEquipMiss += val; break;
                case 3: item.itemEquipAKRun += val; break;
                case 4: item.itemEquipNoBK += val; break;
                case 5: item.itemEquipRetHps += val; break;
                case 6: item.itemEquipExp += val; break;
                case 7: item.itemEquipGlodprc += val; break;
                case 8: item.itemEquipHide += val; break;
            }
        }
        foreach (int attr in Pick(4, red))
        {
            switch (attr)
            {
                // Damage reduction runs from 0.02 to 0.05 and the full-rage chance from 0.05 to
                // 0.10, both as fractions. The two rage fields get whole numbers, 5 to 10 and 10
                // to 20.
                case 0: item.itemEquipDiffKills += UnityEngine.Random.Range(2, 6) / 100f; break;
                case 1: item.itemEquipFullHPN += UnityEngine.Random.Range(5, 11) / 100f; break;
                case 2: item.itemEquipHPNAdd += UnityEngine.Random.Range(5, 11); break;
                case 3: item.itemEquipHPN += UnityEngine.Random.Range(10, 21); break;
            }
        }
        return item;
    }

    //从count种属性中随机选出n种不同的属性
    private static List<int> Pick(int count, int n)
    {
        // Draws without replacement from 0 to count-1, so no slot repeats. If n is larger than
        // count, the result holds all count slots; if n is 0 or less, it is empty.
        List<int> all = new List<int>();
        for (int i = 0; i < count; i++)
        {
            all.Add(i);
        }
        List<int> res = new List<int>();
        for (int i = 0; i < n && all.Count > 0; i++)
        {
            int index = UnityEngine.Random.Range(0, all.Count);
            res.Add(all[index]);
            all.RemoveAt(index);
        }
        return res;
    }

    /// <summary>
    /// 装备属性文本 , 每条属性一行; 道具显示描述
    /// </summary>
    public static string ShowItemAttr(Item item)
    {
        // itemType 1 marks equipment; any other type shows its plain description instead.
        if (item.itemType != 1)
        {
            return item.itemDesc;
        }
        string str = "";
        str += Line("气血", item.itemEquipHP, false);
        str += Line("攻击", item.itemEquipAk, false);
        str += Line("防御", item.itemEquipBk, false);
        // Two lines share the label 每回合回血: the flat itemEquipRetHp here and the percent
        // itemEquipRetHps further down.
        str += Line("每回合回血", item.itemEquipRetHp, false);
        str += Line("初始怒气", item.itemEquipHPN, false);
        str += Line("每回合怒气", item.itemEquipHPNAdd, false);
        str += Line("怒气恢复", item.itemEquipHPNRcp, true);
        str += Line("暴击率", item.itemEquipBob, true);
        str += Line("致命一击率", item.itemEquipZoz, true);
        str += Line("闪避率", item.itemEquipMiss, true);
        str += Line("经验加成", item.itemEquipExp, true);
        str += Line("隐藏怪物几率", item.itemEquipHide, true);
        str += Line("银币加成", item.itemEquipGlodprc, true);
        str += Line("无视防御", item.itemEquipNoBK, true);
        str += Line("攻击吸血", item.itemEquipAKRun, true);
        str += Line("每回合回血", item.itemEquipRetHps, true);
        str += Line("免伤", item.itemEquipDiffKills, true);
        str += Line("开局满怒", item.itemEquipFullHPN, true);
        return str;
    }

    private static string Line(string name, float val, bool isPerc)
    {
        // A value of zero or below gives no line, so only attributes that are set appear.
        if (val <= 0)
        {
            return "";
        }
        // Rounds to a whole number: 0.03 as a percent gives "暴击率: +3%" and 21 as a flat value
        // gives "气血: +21", each ending in CRLF.
        return name + ": +" + (isPerc ? (val * 100).ToString("F0") + "%" : val.ToString("F0")) + "\r\n";
    }
}
