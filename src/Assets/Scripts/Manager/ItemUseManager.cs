/*
 * A singleton that owns the top status bar and the floating message line. On startup it passes the
 * player record to NewWork twice, to update the user and for the daily login notice, and it shows
 * the start panel to first-time players. Afterwards any script can call ShowTxt to flash a
 * message. UpdateTopData redraws gold, silver, level and experience from the shared player data;
 * callers invoke it after changing those values.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using DG.Tweening;

public class ItemUseManager : MonoBehaviour {
    public static ItemUseManager ium;

    public Text glod, silver;
    public Text level, exp;
    public PlayerDataEntity player;
    public GameObject startPanel,dialogPanel1;
    //游戏消息
    public Text showTxt;

    public bool isCloseBP;

    public GameObject helpPanel;

    // Use this for initialization
    void Awake()
    {
        // Each network call catches and logs its own exception, so a failure there does not stop
        // the panel setup that follows.
        if (ium != null) {
            Destroy(this);
            return;
        }

        //把角色信息更新到数据库
        UpUserEntity();
        //每天首次登陆的奖励
        GetEveryDayReward();

        player = GameData.Instance.GetPlayerData();
        ium = this;
        if (GameData.Instance.isFirst) {
            startPanel.SetActive(true);
        }
    }

    //每天首次登陆的奖励
    private void GetEveryDayReward() {
        try {
            Dictionary<string, string> demoDic = GameData.Instance.GetPlayerEntity2Dic();
            NewWork.Instance.NewNotice(demoDic);
        } catch (Exception e) {
            Debug.Log(e.Message);
        }
    }

    //把角色信息更新到数据库
    private void UpUserEntity() {
        try {
            Dictionary<string, string> demoDic = GameData.Instance.GetPlayerEntity2Dic();
            NewWork.Instance.CheckUser(demoDic);
        } catch (Exception e) {
            Debug.Log(e.Message);
        }
    }

    void OnEnable()
    {
        UpdateTopData();
    }

    public void UpdateTopData()
    {
        glod.text = "" + player.glod;
        silver.text = "" + player.silver;

        level.text = "等级:" + player.level;
        // Casting to double keeps the division fractional: 30 of 120 gives 0.25, times 100, shown
        // as 25.00%.
        exp.text = "经验:" + ((double)player.currexp / player.nextExp * 100f).ToString("F2") + "%";
    }

    public void ShowTxt(string txt) {
        showTxt.text = txt;
        // Moving the text to the last sibling draws it above the others. StopAllCoroutines then
        // cancels any pending hide, so each new message stays visible for a full second.
        int index = showTxt.transform.parent.childCount-1;
        showTxt.transform.SetSiblingIndex(index);
        Debug.Log(txt);
        showTxt.gameObject.SetActive(true);
        FlyTo(showTxt);
        StopAllCoroutines();
        StartCoroutine("SetTxtActive");
    }

    IEnumerator SetTxtActive() {
        yield return new WaitForSeconds(1.0f);
        showTxt.gameObject.SetActive(false);
    }

    /// <summary>
    /// The text starts transparent, rises 50 units while fading in over 0.5 s, holds 1 s, then
    /// rises to 100 above the start while fading out. Both targets are fixed from the position at
    /// call time.
    /// </summary>
    public static void FlyTo(Graphic graphic) {
        RectTransform transform = graphic.rectTransform;

        Color c = graphic.color;
        c.a = 0f;
        graphic.color = c;
        var sq = DOTween.Sequence();
        var move1 = transform.DOLocalMoveY(transform.localPosition.y + 50, 0.5f);
        var move2 = transform.DOLocalMoveY(transform.localPosition.y + 100, 0.5f);
        var colorUp = graphic.DOColor(new Color(c.r, c.g, c.b, 1f), 0.5f);
        var colorDown = graphic.DOColor(new Color(c.r, c.g, c.b, 0f), 0.5f);
        sq.Append(move1);
        sq.Join(colorUp);
        sq.AppendInterval(1f);
        sq.Append(move2);
        sq.Join(colorDown);
    }
    #region 角色介绍面板
    public void OnCloseBagPanel() {
        // Shows the first dialog only the first time a new player closes the bag; isCloseBP blocks
        // repeats.
        if (GameData.Instance.isFirst && !isCloseBP) {
            dialogPanel1.SetActive(true);
            isCloseBP = true;
        }
        
    }

    public void OnCloseHelpPanel() {
        helpPanel.SetActive(false);
        dialogPanel1.SetActive(true);
    }
    #endregion

}
