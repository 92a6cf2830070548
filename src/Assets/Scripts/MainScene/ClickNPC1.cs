/*
 * Opens the dialog panel on click only when the TaskManager singleton exists; otherwise it shows a
 * prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClickNPC1 : MonoBehaviour
{
    public GameObject dlalogPanel;
    private void OnMouseDown()
    {
        if(TaskManager.tm == null)
        {
            ItemUseManager.ium.ShowTxt("请先完成每日任务后再来!");
            return;
        }
        dlalogPanel.SetActive(true);
    }
}
