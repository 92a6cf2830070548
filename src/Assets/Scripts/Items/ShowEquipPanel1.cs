/*
 * Each time it is enabled, if GameData.buyShowItem holds a positive item ID, moves this panel to
 * the front and fills it with that item's name, equip level and attribute text. A fixed note on
 * the red-equipment affix counts is added after the attribute text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowEquipPanel1 : MonoBehaviour
{
    public Text equipName;
    public Text equipLevel;
    public Text equipDesc;

    private void OnEnable()
    {
        if(GameData.Instance.buyShowItem > 0)
        {
            // The last sibling draws over the others, so the panel shows on top of its siblings.
            int index = transform.parent.childCount - 1;
            transform.SetSiblingIndex(index);
            Item item = GameData.Instance.GetItemByID(GameData.Instance.buyShowItem);
            equipName.text = item.itemName;
            equipLevel.text = item.itemEquipLevel.ToString();
            equipDesc.text = EquipUtils.ShowItemAttr(item) + "\r\n红色装备:\r\n2条普通随机属性\r\n2条极品属性\r\n1条红色属性";
        }        
    }
}
