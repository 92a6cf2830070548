/*
 * A lazily created singleton builds the three empty bags of a new save, named Prop, Equip and
 * Ring, each an empty dictionary of items keyed by a long.
 */
using System.Collections.Generic;

/// <summary>
/// 背包工具类
/// </summary>
public class BagUtils
{
    private static BagUtils instance;
    private BagUtils() { }
    public static BagUtils GetInstance()
    {
        if (instance == null)
        {
            instance = new BagUtils();
        }
        return instance;
    }

    public Bag InitPropBag()
    {
        return new Bag() { bagName = "Prop", bagDic = new Dictionary<long, Item>() };
    }

    public Bag InitEquipBag()
    {
        return new Bag() { bagName = "Equip", bagDic = new Dictionary<long, Item>() };
    }

    public Bag InitRingBag()
    {
        return new Bag() { bagName = "Ring", bagDic = new Dictionary<long, Item>() };
    }
}
