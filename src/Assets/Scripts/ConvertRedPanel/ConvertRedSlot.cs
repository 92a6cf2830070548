/*
 * Holds one item's slot widgets and, on click, passes that item to
 * ConvertRedPanel.cp.ShowShopDesc.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConvertRedSlot : MonoBehaviour
{

    public Item slotItem;
    public Image slotImage;
    public Image bgImage;
    //始终显示

    public void OnClick()
    {
        ConvertRedPanel.cp.ShowShopDesc(slotItem);
    }

}
