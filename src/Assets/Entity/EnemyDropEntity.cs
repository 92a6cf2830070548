/// <summary>
/// 掉落实体类  Drop: 千分比几率
/// </summary>
public class EnemyDropEntity
{
    public int EnemyID { get; set; }
    public int ItemID { get; set; }
    public int Drop { get; set; }
    public int Count { get; set; }
}
