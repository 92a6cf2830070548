/*
 * A shop entry asset that links a shop ID to an item ID, with a description, gold price, quantity,
 * points and red-soul exchange costs, a sprite and the VIP level needed to buy.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "Shop", menuName = "Shop/New Shop")]
public class Shop : ScriptableObject
{
    [Tooltip("商品编号")]
    public int shopId;//商品编号
    [Tooltip("ITEM编号")]
    public int itemID;//ITEM编号
    [Tooltip("商品说明")]
    [TextArea]
    public string itemDesc;//描述
    [Tooltip("商品售价")]
    public int glod;//商品售价
    [Tooltip("商品数量")]
    public int count;//商品数量
    [Tooltip("商品积分兑换")]
    public int mark;//积分兑换
    [Tooltip("红魂兑换")]
    public int red;//红魂兑换
    [Tooltip("商品图片")]
    public Sprite itemImage;//商品图片
    [Tooltip("VIP购买等级")]
    public int buyLevel;//VIP购买等级
    
}
