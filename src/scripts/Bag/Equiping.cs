/*
 * This asset is created from the Inventory menu and holds one Item reference for each of nine
 * equipment slots: head, ring, weapon, necklace, clothes, shoes and three special slots.
 */
using UnityEngine;

[SerializeField]
[CreateAssetMenu(fileName = "New Equiping", menuName = "Inventory/New Equip")]
public class Equiping : ScriptableObject
{
    [Tooltip("已装备头盔")]
    public Item headItem;
    [Tooltip("已装备戒指")]
    public Item ringItem;
    [Tooltip("已装备武器")]
    public Item armsItem;
    [Tooltip("已装备项链")]
    public Item neckItem;
    [Tooltip("已装备衣服")]
    public Item clotItem;
    [Tooltip("已装备鞋子")]
    public Item shoesItem;
    [Tooltip("已装备特殊装备1")]
    public Item filed1Item;
    [Tooltip("已装备特殊装备2")]
    public Item filed2Item;
    [Tooltip("已装备特殊装备3")]
    public Item filed3Item;
}
