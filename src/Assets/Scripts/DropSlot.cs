/*
 * On click, opens the equipment description panel through GameData, then hands this slot's item to
 * ShowEquipDesc.sed.ShowEquipInfo to fill it.
 */
using UnityEngine;
using UnityEngine.UI;

public class DropSlot : MonoBehaviour
{

    public Item slotItem;
    public Image slotImage;
    public Text slotNumber;
    public Image bgImage;//始终显示
    public Text slotName;


    public void OnClick()
    {
        //点击这个格子
        GameData.Instance.OpenEquipDescPanel();
        ShowEquipDesc.sed.ShowEquipInfo(slotItem);
    }

}
