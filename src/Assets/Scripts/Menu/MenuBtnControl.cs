/*
 * Wires every menu button in Start to a handler that activates its matching panel. Two of them,
 * the dungeon and ladder panels, first read the player from GameData and refuse entry below level
 * 10 or 20. Opening the dungeon, ladder, skill or world panel also clears that button's red dot
 * through RedPointSystem. None of the handlers deactivates a panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuBtnControl : MonoBehaviour
{
    public Button WorldBtn;
    public GameObject WorldPanel;
    public Button PlayerBtn;
    public GameObject PlayerPanel;
    public Button BagBtn;
    public GameObject BagPanel;
    public Button SkillBtn;
    public GameObject SkillPanel;
    public Button TaskBtn;
    public GameObject TaskPanel;
    public Button MakeBtn;
    public GameObject MakePanel;
    public Button HomeBtn;
    public GameObject HomePanel;
    public Button ShopBtn;
    public GameObject ShopPanel;
    public Button AdEnemyBtn;
    public GameObject AdEnemyPanel;
    public Button AdxEnemyBtn;
    public GameObject AdxEnemyPanel;
    public Button ConvertBtn;
    public GameObject ConvertPanel;
    public Button MoreBtn;
    public GameObject MorePanel;
    public Button TKSBtn;
    public GameObject TKSPanel;
    public Button AboutBtn;
    public GameObject AboutPanel;
    public Button BuyBtn;
    public GameObject BuyPanel;
    public Button AccBtn;
    public GameObject AccPanel;
    public Button RedBtn;
    public GameObject RedPanel;
    public Button HelpBtn;
    public GameObject HelpPanel;
    /// <summary>
    /// Refreshed from GameData on each gated open, so the level check uses current data.
    /// </summary>
    private PlayerDataEntity myPlayer;
    private void Awake()
    {

    }

    /// <summary>
    /// Starts an async unload of the named scene, then loads the target scene synchronously in
    /// single mode, which replaces the loaded scenes.
    /// </summary>
    public static void GoToScene(string local,string scene)
    {
        SceneManager.UnloadSceneAsync(local);
        SceneManager.LoadScene(scene);
    }
    /// <summary>
    /// Each listener only calls its matching Go method. The order of registration has no effect.
    /// </summary>
    void Start()
    {
        HelpBtn.onClick.AddListener(() =>
        {
            GoHelpPanel();
        });
        RedBtn.onClick.AddListener(() =>
        {
            GoRedPanel();
        });
        AccBtn.onClick.AddListener(() =>
        {
            GoAccPanel();
        });
        BuyBtn.onClick.AddListener(() =>
        {
            GoBuyPanel();
        });
        AboutBtn.onClick.AddListener(() =>
        {
            GoAboutPanel();
        });
        TKSBtn.onClick.AddListener(() =>
        {
            GoTKSPanel();
        });
        MoreBtn.onClick.AddListener(() =>
        {
            GoMorePanel();
        });
        ConvertBtn.onClick.AddListener(() =>
        {
            GoConvertPanel();
        });
        AdxEnemyBtn.onClick.AddListener(() =>
        {
            GoAdxEnemyPanel();
        });
        AdEnemyBtn.onClick.AddListener(() =>
        {
            GoAdEnemyPanel();
        });
        ShopBtn.onClick.AddListener(() =>
        {
            GoShopPanel();
        });
        HomeBtn.onClick.AddListener(() =>
        {
            GoHomePanel();
        });
        MakeBtn.onClick.AddListener(() =>
        {
            GoMakePanel();
        });
        BagBtn.onClick.AddListener(() =>
      {
          GoBag();
      });
        WorldBtn.onClick.AddListener(() =>
        {
            GoWorldPanel();
        });
        SkillBtn.onClick.AddListener(() =>
        {
            GoSkillPanel();
        });
        PlayerBtn.onClick.AddListener(() =>
        {
            GoPlayerPanel();
        });
        TaskBtn.onClick.AddListener(() =>
        {
            GoTaskPanel();
        });
    }

    private void GoHelpPanel()
    {
        HelpPanel.SetActive(true);

    }

    private void GoRedPanel()
    {
        RedPanel.SetActive(true);

    }

    private void GoAccPanel()
    {
        AccPanel.SetActive(true);

    }

    private void GoBuyPanel()
    {
        BuyPanel.SetActive(true);

    }

    private void GoTKSPanel()
    {
        TKSPanel.SetActive(true);

    }

    private void GoAboutPanel()
    {
        AboutPanel.SetActive(true);

    }

    private void GoMorePanel()
    {
        MorePanel.SetActive(true);

    }

    private void GoConvertPanel()
    {
        ConvertPanel.SetActive(true);

    }

    /// <summary>
    /// Ladder entry needs level 20. The red dot is cleared only after entry is allowed, so a
    /// refused click leaves it showing.
    /// </summary>
    private void GoAdxEnemyPanel()
    {
        myPlayer = GameData.Instance.GetPlayerData();
        if (myPlayer.level < 20)
        {
            ItemUseManager.ium.ShowTxt("20级后才能进入天梯挑战!");
            return;
        }
        AdxEnemyPanel.SetActive(true);
        RedPointSystem.rps.ClearBtnRed(AdxEnemyBtn);
    }

    /// <summary>
    /// Dungeon entry needs level 10. As with the ladder, the red dot clears only on a successful
    /// open.
    /// </summary>
    private void GoAdEnemyPanel()
    {
        myPlayer = GameData.Instance.GetPlayerData();
        if (myPlayer.level < 10)
        {
            ItemUseManager.ium.ShowTxt("10级后才能进入副本挑战!");
            return;
        }
        AdEnemyPanel.SetActive(true);
        RedPointSystem.rps.ClearBtnRed(AdEnemyBtn);
    }

    private void GoShopPanel()
    {
        ShopPanel.SetActive(true);

    }

    private void GoHomePanel()
    {
        HomePanel.SetActive(true);

    }

    private void GoMakePanel()
    {
        MakePanel.SetActive(true);

    }

    private void GoTaskPanel()
    {
        TaskPanel.SetActive(true);

    }

    /// <summary>
    /// The skill panel and world panel have no level gate, and both clear their button's red dot
    /// every time they open.
    /// </summary>
    private void GoSkillPanel()
    {
        SkillPanel.SetActive(true);
        RedPointSystem.rps.ClearBtnRed(SkillBtn);
    }

    private void GoWorldPanel()
    {
        WorldPanel.SetActive(true);
        RedPointSystem.rps.ClearBtnRed(WorldBtn);
    }

    private void GoBag()
    {
        BagPanel.SetActive(true);
    }

    private void GoPlayerPanel()
    {
        PlayerPanel.SetActive(true);
    }

    /// <summary>
    /// Deactivates the GameObject that directly contains the given button.
    /// </summary>
    private void GoBack(Button btn)
    {
        btn.transform.parent.gameObject.SetActive(false);
    }

    void Update()
    {

    }
}
