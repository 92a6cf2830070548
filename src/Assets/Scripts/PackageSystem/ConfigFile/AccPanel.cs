/*
 * Shows the player's account id and device serial when the panel loads. GetReferee passes the
 * player record to NewWork and logs any exception instead of throwing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AccPanel : MonoBehaviour {

    public Text accTxt;
    public Text deviceTxt;
    void Awake() {
        //退款问题
        PlayerDataEntity tmpPlayer = GameData.Instance.GetPlayerData();
        accTxt.text = ""+tmpPlayer.id;
        deviceTxt.text = tmpPlayer.cpuSerial;
    }

    public void GetReferee() {
        try {
            Dictionary<string, string> demoDic = GameData.Instance.GetPlayerEntity2Dic();
            NewWork.Instance.GetReferee(demoDic);
        } catch (Exception e) {
            Debug.Log(e.Message);
        }
    }
}
