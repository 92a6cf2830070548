/*
 * A crafting recipe asset that holds its ID, the produced item's ID, a name, gold, silver and
 * resolve costs, and three ingredient slots, each an item ID, count and sprite.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Make", menuName = "Make/New Make")]
public class Make : ScriptableObject
{
    [Tooltip("配方编号(待合成物品ID)")]
    public int makeId;//配方编号(待合成物品ID)
    [Tooltip("生成物品的ID")]
    public int itemId;//生成物品的ID

    [Tooltip("配方名称")]
    public string makeName;//配方名称
    [Tooltip("配方所需金币")]
    public long glod;//配方所需金币
    [Tooltip("配方所需银币")]
    public long silver;//配方所需银币
    [Tooltip("配方所需炁魂数量")]
    public long resolve;//配方所需炁魂数量

    /// <summary>
    /// Each ingredient is three separate fields rather than a list entry, so a recipe always has
    /// exactly three slots.
    /// </summary>
    [Tooltip("配方原料1")]
    public int item1ID;//配方原料1
    [Tooltip("配方原料1数量")]
    public long item1Count;//配方原料1数量
    [Tooltip("配方原料1图片")]
    public Sprite item1Image;//配方原料1图片

    [Tooltip("配方原料2")]
    public int item2ID;//配方原料2
    [Tooltip("配方原料2数量")]
    public long item2Count;//配方原料2数量
    [Tooltip("配方原料2图片")]
    public Sprite item2Image;//配方原料2图片

    [Tooltip("配方原料3")]
    public int item3ID;//配方原料3
    [Tooltip("配方原料3数量")]
    public long item3Count;//配方原料3数量
    [Tooltip("配方原料3图片")]
    public Sprite item3Image;//配方原料3图片
}
