/*
 * Posts forms to game server actions and hands the answers on to GameData. The Instance property
 * creates one persistent object on first use. Each public method starts a Post coroutine named
 * after its action, and Post calls the given callback with the response text only when the request
 * succeeds. The callbacks parse JSON, update the static notice and rank strings, and then refresh
 * the panels that show them.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// 游戏服务器客户端: 提交玩家表单 , 把服务器的回答交给GameData
/// 服务器地址: GAME_SERVER_URL
/// </summary>
public class NewWork : MonoBehaviour
{
    public static string notice = "正在获取最新通知...";
    public static string rank = "";
    public static string rankList = "";

    private static NewWork instance;
    /// <summary>
    /// Read once when the class initializes; if the variable is unset, a local default is used.
    /// </summary>
    private static readonly string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:5080";

    public static NewWork Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("NewWork");
                // Keeping the object across scene loads lets the cached instance and the
                // coroutines it runs survive a scene change.
                DontDestroyOnLoad(go);
                instance = go.AddComponent<NewWork>();
            }
            return instance;
        }
    }

    //注册
    public void Register(Dictionary<string, string> form)
    {
        StartCoroutine(Post("Register", form, null));
    }

    //更新玩家信息
    public void CheckUser(Dictionary<string, string> form)
    {
        StartCoroutine(Post("CheckUser", form, null));
    }

    //最新公告 , 天梯排名奖励
    public void NewNotice(Dictionary<string, string> form)
    {
        StartCoroutine(Post("NewNotice", form, text =>
        {
            JObject jo = JObject.Parse(text);
            notice = jo["notice"].ToString();
            GameData.Instance.noticePanel.GetComponent<Text>().text = notice;
            GameData.Instance.ShowNotice();
            // A rank of zero or less means there is no ladder reward. SkyGlodByDay is called only
            // for a positive rank, with the count from the same answer.
            int skyRank = (int)jo["rank"];
            if (skyRank > 0)
            {
                GameData.Instance.SkyGlodByDay(skyRank, (int)jo["count"]);
            }
        }));
    }

    //上传天梯最高关 , 获取排名
    public void UploadMaxLevel(Dictionary<string, string> form)
    {
        StartCoroutine(Post("UploadMaxLevel", form, text =>
        {
            JObject jo = JObject.Parse(text);
            rank = jo["rank"].ToString();
            rankList = jo["rankList"].ToString();
            GameData.Instance.UpdateSkyRank();
        }));
    }

    //推荐人奖励
    public void GetReferee(Dictionary<string, string> form)
    {
        StartCoroutine(Post("GetReferee", form, text => GameData.Instance.GetPostItemList(text)));
    }

    //充值物品
    public void GetBuyItems(Dictionary<string, string> form)
    {
        StartCoroutine(Post("GetBuyItems", form, text => GameData.Instance.GetPostItemList(text)));
    }

    private IEnumerator Post(string action, Dictionary<string, string> form, Action<string> answer)
    {
        using (UnityWebRequest request = UnityWebRequest.Post(url + "/" + action, form))
        {
            yield return request.SendWebRequest();
            // On failure the callback never runs, so notice and rank keep their previous values.
            if (request.result != UnityWebRequest.Result.Success)
            {
                Debug.Log(action + ": " + request.error);
                yield break;
            }
            if (answer != null)
            {
                answer(request.downloadHandler.text);
            }
        }
    }
}
