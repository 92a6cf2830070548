/*
 * Shows the text and usage count for one of the current skill's three attribute slots when its
 * button is clicked. attrNo, from 1 to 3, picks the slot and is passed to BuildSkillScript as the
 * current selection before any check. An active attribute shows its description name, an inactive
 * one shows a prompt to use fragments, and a slot beyond the list shows a request to activate it
 * first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AttrBtnScript : MonoBehaviour {

    public Text showTxt;
    public int attrNo;
    private SkillEntity selSkill;
    public Text useCountTxt;

    /// <summary>
    /// 展现当前点击的属性
    /// </summary>
    public void OnClickAttrBtn()
    {
        selSkill = SkillPanelData.spd.GetCurrSelSkill();
        List<SkillUseCountEntity> useCount = selSkill.skillUseCount;
        bool attrExists = true;
        // The selection is recorded even when the slot turns out to be missing below.
        BuildSkillScript.bss.SetCurrSelAttr(attrNo);
        // An empty action list marks the attribute missing for any attrNo.
        if (selSkill.skillactions.Count > 0)
        {
            if (this.attrNo == 1)
            {
                SkillDescriptionEntity descript = selSkill.skillactions[0];
                if (descript.isAct)
                {
                    this.showTxt.text = descript.descName;
                }
                else
                {
                    this.showTxt.text = "还未使用技能碎片,请使用右侧背包中的碎片增强属性";
                }
               
                // skillUseCount is read at the same index as skillactions, so it must have at
                // least as many entries; the count is shown out of 20.
                this.useCountTxt.text = useCount[0].skillCount +" / 20";
            }
            // Slots 2 and 3 check the list length before indexing; slot 1 relies on the Count > 0
            // test above.
            if (this.attrNo == 2)
            {
                if (selSkill.skillactions.Count > 1)
                {
                    SkillDescriptionEntity descript = selSkill.skillactions[1];
                    if (descript.isAct)
                    {
                        this.showTxt.text = descript.descName;
                    }
                    else
                    {
                        this.showTxt.text = "还未使用技能碎片,请使用右侧背包中的碎片增强属性";
                    }
                    
                    this.useCountTxt.text = useCount[1].skillCount + " / 20";
                }
                else
                {
                    attrExists = false;
                }
                
            }
            if (this.attrNo == 3)
            {
                if (selSkill.skillactions.Count > 2)
                {
                    SkillDescriptionEntity descript = selSkill.skillactions[2];
                    if (descript.isAct)
                    {
                        this.showTxt.text = descript.descName;
                    }
                    else
                    {
                        this.showTxt.text = "还未使用技能碎片,请使用右侧背包中的碎片增强属性";
                    }
                    this.useCountTxt.text = useCount[2].skillCount + " / 20";
                }
                else
                {
                    attrExists = false;
                }
            }
        }
        else
        {
            attrExists = false;
        }
        // Only showTxt is replaced here, so useCountTxt keeps the value from an earlier click.
        if(!attrExists)
        {
            this.showTxt.text = "请先激活当前属性";
            return;
        }
    }
}
