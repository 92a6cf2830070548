/*
 * Holds one item's slot widgets and, on click, passes that item to
 * BuildSkillScript.bss.ShowSkillItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class RingSlot : MonoBehaviour
{

    public Item slotItem;
    public Image slotImage;
    public Text slotNumber;
    public Image bgImage;//始终显示
  
    public void OnClickRingItem()
    {
        BuildSkillScript.bss.ShowSkillItem(slotItem);
    }
}
