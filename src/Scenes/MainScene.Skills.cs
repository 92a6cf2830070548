/*
 * Builds the skill panel in code. A loop makes nine skill buttons, 0 to 5 for system skills and 6
 * to 8 for DIY skills, each with a selection script. Buttons 1 to 8 also get an enable image, and
 * their texts and images are assigned by field name into SkillActInit, SkillPanelData and the
 * reset script. The build panel's three attribute stars and its fragment list are shared by three
 * scripts, so they all act on the same objects. The reset and rename panels open from buttons and
 * close with their own close buttons.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The skill panel: the system skills "0"-"5" and the DIY skills "6"-"8" (select, description, enable), the DIY part
/// (rename) and the build panel (attribute stars, skill stars, fragments, reset).
/// </summary>
internal static partial class MainScene
{
    static partial void BuildSkills()
    {
        GameObject panel = menu.SkillPanel;
        Sprite act = Ui.Sprite("UI/Act"), dis = Ui.Sprite("UI/Dis");
        SkillActInit init = panel.AddComponent<SkillActInit>();
        init.actSprite = act;
        init.disSprite = dis;
        SkillPanelData data = panel.AddComponent<SkillPanelData>();
        Text descTxt = Ui.Text("SkillDescTxt", panel.transform);
        GameObject diyPanel = Ui.Node("DiyPanel", panel.transform, false);
        // The panel's first child must carry a Button; clicking it also hides the DIY part.
        panel.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => diyPanel.SetActive(false));
        GameObject buildPanel = Ui.Node("BuildPanel", canvas, false);
        GameObject resetPanel = Ui.Node("ResetPanel", canvas, false);
        GameObject renamePanel = Ui.Node("RenamePanel", canvas, false);

        // 技能列表: 技能名按钮 (选中 , 显示描述) , 技能图 (启用 , 第一个子物体是启用序号)
        string[] names = { "回春诀", "破军斩", "破甲击", "震慑斩", "雷霆一击", "噬血斩", "", "", "" };
        Image[] diyImages = new Image[3];
        for (int i = 0; i < names.Length; i++)
        {
            Button b = Ui.Button("Skill" + i, panel.transform, names[i]);
            SkillPanelScript sps = b.gameObject.AddComponent<SkillPanelScript>();
            sps.skillNo = i.ToString();
            sps.isDIY = i >= 6;
            sps.showTxt = descTxt;
            // Ui.Button makes the label the first child, so currSelTxt is the button's own label.
            sps.currSelTxt = b.transform.GetChild(0).GetComponent<Text>();
            sps.diyPanel = diyPanel;
            b.onClick.AddListener(sps.OnClickSkill);
            // Index 6 maps to diyTxt1, 7 to diyTxt2 and 8 to diyTxt3.
            if (i >= 6) SetSkillField(data, "diyTxt" + (i - 5), sps.currSelTxt);
            // Skill 0 gets only its selection button: no enable image and no level texts.
            if (i == 0) continue;

            Image img = Ui.Node<Image>("SkillImage", b.transform);
            Ui.Text("SkillNoTxt", img.transform);
            SkillActScript sas = img.gameObject.AddComponent<SkillActScript>();
            sas.actImage = img;
            sas.actSprite = act;
            sas.disSprite = dis;
            sas.skillNo = sps.skillNo;
            sas.isDIY = sps.isDIY;
            sas.skillPanel = panel;
            img.gameObject.AddComponent<Button>().onClick.AddListener(sas.OnClickImage);
            // For i = 7 this sets skillImage7 and stores the image as diyImages[1]. Only indices 1
            // to 5 go on to the level texts.
            SetSkillField(init, "skillImage" + i, img);
            if (i >= 6) diyImages[i - 6] = img;
            if (i > 5) continue;
            SetSkillField(init, "skpLevel" + i, Ui.Text("SkpLevelTxt", b.transform));
            SetSkillField(init, "skLevel" + i, Ui.Text("SkLevelTxt", b.transform));
        }

        Button buildBtn = Ui.Button("BuildBtn", panel.transform, "编辑自创技能");
        CheckSkillSelect check = buildBtn.gameObject.AddComponent<CheckSkillSelect>();
        check.buildPanel = buildPanel;
        buildBtn.onClick.AddListener(check.OnClick);
        // The rename button lives inside the DIY part, so it can be reached only while that part
        // is shown.
        Ui.Button("RenameBtn", diyPanel.transform, "修改名称", () => renamePanel.SetActive(true));

        // 重置自创技能
        ResetSkillScript reset = resetPanel.AddComponent<ResetSkillScript>();
        reset.resPanel = resetPanel;
        reset.diy1Img = diyImages[0];
        reset.diy2Img = diyImages[1];
        reset.diy3Img = diyImages[2];
        reset.disSprite = dis;
        Ui.Text("ResetTxt", resetPanel.transform, "重置自创技能需要100金币 , 返还所有碎片");
        Ui.Button("ResetOkBtn", resetPanel.transform, "确定", reset.OnClickResetSkill);
        Ui.Close(resetPanel);

        // 修改自创技能名称
        UpdateSkillName rename = renamePanel.AddComponent<UpdateSkillName>();
        rename.updateNamePanel = renamePanel;
        rename.nameTxt = Ui.Node<InputField>("SkillNameInput", renamePanel.transform);
        Ui.Button("RenameOkBtn", renamePanel.transform, "确定", rename.OnClickUpdateName);
        Ui.Close(renamePanel);

        // 编辑自创技能: 三个属性星 , 碎片背包 , 激活属性星 , 使用碎片
        Transform build = buildPanel.transform;
        BuildSkillScript bss = buildPanel.AddComponent<BuildSkillScript>();
        ActiSkillScript acti = buildPanel.AddComponent<ActiSkillScript>();
        UseSkillItem use = buildPanel.AddComponent<UseSkillItem>();
        bss.titleTxt = Ui.Text("TitleTxt", build);
        Text attrTxt = Ui.Text("AttrTxt", build);
        Text countTxt = Ui.Text("UseCountTxt", build);
        for (int n = 1; n <= 3; n++)
        {
            Image star = Ui.Node<Image>("Star" + n, build);
            AttrBtnScript attr = star.gameObject.AddComponent<AttrBtnScript>();
            attr.attrNo = n;
            attr.showTxt = attrTxt;
            attr.useCountTxt = countTxt;
            star.gameObject.AddComponent<Button>().onClick.AddListener(attr.OnClickAttrBtn);
            // Each star is shared: the build script holds it as diyImg n and the activation script
            // as skillImage n.
            SetSkillField(bss, "diyImg" + n, star);
            SetSkillField(acti, "skillImage" + n, star);
        }
        // Only the build script receives the disabled sprite; the activation script gets just the
        // active one.
        bss.actSprite = acti.actSprite = act;
        bss.disSprite = dis;
        bss.showItemTxt = use.itemDescTxt = Ui.Text("ItemDescTxt", build);
        // The build, activation and use scripts share one fragment list node and one slot prefab.
        // The build and use scripts also share one item description text.
        bss.content = acti.content = use.content = Ui.Node("RingContent", build);
        bss.slotPrefab = acti.slotPrefab = use.slotPrefab = SlotPrefab<RingSlot>(s => s.OnClickRingItem);
        // The use script points at the same attribute and count texts as the stars.
        use.showTxt = attrTxt;
        use.showCountTxt = countTxt;
        Ui.Button("ActBtn", build, "激活属性星", acti.OnClickActiSkill);
        Ui.Button("UseItemBtn", build, "使用碎片", use.OnUseSkillItem);
        Ui.Button("ResetBtn", build, "重置技能", () => resetPanel.SetActive(true));
        BuildPanelClose close = buildPanel.AddComponent<BuildPanelClose>();
        close.buildPanel = buildPanel;
        close.attrTxt = attrTxt;
        // Closing goes through BuildPanelClose, which also holds the attribute text.
        Ui.Button("CloseBtn", build, "关闭", close.OnCloseBtn);
    }

    static void SetSkillField(object script, string field, object value)
    {
        // GetField returns null for an unknown or non-public name, so a misspelled field stops the
        // build with an exception.
        script.GetType().GetField(field).SetValue(script, value);
    }
}
