/// <summary>
/// 游戏常量
/// </summary>
public class Content
{
    //每张地图的敌人数量
    public const int MAP_ENEMY_COUNT = 10;
    //地图敌人生成区域
    public const int MAP_MAX_X = 400;
    public const int MAP_MIN_X = -400;
    public const int MAP_MAX_Y = 200;
    public const int MAP_MIN_Y = -200;
    //装备背包容量
    public const int BAG_EQUIP_COUNT = 50;
    //商店商品数量 Shop/Shop1..
    public const int SHOP_COUNT = 4;
    //积分兑换商品数量 Shop/Convert100..
    public const int CONVERT_COUNT = 3;
    //红魂兑换商品数量 Shop/ConvertRed200..
    public const int CONVERT_RED_COUNT = 3;
    //装备强化最高等级
    public const int POWER_MAX_LEVEL = 20;
    //副本敌人属性倍率 (难度同样按此倍率提升)
    public const double AD_BAS_RATIO = 1.2;
    //天梯敌人基础等级与每级属性
    public const int ADX_BAS_LEVEL = 20;
    public const int ADX_BAS_HPRATIO = 120;
    public const int ADX_BAS_AKRATIO = 12;
    public const int ADX_BAS_BKRATIO = 5;
    //存档加密密钥 (AES-256)
    public const string KEY = "Dm7gQ2vLx9Kp4Ws8Hc1Rb6Ny3Tf5Zj0A";
}
