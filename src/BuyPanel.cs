/*
 * Fills two labels from GameData.Instance.player each time the panel is enabled, and hands the
 * player dictionary to NewWork.Instance.GetBuyItems on request.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class BuyPanel : MonoBehaviour
{
    public Text buyCountTxt;
    public Text vipLevelTxt;

    private void OnEnable() {
        buyCountTxt.text = "已累计充值:" + GameData.Instance.player.buyCount;
        vipLevelTxt.text = "VIP" + GameData.Instance.player.vipLevel;
    }

    public void GetBuyItems() {
        PostBuyItems();
    }

    public void PostBuyItems() {
        // Any exception from building or sending the data is only logged.
        try {
            var vals = GameData.Instance.GetPlayerEntity2Dic();
            NewWork.Instance.GetBuyItems(vals);
        }
        catch (Exception ex) {
            Debug.Log(ex.Message);
        }
    }
}
