/*
 * Closes the skill build panel after resetting BuildSkillScript's selected attribute to 0,
 * clearing its selected item and blanking the attribute text.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildPanelClose : MonoBehaviour
{
    public GameObject buildPanel;
    public Text attrTxt;

    public void OnCloseBtn()
    {
        BuildSkillScript.bss.SetCurrSelAttr(0);
        BuildSkillScript.bss.SetCurrSelItem(null);
        attrTxt.text = "";
        buildPanel.SetActive(false);
    }
}
