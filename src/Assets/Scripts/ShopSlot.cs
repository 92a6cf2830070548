/*
 * Holds one item's slot widgets and, on click, passes that item to ShopPanel.sp.ShowShopDesc.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopSlot : MonoBehaviour
{
    
    public Item slotItem;
    public Image slotImage;
    public Image bgImage;//始终显示
    public Text numberTxt;

    public void OnClick()
    {
        ShopPanel.sp.ShowShopDesc(slotItem);
    }
}
