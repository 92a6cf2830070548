/*
 * On click, passes this slot's item to MakePanelInit.mpi twice, first to ShowMakeDesc and then to
 * ShowMakeSrcs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MakeSlot : MonoBehaviour
{

    public Item slotItem;
    public Image slotImage;
    public Image bgImage;//始终显示

    public void OnClick()
    {
        MakePanelInit.mpi.ShowMakeDesc(slotItem);
        MakePanelInit.mpi.ShowMakeSrcs(slotItem);
    }
}
