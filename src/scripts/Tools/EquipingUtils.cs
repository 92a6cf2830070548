/// <summary>
/// 穿戴区工具类
/// </summary>
public class EquipingUtils
{
    private static EquipingUtils instance;
    private EquipingUtils() { }
    /// <summary>
    /// Creates the one shared instance on first call.
    /// </summary>
    public static EquipingUtils GetInstance()
    {
        if (instance == null)
        {
            instance = new EquipingUtils();
        }
        return instance;
    }

    //新角色没有穿戴装备
    public Equiping InitEquiping()
    {
        // An Equiping with its default field values stands for nothing worn.
        return new Equiping();
    }
}
