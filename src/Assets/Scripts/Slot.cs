/*
 * A generic inventory slot whose click dispatches on the item's itemType: 0 goes to
 * PropPanelManager, 1 to EquipPanelManager and 2 to RingPanelManager. Each branch shows the item's
 * description through that manager's instance and stores the item in that class's static
 * currSelectItem. The first two branches then also pass the item to ItemIsUse or ItemIsEquip.
 */
using UnityEngine;
using UnityEngine.UI;

public class Slot : MonoBehaviour
{
    
    public Item slotItem;
    public Image slotImage;
    public Text slotNumber;
    public Text slotPower;
    public Image bgImage;//始终显示

    public void OnClick()
    {
#region 道具
        // Each branch tests the same field, so at most one runs, and any itemType other than 0, 1
        // or 2 makes the click do nothing.
        if (slotItem.itemType == 0)
        {
            //展示物品的详细信息
            PropPanelManager.ppm.ShowItemDesc(slotItem);
            PropPanelManager.currSelectItem = slotItem;
            //判断使用按钮
            PropPanelManager.ppm.ItemIsUse(slotItem);
        }
        #endregion 展示道具信息
        #region 装备信息
        if (slotItem.itemType == 1)
        {
            //展示装备的详细信息
            EquipPanelManager.epm.ShowItemDesc(slotItem);
            EquipPanelManager.currSelectItem = slotItem;
            //判断装备按钮
            EquipPanelManager.epm.ItemIsEquip(slotItem);
        }
        #endregion 展示装备信息
        #region 显示灵石信息
        if(slotItem.itemType == 2)
        {
            RingPanelManager.rpm.ShowItemDesc(slotItem);
            RingPanelManager.currSelectItem = slotItem;
        }
        #endregion 展示灵石信息
    }
}
