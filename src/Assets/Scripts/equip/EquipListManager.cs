/*
 * Holds the worn item currently shown for strengthening and its image; the first instance becomes
 * the static elm, and later ones destroy themselves.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 当前展示 (强化) 的已穿戴装备
/// </summary>
public class EquipListManager : MonoBehaviour
{
    public static EquipListManager elm;
    public Item currShowItem;
    public Image currShowImage;

    private void Awake()
    {
        if (elm != null)
        {
            Destroy(this);
            return;
        }
        elm = this;
    }

    public void SetCurrShowItem(Item item)
    {
        currShowItem = item;
    }
}
