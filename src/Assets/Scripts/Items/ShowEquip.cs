/*
 * On click, stores this item's ID in GameData.buyShowItem and then opens the preview panel that
 * reads it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowEquip : MonoBehaviour
{
    public GameObject showPanel;
    public int itemID;
    public void OnClick()
    {
        GameData.Instance.buyShowItem = itemID;
        showPanel.SetActive(true);
    }
}
