/*
 * Keeps one static instance for menu code, and hides the red-dot markers on buttons.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 菜单按钮红点提示
/// </summary>
public class RedPointSystem : MonoBehaviour
{
    public static RedPointSystem rps;

    private void Awake()
    {
        // A later copy removes only its own component and leaves rps pointing at the first.
        if (rps != null)
        {
            Destroy(this);
            return;
        }
        rps = this;
    }

    //清除按钮上的红点
    public void ClearBtnRed(Button btn)
    {
        // Only direct children named RedPoint are hidden; deeper descendants are not searched.
        foreach (Transform child in btn.transform)
        {
            if ("RedPoint".Equals(child.name))
            {
                child.gameObject.SetActive(false);
            }
        }
    }
}
