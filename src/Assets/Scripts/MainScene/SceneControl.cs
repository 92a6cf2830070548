/*
 * Drives the start screen. The start button either loads the next scene at once for a returning
 * player, or shows the name entry panel when no saved player file exists. The next button checks
 * the nickname, stores the name and referrer ID, tries to register, and then starts the same async
 * scene load. That load drives the progress bar and text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;
using System;
using System.Text.RegularExpressions;

public class SceneControl : MonoBehaviour
{
    public Button startBtn;
    public Button exitBtn;
    public Button nextBtn;
    public InputField nameTxt;
    public InputField idTxt;
    public Text errorTxt;
    public GameObject uiPanel;
    public GameObject image;
    public GameObject namePanel;
    public Slider objProcessBar;
    public Text processTxt;
    // Start is called before the first frame update
    void Start()
    {
        // Caps rendering at 50 frames per second for the whole game.
        Application.targetFrameRate = 50;
        startBtn.onClick.AddListener(() =>
        {
            GoScene();
        });
        exitBtn.onClick.AddListener(() =>
        {
            QuitGame();
        });
        nextBtn.onClick.AddListener(() =>
        {
            GoNext();
        });
    }

    private void QuitGame()
    {
        Application.Quit();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void GoNext()
    {
        // Length counts UTF-16 characters, so a name of six Chinese characters is rejected.
        if(nameTxt.text.Length > 5)
        {
            errorTxt.text = "昵称长度不能超过5个字";
            return;
        }
        // These exact names are reserved and can't be taken.
        if("神秘人".Equals(nameTxt.text) || "神秘组织".Equals(nameTxt.text) || "小花".Equals(nameTxt.text))
        {
            errorTxt.text = "昵称不可用,请更换";
            return;
        }
        // IsSpecialChar returns true when a listed symbol appears, so only names free of all of
        // them pass this branch.
        if(!IsSpecialChar(nameTxt.text))
        {
            FirstGameData.SetPlayerName(nameTxt.text);
            FirstGameData.SetPlayerID(idTxt.text);
            FirstGameData.InitMyID();
            // Any registration exception is only logged. The finally block makes the scene load go
            // ahead whether or not registration succeeded.
            try
            {
                Dictionary<string, string> nwl = RegFormData();
                NewWork.Instance.Register(nwl);
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);        
            }
            finally
            {
                image.SetActive(true);
                StartCoroutine("StartLoading");
            }                       
        }else{
            errorTxt.text = "只能输入汉字,字母,数字作为昵称";
        }
    }

    /// <summary>
    /// Builds the registration fields from FirstGameData. It reads the ID and name just stored, so
    /// it has to run after SetPlayerName, SetPlayerID and InitMyID.
    /// </summary>
    private Dictionary<string, string> RegFormData()
    {
        Dictionary<string, string> formdata = new Dictionary<string, string>();
        formdata.Add("UserID", FirstGameData.GetMyID().ToString());
        formdata.Add("UserName", FirstGameData.GetPlayerName());
        formdata.Add("UserPhone", "");
        formdata.Add("UserCpuNo", FirstGameData.GetDeviceID());
        formdata.Add("Acti", "1");
        formdata.Add("ClickCount", "0");
        formdata.Add("BuyCount", "0");
        formdata.Add("VIPLevel", "0");
        formdata.Add("maxSkyLevel", "0");
        formdata.Add("Referee", FirstGameData.GetPlayerID());
        formdata.Add("CreateTime", "");
        formdata.Add("LastLoginTime", "");
        return formdata;
    }

    public bool IsSpecialChar(string str)
    {
        // The character class covers space, brackets, many ASCII and full-width punctuation marks,
        // and quotes. A single match anywhere in the string is enough.
        if (Regex.IsMatch(str, @"[ \[ \] \^ \-_*×――(^)$%~!＠@＃#$…&%￥—+=<>《》!！??？:：•`·、。，；,.;/'\""{}（）‘’“”-]"))
        {
            return true;
        }
        return false;
    }

    public void GoScene()
    {
        // The presence of Player/Player.json under persistentDataPath is what marks a returning
        // player.
        string path = Application.persistentDataPath + "/" + "Player";
        string filename = path + "/" + "Player.json";
        if (!File.Exists(filename))
        {
            uiPanel.SetActive(false);
            namePanel.SetActive(true);
            return;
        }
        image.SetActive(true);
        StartCoroutine("StartLoading");
    }
    IEnumerator StartLoading()
    {
        // Loads the scene after the current one in build order. Each frame it shows progress both
        // on the slider (0 to 1) and as a percent, so 0.5 becomes "50%".
        AsyncOperation ao = SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex + 1);
        while (!ao.isDone)
        {
            objProcessBar.value = ao.progress;
            processTxt.text = (ao.progress * 100) + "%";
            yield return null;
        }
    }
}
