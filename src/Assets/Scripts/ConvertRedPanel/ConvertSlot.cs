/*
 * Holds one item's slot widgets and, on click, passes that item to ConvertPanel.cp.ShowShopDesc.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConvertSlot : MonoBehaviour
{

    public Item slotItem;
    public Image slotImage;
    public Image bgImage;//始终显示

    public void OnClick()
    {
        ConvertPanel.cp.ShowShopDesc(slotItem);
    }
}
