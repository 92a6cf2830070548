/*
 * Fills a player stats panel from the current player record and shows a sprite for each filled
 * equipment slot. The first instance stores itself in the static pps field during Awake, and any
 * later copy removes this component. Each time the panel is enabled it re-reads the player record
 * and the equipment holder, then calls Refresh. Other scripts, such as EquipPowerPanel after an
 * upgrade, call Refresh through pps to redraw the texts and equipment images.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerPanelScript : MonoBehaviour
{
    public PlayerDataEntity player;
    /// <summary>
    /// First live instance, set in Awake; EquipPowerPanel reaches the panel through this to redraw
    /// after changing stats.
    /// </summary>
    public static PlayerPanelScript pps;

    public Text nameTxt;

    public Text currExp;
    public Text level;
    public Text hp;

    public Text hpn;
    public Text bk;
    public Text reshp;
    public Text ak;
    public Text exp;
    public Text miss;
    public Text glod;
    public Text bob;
    public Text akrun;
    public Text zoz;
    public Text nobk;
    public Equiping myEquip;
    public Image armsImage;
    public Image clotImage;
    public Image handImage;
    public Image ringImage;
    public Image neckImage;
    public Image shoesImage;
    public Image field1Image;
    public Image field2Image;
    public Image field3Image;
    private void Awake()
    {
        if(PlayerPanelScript.pps != null)
        {
            // Destroy(this) removes only this component, so the GameObject and its UI stay in the
            // scene.
            GameObject.Destroy(this);
            return;
        }
        PlayerPanelScript.pps = this;
        this.myEquip = ItemManager.im.myEquip;
    }
    // Use this for initialization
    void Start ()
    {
	}

    private void OnEnable()
    {
        // Re-read on every enable so stats changed while the panel was hidden show up when it
        // opens again.
        this.player = GameData.Instance.GetPlayerData();
        this.myEquip = ItemManager.im.myEquip;
        Refresh();
    }

    public void Refresh()
    {
        nameTxt.text = player.objName;
        // Progress text with a two-decimal percentage, e.g. currexp 50 and nextExp 200 give "50 /
        // 200  25.00%"; the cast to double keeps integer division from truncating the ratio to 0.
        currExp.text = player.currexp.ToString() + " / " + player.nextExp.ToString() + "  " + ((double)player.currexp / player.nextExp * 100d).ToString("F2") + "%";
        level.text = player.level.ToString();
        hp.text = player.hp.ToString();
        hpn.text = player.initHPN.ToString();
        bk.text = player.bk.ToString();
        // Per-turn regeneration is a flat part plus a share of hp; e.g. retHp 5, hp 1000 and
        // retHps 0.01 show "15" after F0 rounding.
        reshp.text = (player.retHp + player.hp * player.retHps).ToString("F0");
        ak.text = player.ak.ToString();
        // Rates are stored as fractions and shown times 100; the experience rate also adds the
        // temporary bonus held in GameData.tmpExp.
        exp.text = ((player.exp + GameData.Instance.tmpExp) *100).ToString() + "%";
        miss.text = (player.miss * 100).ToString() + "%";
        glod.text = (player.glodprc * 100).ToString() + "%";
        bob.text = (player.bob * 100).ToString() + "%";
        akrun.text = (player.akrun * 100).ToString() + "%";
        zoz.text = (player.zoz * 100).ToString() + "%";
        nobk.text = (player.nobk * 100).ToString() + "%";

        #region 装备
        // An empty slot is skipped, so its image keeps whatever sprite and colour it already had;
        // a filled slot gets its sprite loaded from Resources and an opaque white tint.
        if (myEquip.armsItem != null)
        {
            armsImage.sprite = Resources.Load<Sprite>(myEquip.armsItem.itemImagePath);
            armsImage.color = new Color(255, 255, 255, 1);
        }
        if (myEquip.clotItem != null)
        {
            clotImage.sprite = Resources.Load<Sprite>(myEquip.clotItem.itemImagePath);
            clotImage.color = new Color(255, 255, 255, 1);
        }
        if (myEquip.filed1Item != null)
        {
            field1Image.sprite = Resources.Load<Sprite>(myEquip.filed1Item.itemImagePath);
            field1Image.color = new Color(255, 255, 255, 1);
        }
        if (myEquip.filed2Item != null)
        {
            field2Image.sprite = Resources.Load<Sprite>(myEquip.filed2Item.itemImagePath);
            field2Image.color = new Color(255, 255, 255, 1);
        }
        if (myEquip.filed3Item != null)
        {
            field3Image.sprite = Resources.Load<Sprite>(myEquip.filed3Item.itemImagePath);
            field3Image.color = new Color(255, 255, 255, 1);
        }
        if (myEquip.headItem != null)
        {
            // The head item is drawn into the field named handImage.
            handImage.sprite = Resources.Load<Sprite>(myEquip.headItem.itemImagePath);
            handImage.color = new Color(255, 255, 255, 1);
        }
        if (myEquip.neckItem != null)
        {
            neckImage.sprite = Resources.Load<Sprite>(myEquip.neckItem.itemImagePath);
            neckImage.color = new Color(255, 255, 255, 1);
        }
        if (myEquip.ringItem != null)
        {
            ringImage.sprite = Resources.Load<Sprite>(myEquip.ringItem.itemImagePath);
            ringImage.color = new Color(255, 255, 255, 1);
        }
        if (myEquip.shoesItem != null)
        {
            shoesImage.sprite = Resources.Load<Sprite>(myEquip.shoesItem.itemImagePath);
            shoesImage.color = new Color(255, 255, 255, 1);
        }
        #endregion
    }
}
