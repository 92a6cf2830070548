/*
 * A named inventory asset whose Items are kept in a dictionary keyed by a long.
 */
using System.Collections.Generic;
using UnityEngine;

[SerializeField]
[CreateAssetMenu(fileName = "New Bag", menuName = "Inventory/New Bag")]
public class Bag : ScriptableObject
{
    public string bagName;//背包名称
    public Dictionary<long, Item> bagDic = new Dictionary<long, Item>();
}
