/*
 * A singleton holder plus a static helper that expands an inclusive range of item IDs into drop
 * entries that all share one drop value and count.
 */
using System.Collections.Generic;

/// <summary>
/// 物品工具类
/// </summary>
public class ItemUtils
{
    private static ItemUtils instance;
    private ItemUtils() { }
    public static ItemUtils GetInstance()
    {
        if (instance == null)
        {
            instance = new ItemUtils();
        }
        return instance;
    }

    /// <summary>
    /// 创建掉落列表: 物品ID从fromId到toId, 每个物品同样的几率和数量
    /// </summary>
    public static List<EnemyDropEntity> CreateEDEntity(int fromId, int toId, int drop, int count)
    {
        List<EnemyDropEntity> list = new List<EnemyDropEntity>();
        // Both ends are included: fromId 5 and toId 7 give three entries, and a toId below fromId
        // gives an empty list.
        for (int id = fromId; id <= toId; id++)
        {
            list.Add(new EnemyDropEntity() { ItemID = id, Drop = drop, Count = count });
        }
        return list;
    }
}
