/*
 * Opens the luck panel when this object is clicked.
 */
using UnityEngine;

public class ClickNPC2 : MonoBehaviour
{
    public GameObject luckPanel;
    private void OnMouseDown()
    {
        luckPanel.SetActive(true);
    }
}
