/*
 * Shows the details of one equipped item when its slot is clicked. Awake reads the shared
 * equipment record and this GameObject's tag. ShowEquipDesc maps the tag to a slot, and if that
 * slot holds an item it fills the detail texts and opens the showEquip panel. It also passes the
 * item and this slot's image to EquipListManager, where EquipPowerPanel later reads the item as
 * currShowItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowEquipPanel : MonoBehaviour
{

    private Item item;
    private Equiping myEquip;
    public GameObject showEquip;
    public Text showAttrTxt;
    public Text nameTxt;
    public Text levelTxt;
    public Image image;
    public Text dtPrefab;
    private string itemTag;
    public Image thisImage;
    private void Awake()
    {
        this.myEquip = GameData.Instance.equipEntity;
        // The tag chooses which equipment slot this button reads, so it must match one of the
        // cases in GetItemByTag.
        this.itemTag = this.gameObject.tag;
    }
    /// <summary>
    /// 展示装备详情
    /// </summary>
    public void ShowEquipDesc()
    {
        // An empty slot leaves item null and nothing opens.
        GetItemByTag(itemTag);
        if (this.item != null)
        {
            FullShowPanel();
            showEquip.SetActive(true);
        }
    }

    private void FullShowPanel()
    {
        showAttrTxt.text = EquipUtils.ShowItemAttr(item);
        //加强后
        nameTxt.text = item.itemName + "+" + item.itemPowerLevel;
        levelTxt.text = item.itemEquipLevel.ToString();
        image.sprite = Resources.Load<Sprite>(item.itemImagePath);
        // Recording the image and item here is what lets the upgrade panel know which equipped
        // item to work on.
        EquipListManager.elm.currShowImage = thisImage;
        EquipListManager.elm.SetCurrShowItem(item);
    }

    /// <summary>
    /// A tag that matches no case leaves this.item holding its previous value.
    /// </summary>
    private void GetItemByTag(string tag)
    {
        switch(tag)
        {
            case "head": this.item = this.myEquip.headItem; break;
            case "arms": this.item = this.myEquip.armsItem; break;
            case "clot": this.item = this.myEquip.clotItem; break;
            case "neck": this.item = this.myEquip.neckItem; break;
            case "ring": this.item = this.myEquip.ringItem; break;
            case "shoes": this.item = this.myEquip.shoesItem; break;
            case "field1": this.item = this.myEquip.filed1Item; break;
            case "field2": this.item = this.myEquip.filed2Item; break;
            case "field3": this.item = this.myEquip.filed3Item; break;
        }
    }
}
