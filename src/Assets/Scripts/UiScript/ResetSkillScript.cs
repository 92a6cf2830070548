/*
 * Resets the skill chosen in SkillPanelData for a fee of 100 gold. Every attribute up to the last
 * active one is cleared and saved. The items recorded as spent on those attributes are totalled
 * per id, their counters are zeroed, and the items are added back to the bag. The skill is then
 * removed from the player's own skill list, and its button gets the disabled sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResetSkillScript : MonoBehaviour {

    private SkillEntity currSelSkill;
    public GameObject resPanel;
    public Image diy1Img;
    public Image diy2Img;
    public Image diy3Img;
    public Sprite disSprite;
    private void OnEnable()
    {
        // The skill is taken once on enable, so a selection changed while this panel is open is
        // not seen.
        currSelSkill = SkillPanelData.spd.GetCurrSelSkill();
    }
    public void OnClickResetSkill()
    {
        PlayerDataEntity pd = GameData.Instance.GetPlayerData();
        if (pd.glod < 100)
        {
            ItemUseManager.ium.ShowTxt("金币不足!");
            return;
        }
        // Gold is taken before the reset work; it reaches storage only through the SavePlayerData
        // calls further down.
        pd.glod -= 100;

        List<SkillDescriptionEntity> actshow =  currSelSkill.skillactions;
       
        int count = 0;
        //技能特效是否激活 (到最后一颗激活的属性星为止)
        foreach(SkillDescriptionEntity tm in actshow)
        {
            // count becomes the last active position plus one, e.g. [active, inactive, active]
            // gives 3, so an inactive attribute before the last active one is cleared too.
            if (tm.isAct)
            {
                count = actshow.IndexOf(tm) + 1;
            }
        }
        for (var t = 0; t< count; t ++)
        {
            var tmDescrip = actshow[t];
            BuildSkillScript.bss.ClearSkillDescription(tmDescrip);
            GameData.Instance.SaveSkillDiyDescript(tmDescrip);
        }
        //返还所有属性
        Dictionary<int, int> returnItem = new Dictionary<int, int>();
        for (int g = 0; g < count; g++)
        {
            // skillUseCount is indexed by the same positions as skillactions and must hold at
            // least count entries.
            currSelSkill.skillUseCount[g].skillAttrType = 0;
            currSelSkill.skillUseCount[g].skillCount = 0;
            foreach (int key in currSelSkill.skillUseCount[g].useMgr.Keys)
            {
                // Totals are merged across attributes by item id, e.g. {5:3} on the first and
                // {5:2} on the second return 5 of item 5.
                if (returnItem.ContainsKey(key))
                {
                    returnItem[key] += currSelSkill.skillUseCount[g].useMgr[key];
                }
                else
                {
                    returnItem.Add(key, currSelSkill.skillUseCount[g].useMgr[key]);
                }
            }
            // A new dictionary is assigned after the loop over the old one finishes, so the
            // enumeration is not disturbed.
            currSelSkill.skillUseCount[g].useMgr = new Dictionary<int, int>();
            GameData.Instance.SaveSkillUseCount(currSelSkill.skillUseCount[g]);
        }
        this.resPanel.SetActive(false);
        GameData.Instance.SaveSkill(currSelSkill);
        //开始返还属性
        foreach (int key in returnItem.Keys)
        {
            // Each refunded item is fetched by id and given the summed count before it is added;
            // it is saved only when AddItemToBag reports success.
            Item vItem = ItemManager.im.GetItemByID(key);
            vItem.itemCount = returnItem[key];
            if(ItemManager.im.AddItemToBag(vItem))
            {
                GameData.Instance.SaveItem(vItem);
            }
        }

        ItemUseManager.ium.ShowTxt("自创技能" + currSelSkill.skillName + "已重置 , 并返还所有碎片!"); 
        GameData.Instance.SavePlayerData();
        ItemUseManager.ium.UpdateTopData();
    
        //查找自建列表有么有当前技能
        SkillEntity targetSkill =  pd.skills.Find(tm => tm.skillID == currSelSkill.skillID);
        if (targetSkill != null)
        {
            pd.skills.Remove(targetSkill);
            GameData.Instance.SavePlayerData();
            //按钮表示
            switch (currSelSkill.skillID)
            {
                case 6: diy1Img.sprite = this.disSprite; break;
                case 7: diy2Img.sprite = this.disSprite; break;
                case 8: diy3Img.sprite = this.disSprite; break;
            }
        }
    }
}
