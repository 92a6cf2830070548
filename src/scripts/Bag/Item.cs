using UnityEngine;

[SerializeField]
[CreateAssetMenu(fileName = "New Item", menuName = "Inventory/New Item")]
public class Item : ScriptableObject
{

    [Tooltip("物品唯一编号")]
    public int itemID;                      //物品唯一编号
    [Tooltip("物品名称")]
    public string itemName;                 //物品名字
    [Tooltip("物品类型:0=道具;1=装备;2=技能碎片;")]
    public int itemType;                    //物品类型 0:道具 1:装备
    [Tooltip("物品编码,系统自动生成 ,只有装备才有,标识唯一装备")]
    public long itemCode;                         //物品编码 装备的唯一标识
    [Tooltip("物品图片路径")]
    public string itemImagePath;            //图片路径
    [Tooltip("物品数量")]
    public long itemCount;                        //物品数量
    [Tooltip("物品等级: : 1=白色;2=绿色;3=黄色;4=红色")]
    public int itemLevel;                   //物品等级 1:白色 2绿色 3:黄色 4:红色
    [Tooltip("是否神锻: 0=未神锻; 1=已神锻;")]
    public int itemRedPower;                //是否神锻 0:未神锻 1:已神锻
    [TextArea]
    public string itemDesc;                 //物品描述
    [Tooltip("物品售价")]
    public long itemSale;                         //物品售价

    /// <summary>
    /// Meaningful only when itemType is 2 (skill fragment).
    /// </summary>
    [Tooltip("技能碎片类型 1=伤害;2=吸血;3=无视;4=晕眩;5=加怒;6=减怒")]
    public int itemSkillType;               //技能碎片类型( 1=伤害, 2=吸血, 3=无视, 4=晕眩, 5=加怒, 6=减怒 )

    [Tooltip("物品是否可以被使用: 0=不可使用;1=可以使用;")]
    public bool itemIsUse;                  //是否可以使用
    [Tooltip("物品影响的属性:ak,bk,hp,exp等")]
    public string itemUseAttr;              //物品影响的属性 ak  bk hp  exp 等等
    [Tooltip("物品影响属性的具体值")]
    public float itemUseAttrVal;            //物品影响属性的具体值
    [Tooltip("物品生效时间(秒),0=按时间管控")]
    public int itemUseTime;                 //物品生效时间 0=无效的时间 1=、、、秒
    [Tooltip("物品影响属性的百分比值")]
    public float itemUseAttrPer;             //物品影响属性的百分比值



    [Tooltip("物品是否可以装备: 0=不可以装备;1=可以装备;")]
    public bool itemIsEquip;                 //是否可以装备物品
    [Tooltip("物品装备等级")]
    public int itemEquipLevel;              //物品装备等级
    [Tooltip("装备强化等级")]
    public int itemPowerLevel;              //装备强化等级
    /// <summary>
    /// Values 0 to 8 correspond to the nine slots in Equiping.
    /// </summary>
    [Tooltip("装备物品的类型:0=头盔;1=衣服;2=武器;3=项链;4=戒指;5=鞋子;6=特殊1;7=特殊2;8=特殊3;")]
    public int itemEquipType;               //装备物品的类型 0:头盔 1:衣服 2:武器 3:项链 4:戒指 5:鞋子 6: 特殊1 7:特殊2 8:特殊3
    [Tooltip("装备物品影响的气血")]
    public float itemEquipHP;               //装备物品影响的气血
    [Tooltip("装备物品影响的攻击")]
    public float itemEquipAk;               //装备物品影响的攻击
    [Tooltip("装备物品影响的防御")]
    public float itemEquipBk;               //装备物品影响的防御
    [Tooltip("装备物品影响的初始怒气")]
    public float itemEquipHPN;              //装备物品影响的怒气
    [Tooltip("装备物品影响的每回合增加的怒气值")]
    public float itemEquipHPNAdd;         //每回合增加的怒气值
    [Tooltip("装备物品影响的怒气恢复提升百分比")]
    public float itemEquipHPNRcp;           //怒气恢复提升百分比
    [Tooltip("装备物品影响的每回合回血数量")]
    public float itemEquipRetHp;            //每回合回血数量
    [Tooltip("装备物品影响的暴击率")]
    public float itemEquipBob;              //装备物品影响的暴击率
    [Tooltip("装备物品影响的卓越一击率")]
    public float itemEquipZoz;              //装备物品影响的卓越一击率
    [Tooltip("装备物品影响的闪避率")]
    public float itemEquipMiss;             //装备物品影响的闪避率
    [Tooltip("装备物品影响的经验百分比")]
    public float itemEquipExp;              //装备物品影响的经验百分比
    [Tooltip("装备物品影响的隐藏怪物百分比")]
    public float itemEquipHide;             //装备物品影响的隐藏怪物百分比
    [Tooltip("装备物品影响的金币掉落百分比")]
    public float itemEquipGlodprc;          //装备物品影响的金币掉落百分比
    [Tooltip("装备物品影响的无视防御率")]
    public float itemEquipNoBK;             //装备物品影响的无视防御率
    [Tooltip("装备物品影响的攻击吸血率")]
    public float itemEquipAKRun;            //装备物品影响的攻击吸血率
    [Tooltip("装备物品影响的每回合回血百分比")]
    public float itemEquipRetHps;           //装备物品影响的每回合回血百分比
    [Tooltip("装备物品影响的免伤百分比")]
    public float itemEquipDiffKills;        //装备物品影响的免伤百分比
    [Tooltip("装备物品影响的初始满怒率")]
    public float itemEquipFullHPN;          //装备物品影响的初始满怒率
    [Tooltip("物品分解值")]
    public long itemResolve;                      //物品分解值
    /// <summary>
    /// Shallow copy, but every field here is a value type or string, so a copy's counts and stats
    /// can change without touching the source asset.
    /// </summary>
    public Item clone()
    {

        return (Item)this.MemberwiseClone();

    }
}
