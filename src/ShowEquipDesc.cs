/*
 * Keeps the first instance that wakes in the static field sed; ShowEquipInfo activates the panel
 * and fills name, equip level and attribute text from an Item.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowEquipDesc : MonoBehaviour
{
    public static ShowEquipDesc sed;
    public Text nameTxt;
    public Text levelTxt;
    public Text descTxt;
    
    private void Awake() {
        if (sed != null) {
            // Destroy(this) removes only this component; the GameObject stays.
            Destroy(this);
            return;
        }

        sed = this;
    }

    public void ShowEquipInfo(Item item) {
        gameObject.SetActive(true);
        nameTxt.text = item.itemName;
        levelTxt.text = item.itemEquipLevel.ToString();
        descTxt.text = EquipUtils.ShowItemAttr(item);
    }
}
