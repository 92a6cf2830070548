/*
 * Holds one persistent, scene-surviving game state object: the player, bags, ladder and
 * daily-count records, skill tables, enemy lists and drop table, plus helpers that change and save
 * them. Awake loads everything through FileUtils and Resources, keeps the first instance as the
 * static Instance and destroys any later copy. Other code reads and edits the shared fields, then
 * calls the matching Save method, which hands the object back to FileUtils. Battle setup picks and
 * scales EnemyData through the Edit and Update methods. Rewards flow from GetPostItemList,
 * GetItemsByEID or GetItem2Bag into ItemManager's bag and then onto disk through SaveItem.
 */
using DG.Tweening;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lives on a GameObject kept with DontDestroyOnLoad, so its fields are shared across scene loads;
/// most callers reach it through the static Instance rather than a scene reference.
/// </summary>
public class GameData : MonoBehaviour
{
    /// <summary>
    /// Difficulty step from 1 to 5. GetEnemyLevelText turns it into a label, and EditEnemyLevelData
    /// multiplies enemy stats by it.
    /// </summary>
    public int enemyLevel { get; set; } = 1;
    /// <summary>
    /// Set and read through SetDesEnemy and GetDesEnemy.
    /// </summary>
    public GameObject desEnemy;
    public int clickMapCount = 0;
    // 当前选择的敌人
    public string currEnemy { get; set; } = "enemy001";

    //当前选择的敌人数据
    public EnemyData currEnemyData { get; set; }

    // 当前敌人类型  用于创建固定敌人数据
    public int currEnemyType { get; set; }

    // 当前选择的敌人
    public List<string> currADEnemyData { get; set; }

    // AD敌人索引
    public int adEnemyIndex { get; set; }

    public Sprite SelSprite;
    public Sprite DisSprite;
    // 攻击页面
    public GameObject attackPanel;
    public GameObject currMapPanel;
    public GameObject showEquipDescPanel;
    public GameObject successPanel { get; set; }

    //AD当前敌人数据集合
    public List<EnemyData> currADEnemyDatas { get; set; }

    /// <summary>
    /// Parallel to allEnemysDes: the same index in both lists names one enemy resource and its
    /// display name. Both are rebuilt by LoadAllEnemys.
    /// </summary>
    public List<string> allEnemys;
    public List<string> allEnemysDes;
    // 玩家保留生命
    public int playerAddHPN { get; set; } = 0;

    // 敌人保留生命
    public int enemyAddHPN { get; set; } = 0;

    public GameObject helpPanel;

    //操作用道具背包
    public Bag propBag { get; set; }

    //操作用装备背包
    public Bag equipBag { get; set; }

    //操作用戒指背包
    public Bag ringBag { get; set; }
    public int buyShowItem = 0;

    public bool isAttack = false;

    // 当前关卡敌人  用于爆掉
    public GameObject currEnemyByMap;
    /// <summary>
    /// 当前天梯玩家
    /// </summary>
    public PlayerDataEntity player;
    // 天梯实体类
    public ADXEntity adxEntity;
    //次数管理实体类
    public CountManager cmEntity;
    //装备集合
    public Equiping equipEntity;
    /// <summary>
    /// Obtained in Awake and used by every Save, Read and Del wrapper further down.
    /// </summary>
    public FileUtils fu;

    // getSet
    public static GameData Instance { get; private set; }
    public float tmpExp { get; set; }

    /// <summary>
    /// Filled once in Awake from the encrypted "drop" resource and searched by enemy id in
    /// GetItemsByEID.
    /// </summary>
    public List<EnemyDropEntity> dropList;
    /// <summary>
    /// The first instance to wake sets Instance and loads all data; any later copy, such as one
    /// placed in a scene loaded again, destroys its own GameObject. The skill loaders fill their
    /// dictionaries with Add, so they must run only once per dictionary; a second run would throw
    /// on duplicate keys.
    /// </summary>
    void Awake()
    {
        // Instance is static, so this check holds across scene loads, not just within one scene.
        if (GameData.Instance == null)
        {
            GameData.Instance = this;
            currADEnemyData = new List<string>();
            currADEnemyDatas = new List<EnemyData>();
            fu = FileUtils.GetInstance();
            // fu is obtained on the line above, before the bag reads go through
            // FileUtils.Instance.
            ringBag = FileUtils.Instance.ReadBag("Ring");
            propBag = FileUtils.Instance.ReadBag("Prop");
            equipBag = FileUtils.Instance.ReadBag("Equip");
            // The ladder data is loaded before the enemy list, the player and the count manager;
            // no later loader here reads what an earlier one set.
            LoadADXData();
            LoadAllEnemys();
            LoadPlayerData();
            LoadCountManager();
            LoadEquipingData();
            LoadDropData();
            LoadDIYSkillCount();
            LoadDIYSkillDesc();
            LoadDIYSkill();
            LoadSYSSkill();
            // Reads player, so LoadPlayerData must already have run above.
            if (player.level < 80)
            {
                tmpExp = 1;
            }        
            // Keeps the object, and so every loaded collection, alive when scenes change.
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            // Removes a duplicate so only one copy of the loaded state exists.
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Copies the rank values held by NewWork into the two UI texts; rankTxt gets a fixed prefix in
    /// front of the rank.
    /// </summary>
    internal void UpdateSkyRank()
    {
        rankTxt.text = "全服排名: " + NewWork.rank;
        rankListTxt.text = NewWork.rankList;
    }
    /// <summary>
    /// Pays the ladder gold at most once per CountManager record. The getSkyGlod flag is set to 1
    /// and saved after paying, and LoadCountManager replaces the whole record when the day changes.
    /// </summary>
    public void SkyGlodByDay(int rank,int count)
    {
        // When the flag is already 1, only a message is shown and nothing is saved.
        if(cmEntity.getSkyGlod == 1)
        {
            ItemUseManager.ium.ShowTxt("今日天梯排名:第" + rank + ",已领取过奖励!");
        }else
        {
            // GetPlayerData returns the player object itself, so this edit lands on the shared
            // player and SavePlayerData writes it.
            Instance.GetPlayerData().glod += count;
            string skyMsg = "今日天梯排名:第" + rank + ",获得奖励: " + count + " 金币";
            Instance.SavePlayerData();
            ItemUseManager.ium.ShowTxt(skyMsg);
            ItemUseManager.ium.UpdateTopData();
            // The flag is set after the gold has been saved, then persisted with SaveCountManager
            // so a restart on the same day still sees it.
            cmEntity.getSkyGlod = 1;
            SaveCountManager();
        }
    }
    /// <summary>
    /// Expects a JSON array of objects with itemID and itemCount, plus itemLevel for equipment.
    /// Each entry is granted in turn and added to one combined message. For example
    /// [{"itemID":"0","itemCount":"50"}] adds 50 gold and shows one line naming gold and 50.
    /// </summary>
    public void GetPostItemList(string itemStr)
    {
        // JArray.Parse throws on text that is not a JSON array, before any reward is granted.
        JArray jItemArr = JArray.Parse(itemStr);
        string msg = "获得";
        foreach (JObject jItem in jItemArr)
        {
            string itemID = jItem["itemID"].ToString();
            int count = int.Parse(jItem["itemCount"].ToString());
            // The id "0" means gold rather than an item, so it is added to glod and the item path
            // is skipped.
            if ("0".Equals(itemID))
            {
                Instance.GetPlayerData().glod += count;
                msg += "金币 "+ count+"   ";
                Instance.SavePlayerData();
                continue;
            }
            // The id "-1" means points added to taskMark, also skipping the item path.
            if ("-1".Equals(itemID))
            {
                Instance.GetPlayerData().taskMark += count;
                msg += "积分 " + count + "   ";
                Instance.SavePlayerData();
                continue;
            }
            // int.Parse throws FormatException on an id that is not a whole number, which ends the
            // loop with the earlier rewards already saved.
            Item item = Instance.GetItemByID(int.Parse(itemID));
            item.itemCount = count;
            // Equipment (type 1) gets a fresh item from ItemManager with its own code and level,
            // and then generated attributes, so each granted piece is a separate copy.
            if (item.itemType == 1)
            {
                item = ItemManager.im.GetItemByID(int.Parse(itemID));
                item.itemCode = CreateEquipCode();
                item.itemLevel = int.Parse(jItem["itemLevel"].ToString());
                item = EquipUtils.CreateEquipAttr(item, false);
            }
            msg += "物品: "+ item.itemName+" , 数量: "+count+"   ";
            // The item file is written only when ItemManager accepts the item into the bag.
            if (ItemManager.im.AddItemToBag(item))
            {
                Instance.SaveItem(item);
            }
        }
        ItemUseManager.ium.ShowTxt(msg);
        ItemUseManager.ium.UpdateTopData();
    }

    /// <summary>
    /// The notice panel opens only once NewWork.notice no longer holds the loading text; while it
    /// still does, that text is shown as a brief message instead.
    /// </summary>
    internal void ShowNotice()
    {
        if(!"正在获取最新通知...".Equals(NewWork.notice))
        {
            noticePanel.SetActive(true);
        }else
        {
            ItemUseManager.ium.ShowTxt(NewWork.notice);
        }
    }

    /// <summary>
    /// Builds a string map of player fields. Phone, referee and the two time fields are sent empty,
    /// and the activity and count fields use fixed values. Keys are distinct, so Add never throws
    /// here.
    /// </summary>
    public Dictionary<string, string> GetPlayerEntity2Dic()
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("UserID", player.id.ToString());
        dic.Add("UserName", player.objName);
        dic.Add("UserPhone", "");
        dic.Add("UserCpuNo", player.cpuSerial);
        dic.Add("Acti", "1");
        dic.Add("ClickCount", "0");
        dic.Add("BuyCount", "0");
        dic.Add("VIPLevel", player.vipLevel + "");
        dic.Add("maxSkyLevel", adxEntity.maxLevel+"");
        dic.Add("Referee", "");
        dic.Add("CreateTime", "");
        dic.Add("LastLoginTime", "");
        return dic;
    }

    #region
    //设置敌人Y坐标偏移
    public float SetEnemyLocaY(float y, string ceno)
    {
        // Raises y by 5, 10 or 15 for the listed ids and returns any other id's y unchanged.
        // Matching is exact and case-sensitive, so "Enemy002" does not match "enemy002". Example:
        // y 100 with "enemy010" returns 110.
        switch (ceno)
        {
            case "enemy002":
            case "enemy022":
            case "enemy023":
            case "enemy024":
            case "enemy025":
            case "enemy026":
            case "enemy072":
            case "enemy073":
            case "enemy074":
            case "enemy075":
            case "enemy076":
            case "enemy052":
            case "enemy040":
            case "enemy041":
            case "enemy042":
            case "enemy090":
            case "enemy091":
            case "enemy092":
                {
                    y += 5;
                    break;
                }
            case "enemy010":
            case "enemy011":
            case "enemy012":
            case "enemy060":
            case "enemy061":
            case "enemy062":
            case "enemy043":
            case "enemy044":
            case "enemy045":
            case "enemy046":
            case "enemy047":
            case "enemy048":
            case "enemy049":
            case "enemy093":
            case "enemy094":
            case "enemy095":
            case "enemy096":
            case "enemy097":
            case "enemy098":
            case "enemy099":
                {
                    y += 10;
                    break;
                }
            case "enemy003":
            case "enemy004":
            case "enemy005":
            case "enemy006":
            case "enemy017":
            case "enemy018":
            case "enemy053":
            case "enemy054":
            case "enemy055":
            case "enemy056":
            case "enemy067":
            case "enemy068":
            case "enemy027":
            case "enemy077":
            case "enemy031":
            case "enemy032":
            case "enemy033":
            case "enemy034":
            case "enemy035":
            case "enemy036":
            case "enemy081":
            case "enemy082":
            case "enemy083":
            case "enemy084":
            case "enemy085":
            case "enemy086":
            case "enemy050":
            case "enemy100":
                {
                    y += 15;
                    break;
                }
        }
        return y;
    }

    //设置敌人Y坐标偏移
    public float SetEnemyLocaY1(float y, string ceno)
    {
        // Applies the same three id groups as SetEnemyLocaY with the opposite sign, so running
        // both on one id cancels the offset. Example: y 110 with "enemy010" returns 100.
        switch (ceno)
        {
            case "enemy002":
            case "enemy022":
            case "enemy023":
            case "enemy024":
            case "enemy025":
            case "enemy026":
            case "enemy072":
            case "enemy073":
            case "enemy074":
            case "enemy075":
            case "enemy076":
            case "enemy052":
            case "enemy040":
            case "enemy041":
            case "enemy042":
            case "enemy090":
            case "enemy091":
            case "enemy092":
                {
                    y -= 5;
                    break;
                }
            case "enemy010":
            case "enemy011":
            case "enemy012":
            case "enemy060":
            case "enemy061":
            case "enemy062":
            case "enemy043":
            case "enemy044":
            case "enemy045":
            case "enemy046":
            case "enemy047":
            case "enemy048":
            case "enemy049":
            case "enemy093":
            case "enemy094":
            case "enemy095":
            case "enemy096":
            case "enemy097":
            case "enemy098":
            case "enemy099":
                {
                    y -= 10;
                    break;
                }
            case "enemy003":
            case "enemy004":
            case "enemy005":
            case "enemy006":
            case "enemy017":
            case "enemy018":
            case "enemy027":
            case "enemy077":
            case "enemy053":
            case "enemy054":
            case "enemy055":
            case "enemy056":
            case "enemy067":
            case "enemy068":
            case "enemy031":
            case "enemy032":
            case "enemy033":
            case "enemy034":
            case "enemy035":
            case "enemy036":
            case "enemy081":
            case "enemy082":
            case "enemy083":
            case "enemy084":
            case "enemy085":
            case "enemy086":
            case "enemy050":
            case "enemy100":
                {
                    y -= 15;
                    break;
                }
        }
        return y;
    }
    #endregion

    /// <summary>
    /// Loads the Item asset at Items/Item plus the id from Resources, for example Items/Item12 for
    /// id 12; a missing asset gives null.
    /// </summary>
    public Item GetItemByID(int id)
    {
        return Resources.Load<Item>("Items/Item" + id);
    }


    public void OpenEquipDescPanel()
    {
        showEquipDescPanel.SetActive(true);
    }

    /// <summary>
    /// Builds one item of the given level; equipment also gets a new code and generated attributes.
    /// It is saved and announced only when the bag accepts it.
    /// </summary>
    public void GetItem2Bag(int id, int level)
    {
        Item item = ItemManager.im.GetItemByID(id);
        item.itemLevel = level;
        item.itemCount = 1;
        if (item.itemType == 1)
        {
            item.itemCode = CreateEquipCode();
            item = EquipUtils.CreateEquipAttr(item, false);
        }
        if (ItemManager.im.AddItemToBag(item))
        {
            SaveItem(item);
            ItemUseManager.ium.ShowTxt("获得 "+item.itemName);
        }
    }

    /// <summary>
    /// Builds the item just as GetItem2Bag does but returns it without touching the bag or any
    /// file.
    /// </summary>
    public Item GetItemByID(int id, int level)
    {
        Item item = ItemManager.im.GetItemByID(id);
        item.itemLevel = level;
        item.itemCount = 1;
        if (item.itemType == 1)
        {
            item.itemCode = CreateEquipCode();
            item = EquipUtils.CreateEquipAttr(item, false);
        }
        return item;
    }

    /// <summary>
    /// Maps enemyLevel 1 to 5 to a difficulty label; any other value returns an empty string.
    /// </summary>
    public string GetEnemyLevelText()
    {
        string currEnemyLevelText = "";
        switch (enemyLevel)
        {
            case 1:
                currEnemyLevelText = "简单";
                break;
            case 2:
                currEnemyLevelText = "普通";
                break;
            case 3:
                currEnemyLevelText = "困难";
                break;
            case 4:
                currEnemyLevelText = "地狱";
                break;
            case 5:
                currEnemyLevelText = "巅峰";
                break;
            default:
                break;
        }
        return currEnemyLevelText;
    }

    /// <summary>
    /// Marks the slot that holds item among the children of content called name. The match needs
    /// both id and code for equipment, since copies share an id, and only the id for other items.
    /// Non-matching slots get DisSprite but keep their earlier color.
    /// </summary>
    public void DisSelItem(GameObject content, Item item, string name)
    {
        // GetComponentsInChildren includes content's own transform, so the root is checked against
        // name too.
        foreach (Transform tf in content.transform.GetComponentsInChildren<Transform>())
        {
            if (name.Equals(tf.name))
            {
                Slot slot = tf.GetComponent<Slot>();
                Image itemSel = tf.GetChild(0).GetComponent<Image>();
                // Child 0 of each slot is expected to carry the Image that shows the selection.
                if (item.itemType == 1)
                {
                    if (item.itemID == slot.slotItem.itemID && item.itemCode.Equals(slot.slotItem.itemCode))
                    {
                        itemSel.sprite = GameData.Instance.SelSprite;
                        itemSel.color = GameData.Instance.GetColorByLevel(slot.slotItem.itemLevel);
                    }
                    else
                    {
                        itemSel.sprite = GameData.Instance.DisSprite;
                    }
                }
                else
                {
                    if (item.itemID == slot.slotItem.itemID)
                    {
                        itemSel.sprite = GameData.Instance.SelSprite;
                        itemSel.color = GameData.Instance.GetColorByLevel(slot.slotItem.itemLevel);
                    }
                    else
                    {
                        itemSel.sprite = GameData.Instance.DisSprite;
                    }
                }
            }
        }
    }

    #region 极限挑战  创建敌人数据
    /// <summary>
    /// Scales base stats by AD_BAS_RATIO and difficulty, then rounds down. For example, with a
    /// ratio of 1.5 and enemyLevel 2, hp 100 becomes floor(100 × 1.5 × 2) = 300.
    /// </summary>
    internal void EditEnemyLevelData(EnemyData ed)
    {
        ed.hp = (float)Math.Floor(ed.hp * Content.AD_BAS_RATIO * Instance.enemyLevel);
        ed.ak = (float)Math.Floor(ed.ak * Content.AD_BAS_RATIO * Instance.enemyLevel);
        ed.bk = (float)Math.Floor(ed.bk * Content.AD_BAS_RATIO * Instance.enemyLevel);
    }

    /// <summary>
    /// 创建极限挑战敌人数据
    /// </summary>
    internal void EditEnemyData(EnemyData ed)
    {
        // Replaces the enemy's stats with straight-line values from the ladder level (currLevel +
        // ADX_BAS_LEVEL) times each ratio, so the stats the enemy had before are ignored.
        ed.level = adxEntity.currLevel + Content.ADX_BAS_LEVEL;
        ed.hp = (adxEntity.currLevel + Content.ADX_BAS_LEVEL) * Content.ADX_BAS_HPRATIO;
        ed.ak = (adxEntity.currLevel + Content.ADX_BAS_LEVEL) * Content.ADX_BAS_AKRATIO;
        ed.bk = (adxEntity.currLevel + Content.ADX_BAS_LEVEL) * Content.ADX_BAS_BKRATIO;
    }
    #endregion
    /// <summary>
    /// The same scaling as EditEnemyLevelData but without the difficulty factor.
    /// </summary>
    internal void EditADEnemyData(EnemyData ed)
    {
        ed.hp = (float)Math.Floor((ed.hp * Content.AD_BAS_RATIO));
        ed.ak = (float)Math.Floor((ed.ak * Content.AD_BAS_RATIO));
        ed.bk = (float)Math.Floor((ed.bk * Content.AD_BAS_RATIO));
    }

    /// <summary>
    /// 装载所有敌人文件
    /// </summary>
    private void LoadAllEnemys()
    {
        // 默认敌人
        bool isOpen = true;
        // 创建敌人默认路径
        string ePath = "Enemy";
        // 默认敌人编号
        int size = 1;
        // New lists replace any earlier ones, so a second call does not add duplicate entries.
        allEnemysDes = new List<string>();
        allEnemys = new List<string>();
        // Probes Enemy001, Enemy002 and so on, and stops at the first number with no EnemyData
        // resource. A gap therefore ends the scan: with 001, 002 and 004 present, only two enemies
        // are listed.
        while (isOpen)
        {
            // 根据编号获取默认敌人路径名
            ePath = "Enemy" + size.ToString("D3");

            // 拿去敌人数据
            EnemyData ce = Resources.Load<EnemyData>("Prefabs/EnemyData/" + ePath);
            // Counted up before the null check; "D3" pads to three digits, so 7 gives 007 and 1000
            // stays 1000.
            size++;
            // The first missing asset clears the loop flag, and continue then ends the loop
            // without adding the missing entry.
            if (ce == null)
            { isOpen = false; continue; }
            // 存入敌人路径名
            allEnemys.Add(ePath);
            // 保存敌人名称
            allEnemysDes.Add("梦化" + ce.objName);
        }
    }

    /// <summary>
    /// 创建天梯数据实体类
    /// </summary>
    public void CreateADXEntity()
    {
        // entity and adxEntity are the same object when this runs on Instance, so the level read
        // below matches the entity being filled.
        ADXEntity entity = Instance.adxEntity;
        List<string> es = new List<string>();
        List<string> esDes = new List<string>();
        // Makes five independent random picks, so the same enemy can appear more than once in a
        // ladder round.
        for (int i = 0; i < 5; i++)
        {
            // The string is path_name from GetEnemyFileName; Split takes the text up to the next
            // underscore, so only the part of a name before any underscore reaches esDes.
            string[] strs = GetEnemyFileName().Split('_');
            es.Add(strs[0]);
            esDes.Add(strs[1] +" 等级 "+(Content.ADX_BAS_LEVEL + adxEntity.currLevel));
        }
        entity.enemys = es;
        entity.enemysDes = esDes;
    }

    /// <summary>
    /// The int Random.Range excludes its upper bound, so index stays within the list. An empty
    /// allEnemys gives index 0 and the lookup throws.
    /// </summary>
    public string GetEnemyFileName()
    {
        // One index is used for both lists, which keeps the path and its name paired.
        int index = UnityEngine.Random.Range(0, allEnemys.Count);
        return allEnemys[index] + "_" + allEnemysDes[index];
    }

    /// <summary>
    /// 清楚天梯敌人实体类
    /// </summary>
    public void ClearAdEnemyDatas()
    {
        // -1 marks that no ladder enemy type or index is selected.
        currEnemyType = -1;
        adEnemyIndex = -1;
        // New lists are assigned rather than cleared, so any code still holding the old lists
        // keeps their contents.
        currADEnemyData = new List<string>();
        currADEnemyDatas = new List<EnemyData>();
    }

    //操作用技能集合  键值为技能编号
    public Dictionary<int, SkillUseCountEntity> skillUseCountDic = new Dictionary<int, SkillUseCountEntity>();

    //自定义描述说明操作集合
    public Dictionary<int, SkillDescriptionEntity> skillDIYSDDic = new Dictionary<int, SkillDescriptionEntity>();

    //操作DIY技能集合
    public Dictionary<string, SkillEntity> skillDIYDic = new Dictionary<string, SkillEntity>();

    //操作系统技能集合
    public Dictionary<string, SkillEntity> skillSYSDic = new Dictionary<string, SkillEntity>();

    /// <summary>
    /// Created when the class is first used; SkillCheck calls it to build the skills a player
    /// unlocks.
    /// </summary>
    public static SkillUtils skillUtils = SkillUtils.GetInstance();


    /// <summary>
    /// Loads system skills "0" to "5" under the same keys; SkillCheck later unlocks and upgrades
    /// "1" to "5" in place.
    /// </summary>
    void LoadSYSSkill()
    {
        skillSYSDic.Add("0", FileUtils.Instance.ReadSYSSkillByNO("0"));
        skillSYSDic.Add("1", FileUtils.Instance.ReadSYSSkillByNO("1"));
        skillSYSDic.Add("2", FileUtils.Instance.ReadSYSSkillByNO("2"));
        skillSYSDic.Add("3", FileUtils.Instance.ReadSYSSkillByNO("3"));
        skillSYSDic.Add("4", FileUtils.Instance.ReadSYSSkillByNO("4"));
        skillSYSDic.Add("5", FileUtils.Instance.ReadSYSSkillByNO("5"));
    }
    /// <summary>
    /// 装载DIY技能到文件
    /// </summary>
    void LoadDIYSkill()
    {
        // The dictionary keys 6, 7 and 8 hold DIY skill files 1, 2 and 3, so a key and its file
        // number differ by five.
        skillDIYDic.Add("6", FileUtils.Instance.ReadDIYSkillByNO("1"));
        skillDIYDic.Add("7", FileUtils.Instance.ReadDIYSkillByNO("2"));
        skillDIYDic.Add("8", FileUtils.Instance.ReadDIYSkillByNO("3"));
    }

    /// <summary>
    /// 装载DIY技能到文件
    /// </summary>
    void LoadDIYSkillDesc()
    {
        // The keys take the form skill digit then action digit, 11 to 33, matching the numbers
        // passed to the file reader.
        skillDIYSDDic.Add(11, FileUtils.Instance.ReadDIYSDByNO("11"));
        skillDIYSDDic.Add(12, FileUtils.Instance.ReadDIYSDByNO("12"));
        skillDIYSDDic.Add(13, FileUtils.Instance.ReadDIYSDByNO("13"));

        skillDIYSDDic.Add(21, FileUtils.Instance.ReadDIYSDByNO("21"));
        skillDIYSDDic.Add(22, FileUtils.Instance.ReadDIYSDByNO("22"));
        skillDIYSDDic.Add(23, FileUtils.Instance.ReadDIYSDByNO("23"));

        skillDIYSDDic.Add(31, FileUtils.Instance.ReadDIYSDByNO("31"));
        skillDIYSDDic.Add(32, FileUtils.Instance.ReadDIYSDByNO("32"));
        skillDIYSDDic.Add(33, FileUtils.Instance.ReadDIYSDByNO("33"));
    }

    /// <summary>
    /// 装载DIY技能次数到文件
    /// </summary>
    void LoadDIYSkillCount()
    {
        // Use counts use the same 11 to 33 numbering as the DIY descriptions above.
        skillUseCountDic.Add(11, FileUtils.Instance.ReadSUCByNO("11"));
        skillUseCountDic.Add(12, FileUtils.Instance.ReadSUCByNO("12"));
        skillUseCountDic.Add(13, FileUtils.Instance.ReadSUCByNO("13"));

        skillUseCountDic.Add(21, FileUtils.Instance.ReadSUCByNO("21"));
        skillUseCountDic.Add(22, FileUtils.Instance.ReadSUCByNO("22"));
        skillUseCountDic.Add(23, FileUtils.Instance.ReadSUCByNO("23"));

        skillUseCountDic.Add(31, FileUtils.Instance.ReadSUCByNO("31"));
        skillUseCountDic.Add(32, FileUtils.Instance.ReadSUCByNO("32"));
        skillUseCountDic.Add(33, FileUtils.Instance.ReadSUCByNO("33"));
    }

    //加载掉落数据
    void LoadDropData()
    {
        // Resources.Load returns the TextAsset, whose ToString gives the stored text; that text is
        // encrypted and cannot be parsed until the next line decrypts it.
        string dm =Resources.Load("drop").ToString();
        // Decrypted with Content.KEY before parsing; ConvertToDropList receives plain text.
        dm = SecurityHelper.AESDecrypt(dm, Content.KEY);
        dropList =FileUtils.Instance.ConvertToDropList(dm);
    }

    /// <summary>
    /// 道具使用
    /// </summary>
    ///  <param name="dic">操作背包</param>
    /// <param name="id">道具ID</param>
    /// <param name="count">数量</param>
    public void SubItemByBag(Dictionary<long, Item> dic, int id, long count)
    {
        // Throws KeyNotFoundException when id is not in the bag; CheckItemCount is the way to test
        // first.
        Item item = dic[id];
        int result = ItemManager.im.SubItemByBag(item, count);
        // Acts on ItemManager's result code: 2 deletes the item file, 1 saves the new count, -1
        // shows a shortage message and 0 does nothing.
        switch (result)
        {
            case 0:
                break;
            case 2:
                Instance.DelItem(item);
                break;
            // 物品消耗数量，只保存
            case 1:
                Instance.SaveItem(item);
                break;
            // 物品数量不足
            case -1:
                ItemUseManager.ium.ShowTxt("物品数量不足");
                break;
        }
    }
    /// <summary>
    /// 检查物品数量 如果有数量需保存物品数量
    /// </summary>
    /// <param name="dic">操作背包</param>
    /// <param name="id">道具ID</param>
    /// <param name="count">数量</param>
    public bool CheckItemCount(Dictionary<long, Item> dic, int id, long count)
    {
        // A missing id or a null entry both count as not having enough.
        if (!dic.ContainsKey(id)) return false;
        if (dic[id] != null && dic[id].itemCount >= count)
            return true;
        return false;
    }

    /// <returns>ItemID , Count</returns>
    public Dictionary<int, int> GetItemsByBox(Dictionary<int, List<EnemyDropEntity>> dicList)
    {
        // Holds at most one entry, because the loop stops after the first matching threshold.
        Dictionary<int, int> resList = new Dictionary<int, int>();
        // Rolls once, from 0 to 999. Each key is a threshold, and the first key met in enumeration
        // order with roll ≤ key wins. With keys 100 then 500 and a roll of 300, 100 is skipped and
        // one item is picked at random from the 500 list.
        int rd = UnityEngine.Random.Range(0, 1000);
        foreach (int pm in dicList.Keys)
        {
            // When no key reaches the roll, the result stays empty.
            if (rd <= pm)
            {
                List<EnemyDropEntity> lm = dicList[pm];
                int i = UnityEngine.Random.Range(0, lm.Count);
                EnemyDropEntity ed = lm[i];
                resList.Add(ed.ItemID, ed.Count);
                break;
            }
        }
        return resList;
    }
    /// <returns>ItemID , Count</returns>
    public Dictionary<int, int> GetItemsByEID(int id, Dictionary<int, int> resList)
    {
        // Every drop row for this enemy is rolled on its own, so one kill can yield several items.
        List<EnemyDropEntity> lm = dropList.FindAll((dm) => { return dm.EnemyID == id; });
        if (lm.Count > 0)
        {
            foreach (EnemyDropEntity ed in lm)
            {
                // A fresh roll for each row: Drop is a threshold out of 1000, and Drop 250
                // succeeds on rolls 0 to 250, 251 of the 1000 values.
                int rd = UnityEngine.Random.Range(0, 1000);
                Debug.Log("击杀:" + id + " , 物品:" + ed.ItemID + "    几率:" + ed.Drop + "    摇号:" + rd);
                // Counts for the same item add up in resList, which is the caller's dictionary,
                // returned after being filled.
                if (ed.Drop >= rd)
                {
                    if (resList.ContainsKey(ed.ItemID))
                        resList[ed.ItemID] += ed.Count;
                    else
                        resList.Add(ed.ItemID, ed.Count);
                }
            }
        }
        return resList;
    }

    /// <summary>
    /// 查找背包道具
    /// </summary>
    /// <param name="i"></param>
    /// <returns></returns>
    public Item FindItemByBag(Item i)
    {
        Item item = null;
        // Equipment is keyed by its unique itemCode, props and rings by itemID; any other type
        // returns null.
        if (i.itemType == 1)
            item = equipBag.bagDic.ContainsKey(i.itemCode) ? equipBag.bagDic[i.itemCode] : null;
        else if (i.itemType == 0)
            item = propBag.bagDic.ContainsKey(i.itemID) ? propBag.bagDic[i.itemID] : null;
        else if (i.itemType == 2)
            item = ringBag.bagDic.ContainsKey(i.itemID) ? ringBag.bagDic[i.itemID] : null;
        return item;
    }
    /// <summary>
    /// Stores props and rings by id; equipment (type 1) and other types are not written to a bag
    /// here.
    /// </summary>
    public void SaveItemToBag(Item item)
    {
        switch (item.itemType)
        {
            case 0:
                propBag.bagDic[item.itemID] = item;
                break;
            case 2:
                ringBag.bagDic[item.itemID] = item;
                break;
        }
    }
    /// <summary>
    /// Picks the key the same way as the one-argument FindItemByBag, but in the given bag.
    /// </summary>
    public Item FindItemByBag(Bag b, Item i)
    {
        if (i.itemType == 1)
            return b.bagDic.ContainsKey(i.itemCode) ? b.bagDic[i.itemCode] : null;
        else
            return b.bagDic.ContainsKey(i.itemID) ? b.bagDic[i.itemID] : null;
    }
    /// <summary>
    /// Looks up by raw key with no type check, so it suits id-keyed bags.
    /// </summary>
    public Item FindItemByBag(Bag b, int id)
    {
        return b.bagDic.ContainsKey(id) ? b.bagDic[id] : null;
    }
    /// <summary>
    /// Takes the first 8 bytes of a new GUID as a long, giving each equipment copy its own bag key.
    /// </summary>
    public long CreateEquipCode()
    {
        return BitConverter.ToInt64(Guid.NewGuid().ToByteArray(), 0);
    }
    /// <summary>
    /// Wraps the whole texture in a sprite with its pivot at the center. The cast throws if the
    /// asset is not a Texture2D, and a missing asset fails on texture.width.
    /// </summary>
    public Sprite CreateSpriteByPath(string path)
    {
        Texture2D texture = (Texture2D)Resources.Load(path);
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(.5f, .5f));
    }

    /// <summary>
    /// This and the following Save and Del wrappers pass the object to FileUtils and return its
    /// success flag unchanged.
    /// </summary>
    public bool SaveSkillUseCount(SkillUseCountEntity suce)
    {
        return fu.WriteSkillUseCount(suce);
    }
    public bool SaveSkillDiyDescript(SkillDescriptionEntity sde)
    {
        return fu.WriteSkillDiyAttr(sde);
    }

    public bool SaveSkillDescript(SkillDescriptionEntity sde)
    {
        return fu.WriteSkillDescript(sde);
    }
    public bool SaveSkill(SkillEntity se)
    {
        return fu.WriteSkill(se);
    }

    public bool SaveItem(Item item)
    {
        return fu.WriteItem(item);
    }
    public bool DelItem(Item item)
    {
        return fu.DelFileByItem(item);
    }

    public bool SaveBag(string name, Bag b)
    {
        return fu.WriteBag(name, b);
    }
    /// <summary>
    /// Returns the shared player object itself, not a copy.
    /// </summary>
    public PlayerDataEntity GetPlayerData()
    {
        return player;
    }

    /// <summary>
    /// 加载玩家次数管理类文件
    /// </summary>
    public void LoadCountManager()
    {
        // The stored record is kept only if its day is today; otherwise a fresh record from
        // InitCountManager replaces it.
        cmEntity = fu.ReadCountManager();
        //新的一天: 每日次数重新开始
        if (cmEntity.day != DateTime.Today)
        {
            // Saved at once so the next load on the same day keeps the new record instead of
            // resetting again.
            cmEntity = CountManagerUtils.GetInstance().InitCountManager();
            SaveCountManager();
        }
    }

    /// <summary>
    ///  保持玩家次数管理类文件
    /// </summary>
    public bool SaveCountManager()
    {
        return fu.WriteCountManager(cmEntity);
    }

    /// <summary>
    /// 加载天梯数据文件
    /// </summary>
    private void LoadADXData()
    {
        adxEntity = fu.ReadADXEntity();
    }

    /// <summary>
    ///  保持天梯数据类文件
    /// </summary>
    public bool SaveADXEntityData()
    {
        // Writes the shared adxEntity; edits such as those from CreateADXEntity stay in memory
        // until this is called.
        return fu.WriteADXData(adxEntity);
    }

    /// <summary>
    /// 加载装备类文件
    /// </summary>
    private void LoadEquipingData()
    {
        equipEntity = fu.ReadEquiping();
    }

    /// <summary>
    ///  保持装备数据类文件
    /// </summary>
    public bool SaveEquipingData()
    {
        return fu.WriteEquipingData(equipEntity);
    }
    public bool SavePlayerData()
    {
        return fu.WritePlayerData(player);
    }

    /// <summary>
    /// 加载玩家信息文件
    /// </summary>
    private void LoadPlayerData()
    {
        player = fu.ReadPlayerData();
    }

    /// <summary>
    /// 增加玩家经验
    /// </summary>
    /// <param name="myPlayer"> 玩家 </param>
    /// <param name="cexp"> 怪物提供经验</param>
    public void AddPlayerExp(PlayerDataEntity myPlayer, long cexp)
    {
        // Raises the level at most once per call and resets currexp to 0, so any surplus is
        // dropped. With currexp 90, nextExp 100 and cexp 50, the player gains one level and ends
        // at 0, not 40.
        myPlayer.currexp += cexp;
        // 如果经验值大于或者等于后续满级经验值就直接升级
        if (myPlayer.currexp >= myPlayer.nextExp)
        {
            // 等级加一等级
            myPlayer.level += 1;
            // 增加等级生命
            myPlayer.hp += myPlayer.addLevelHP;
            // 增加等级攻击力
            myPlayer.ak += myPlayer.addLevelAK;
            // 增加等级防御力
            myPlayer.bk += myPlayer.addLevelBK;
            // The next threshold comes from the new level, so it must follow the level increment
            // above.
            myPlayer.nextExp = ExpControlScript.ecs.GetNextLevelExp(myPlayer.level);
            // 现有经验归回 0
            myPlayer.currexp = 0;
            // Levels 10, 15, 17, 20, 24 and 31 also open helpPanel, though SkillCheck has no case
            // for 15 or 20.
            ItemUseManager.ium.ShowTxt("等级提升至:" + myPlayer.level + "级!");
            // 检查是否获得新的技能
            if (myPlayer.level == 10 || myPlayer.level == 15 || myPlayer.level == 17 || myPlayer.level == 20 || myPlayer.level == 24 || myPlayer.level == 31)
            {
                helpPanel.SetActive(true);
            }
            // Runs after the level change, so SkillCheck sees the new level.
            SkillCheck(myPlayer);
        }
    }

    /// <summary>
    /// 玩家技能检查 增加技能次数或增加新技能
    /// </summary>
    /// <param name="myPlayer"></param>
    void SkillCheck(PlayerDataEntity myPlayer)
    {
        // Unlocks skills at levels 10, 17, 24 and 31 and upgrades existing system skills at other
        // fixed levels. Upgrades edit the shared skillSYSDic entries in place and write each
        // changed action and skill through FileUtils. Action files are numbered skill digit then
        // action position, so "22" is the second action of skill 2. Levels with no case change
        // nothing.
        switch (myPlayer.level)
        {
            case 10:
                {
                    // Marks the system entry active and adds a new skill object to the player's
                    // own list.
                    skillSYSDic["2"].isActi = true;
                    myPlayer.skills.Add(skillUtils.InitDoubleAttack2());
                    ItemUseManager.ium.ShowTxt("获得新的技能:" + skillSYSDic["2"].skillName);
                    break;
                }
            case 17:
                {
                    skillSYSDic["3"].isActi = true;
                    myPlayer.skills.Add(skillUtils.InitDoubleAttack3());
                    ItemUseManager.ium.ShowTxt("获得新的技能:" + skillSYSDic["3"].skillName);
                    break;
                }
            case 22:
                {
                    // Raises skill 1 to level 2 with a 1.9 damage multiplier; the dictionary entry
                    // itself changes, so later reads see the upgrade at once.
                    SkillEntity se = skillSYSDic["1"];
                    se.skillLevel = 2;
                    se.skillMinPlayerLevel = 22;
                    se.skillactions[0].descName = "190%伤害打击";
                    se.skillactions[0].damageCoe = 1.9f;
                    // The action file is written before the skill file for each upgrade.
                    FileUtils.Instance.WriteSYSSDByNO("11", se.skillactions[0]);
                    FileUtils.Instance.WriteSYSSkillByNO("1", se);
                    List<SkillEntity> skills = myPlayer.skills;
                    myPlayer.skills = skills;
                    break;
                }
            case 24:
                {
                    skillSYSDic["4"].isActi = true;
                    // Skills "4" and "5" are added only while the player has fewer than 3 skills,
                    // but they are marked active either way.
                    if (myPlayer.skills.Count < 3)
                    {
                        myPlayer.skills.Add(skillUtils.InitDoubleAttack4());
                    }
                    ItemUseManager.ium.ShowTxt("获得新的技能:" + skillSYSDic["4"].skillName);
                    break;
                }
            case 29:
                {
                    SkillEntity se = skillSYSDic["2"];
                    se.skillLevel = 2;
                    se.skillMinPlayerLevel = 29;
                    se.skillactions[0].descName = "180%伤害打击";
                    se.skillactions[0].damageCoe = 1.8f;
                    se.skillactions[1].descName = "降低敌方25%防御";
                    se.skillactions[1].finxedPerc = 0.25f;
                    se.skillactions[1].round = 3;
                    FileUtils.Instance.WriteSYSSDByNO("21", se.skillactions[0]);
                    FileUtils.Instance.WriteSYSSDByNO("22", se.skillactions[1]);
                    FileUtils.Instance.WriteSYSSkillByNO("2", se);
                    List<SkillEntity> skills = myPlayer.skills;
                    myPlayer.skills = skills;
                    break;
                }
            case 31:
                {
                    skillSYSDic["5"].isActi = true;
                    if (myPlayer.skills.Count < 3)
                    {
                        myPlayer.skills.Add(skillUtils.InitDoubleAttack5());
                    }
                    ItemUseManager.ium.ShowTxt("获得新的技能:" + skillSYSDic["5"].skillName);
                    break;
                }
            case 36:
                {
                    SkillEntity se = skillSYSDic["3"];
                    se.skillLevel = 2;
                    se.skillMinPlayerLevel = 36;
                    se.skillactions[0].descName = "150%伤害打击";
                    se.skillactions[0].damageCoe = 1.5f;
                    se.skillactions[1].descName = "降低敌方25%攻击";
                    se.skillactions[1].finxedPerc = 0.25f;
                    se.skillactions[1].round = 3;
                    FileUtils.Instance.WriteSYSSDByNO("31", se.skillactions[0]);
                    FileUtils.Instance.WriteSYSSDByNO("32", se.skillactions[1]);
                    FileUtils.Instance.WriteSYSSkillByNO("3", se);
                    List<SkillEntity> skills = myPlayer.skills;
                    myPlayer.skills = skills;
                    break;
                }
            case 41:
                {
                    SkillEntity se = skillSYSDic["1"];
                    se.skillLevel = 3;
                    se.skillMinPlayerLevel = 41;
                    se.skillactions[0].descName = "240%伤害打击";
                    se.skillactions[0].damageCoe = 2.4f;
                    FileUtils.Instance.WriteSYSSDByNO("11", se.skillactions[0]);
                    FileUtils.Instance.WriteSYSSkillByNO("1", se);
                    List<SkillEntity> skills = myPlayer.skills;
                    myPlayer.skills = skills;
                    break;
                }
            case 43:
                {
                    SkillEntity se = skillSYSDic["4"];
                    se.skillLevel = 2;
                    se.skillMinPlayerLevel = 43;
                    se.skillactions[0].descName = "150%伤害打击";
                    se.skillactions[0].damageCoe = 1.5f;
                    FileUtils.Instance.WriteSYSSDByNO("41", se.skillactions[0]);
                    FileUtils.Instance.WriteSYSSkillByNO("4", se);
                    List<SkillEntity> skills = myPlayer.skills;
                    myPlayer.skills = skills;
                    break;
                }
            case 48:
                {
                    SkillEntity se = skillSYSDic["2"];
                    se.skillLevel = 3;
                    se.skillMinPlayerLevel = 48;
                    se.skillactions[0].descName = "220%伤害打击";
                    se.skillactions[0].damageCoe = 2.2f;
                    se.skillactions[1].descName = "降低敌方30%防御";
                    se.skillactions[1].finxedPerc = 0.3f;
                    se.skillactions[1].round = 4;
                    FileUtils.Instance.WriteSYSSDByNO("21", se.skillactions[0]);
                    FileUtils.Instance.WriteSYSSDByNO("22", se.skillactions[1]);
                    FileUtils.Instance.WriteSYSSkillByNO("2", se);
                    List<SkillEntity> skills = myPlayer.skills;
                    myPlayer.skills = skills;
                    break;
                }
            case 50:
                {
                    SkillEntity se = skillSYSDic["5"];
                    se.skillLevel = 2;
                    se.skillMinPlayerLevel = 50;
                    se.skillactions[0].descName = "180%伤害打击";
                    se.skillactions[0].damageCoe = 1.8f;
                    se.skillactions[1].descName = "攻击吸血20%";
                    se.skillactions[1].addHPPerc = 0.2f;
                    FileUtils.Instance.WriteSYSSDByNO("51", se.skillactions[0]);
                    FileUtils.Instance.WriteSYSSDByNO("52", se.skillactions[1]);
                    FileUtils.Instance.WriteSYSSkillByNO("5", se);
                    List<SkillEntity> skills = myPlayer.skills;
                    myPlayer.skills = skills;
                    break;
                }
            case 55:
                {
                    SkillEntity se = skillSYSDic["3"];
                    se.skillLevel = 3;
                    se.skillMinPlayerLevel = 55;
                    se.skillactions[0].descName = "190%伤害打击";
                    se.skillactions[0].damageCoe = 1.9f;
                    se.skillactions[1].descName = "降低敌方30%攻击";
                    se.skillactions[1].finxedPerc = 0.3f;
                    se.skillactions[1].round = 4;
                    FileUtils.Instance.WriteSYSSDByNO("31", se.skillactions[0]);
                    FileUtils.Instance.WriteSYSSDByNO("32", se.skillactions[1]);
                    FileUtils.Instance.WriteSYSSkillByNO("3", se);
                    List<SkillEntity> skills = myPlayer.skills;
                    myPlayer.skills = skills;
                    break;
                }
            case 60:
                {
                    SkillEntity se = skillSYSDic["1"];
                    se.skillLevel = 4;
                    se.skillMinPlayerLevel = 60;
                    se.skillactions[0].descName = "280%伤害打击";
                    se.skillactions[0].damageCoe = 2.8f;
                    FileUtils.Instance.WriteSYSSDByNO("11", se.skillactions[0]);
                    FileUtils.Instance.WriteSYSSkillByNO("1", se);
                    List<SkillEntity> skills = myPlayer.skills;
                    myPlayer.skills = skills;
                    break;
                }
            case 62:
                {
                    SkillEntity se = skillSYSDic["4"];
                    se.skillLevel = 3;
                    se.skillMinPlayerLevel = 62;
                    se.skillactions[0].descName = "190%伤害打击";
                    se.skillactions[0].damageCoe = 1.9f;
                    FileUtils.Instance.WriteSYSSDByNO("41", se.skillactions[0]);
                    FileUtils.Instance.WriteSYSSkillByNO("4", se);
                    List<SkillEntity> skills = myPlayer.skills;
                    myPlayer.skills = skills;
                    break;
                }
            case 67:
                {
                    SkillEntity se = skillSYSDic["2"];
                    se.skillLevel = 4;
                    se.skillMinPlayerLevel = 67;
                    se.skillactions[0].descName = "260%伤害打击";
                    se.skillactions[0].damageCoe = 2.6f;
                    se.skillactions[1].descName = "降低敌方35%防御";
                    se.skillactions[1].finxedPerc = 0.35f;
                    se.skillactions[1].round = 5;
                    FileUtils.Instance.WriteSYSSDByNO("21", se.skillactions[0]);
                    FileUtils.Instance.WriteSYSSDByNO("22", se.skillactions[1]);
                    FileUtils.Instance.WriteSYSSkillByNO("2", se);
                    List<SkillEntity> skills = myPlayer.skills;
                    myPlayer.skills = skills;
                    break;
                }
            case 69:
                {
                    SkillEntity se = skillSYSDic["5"];
                    se.skillLevel = 3;
                    se.skillMinPlayerLevel = 69;
                    se.skillactions[0].descName = "220%伤害打击";
                    se.skillactions[0].damageCoe = 2.2f;
                    se.skillactions[1].descName = "攻击吸血25%";
                    se.skillactions[1].addHPPerc = 0.25f;
                    FileUtils.Instance.WriteSYSSDByNO("51", se.skillactions[0]);
                    FileUtils.Instance.WriteSYSSDByNO("52", se.skillactions[1]);
                    FileUtils.Instance.WriteSYSSkillByNO("5", se);
                    List<SkillEntity> skills = myPlayer.skills;
                    myPlayer.skills = skills;
                    break;
                }
            case 72:
                {
                    SkillEntity se = skillSYSDic["3"];
                    se.skillLevel = 4;
                    se.skillMinPlayerLevel = 72;
                    se.skillactions[0].descName = "240%伤害打击";
                    se.skillactions[0].damageCoe = 2.4f;
                    se.skillactions[1].descName = "降低敌方35%攻击";
                    se.skillactions[1].finxedPerc = 0.35f;
                    se.skillactions[1].round = 5;
                    FileUtils.Instance.WriteSYSSDByNO("31", se.skillactions[0]);
                    FileUtils.Instance.WriteSYSSDByNO("32", se.skillactions[1]);
                    FileUtils.Instance.WriteSYSSkillByNO("3", se);
                    List<SkillEntity> skills = myPlayer.skills;
                    myPlayer.skills = skills;
                    break;
                }
            case 79:
                {
                    SkillEntity se = skillSYSDic["4"];
                    se.skillLevel = 4;
                    se.skillMinPlayerLevel = 79;
                    se.skillactions[0].descName = "230%伤害打击";
                    se.skillactions[0].damageCoe = 2.3f;
                    FileUtils.Instance.WriteSYSSDByNO("41", se.skillactions[0]);
                    FileUtils.Instance.WriteSYSSkillByNO("4", se);
                    List<SkillEntity> skills = myPlayer.skills;
                    myPlayer.skills = skills;
                    break;
                }
            case 86:
                {
                    SkillEntity se = skillSYSDic["5"];
                    se.skillLevel = 4;
                    se.skillMinPlayerLevel = 86;
                    se.skillactions[0].descName = "260%伤害打击";
                    se.skillactions[0].damageCoe = 2.6f;
                    se.skillactions[1].descName = "攻击吸血30%";
                    se.skillactions[1].addHPPerc = 0.30f;
                    FileUtils.Instance.WriteSYSSDByNO("51", se.skillactions[0]);
                    FileUtils.Instance.WriteSYSSDByNO("52", se.skillactions[1]);
                    FileUtils.Instance.WriteSYSSkillByNO("5", se);
                    List<SkillEntity> skills = myPlayer.skills;
                    myPlayer.skills = skills;
                    break;
                }
        }
    }

    /// <summary>
    /// 设置当前关卡敌人对象
    /// </summary>
    /// <param name="go"></param>
    public void SetCurrEnemyByMap(GameObject go)
    {
        currEnemyByMap = go;
    }
    /// <summary>
    /// 获取当前关卡敌人对象
    /// </summary>
    public GameObject GetCurrEnemyByMap()
    {
        return currEnemyByMap;
    }

    /// <summary>
    /// 设置目标敌人
    /// </summary>
    /// <param name="go"></param>
    public void SetDesEnemy(GameObject go)
    {
        desEnemy = go;
    }
    public GameObject GetDesEnemy()
    {
        return desEnemy;
    }
    /// <summary>
    /// 设置当前关卡请求页面
    /// </summary>
    /// <param name="mp"></param>
    public void SetCurrMapPanel(GameObject mp)
    {
        currMapPanel = mp;
    }
    public GameObject GetCurrMapPanel()
    {
        return currMapPanel;
    }

    /// <summary>
    /// 返回攻击页面
    /// </summary>
    /// <returns></returns>
    public GameObject GetAttackPanel()
    {
        return attackPanel;
    }

    /// <summary>
    /// Returns a tint for item levels 1 to 4; any other level uses the same value as level 1. The
    /// alpha is fixed at 1.
    /// </summary>
    public Color GetColorByLevel(int level)
    {
        Color aph = new Color();
        switch (level)
        {
            // 普通
            case 1:
                aph = new Color(255, 255, 255, 1);
                break;
            // 优质
            case 2:
                aph = new Color(0, 255, 0, 1);
                break;
            // 精良
            case 3:
                aph = new Color(255, 255, 0, 1);
                break;
            // 传奇
            case 4:
                aph = new Color(255, 0, 0, 1);
                break;
            default:
                aph = new Color(255, 255, 255, 1);
                break;
        }
        return aph;
    }

    /// <summary>
    /// The same level-to-tint mapping, with the alpha taken from h.
    /// </summary>
    public Color GetColorByLevel(int level, float h)
    {
        Color aph = new Color();
        switch (level)
        {
            // 普通
            case 1:
                aph = new Color(255, 255, 255, h);
                break;
            // 优质
            case 2:
                aph = new Color(0, 255, 0, h);
                break;
            // 精良
            case 3:
                aph = new Color(255, 255, 0, h);
                break;
            // 传奇
            case 4:
                aph = new Color(255, 0, 0, h);
                break;
            default:
                aph = new Color(255, 255, 255, h);
                break;
        }
        return aph;
    }

    /// <summary>
    /// 修改敌人属性数据
    /// </summary>
    /// <param name="enemyData"></param>
    /// <param name="maxEnemy"></param>
    internal void UpdateEnemyData(EnemyData enemyData, EnemyData maxEnemy)
    {
        // The level comes from maxEnemy, and the stats are raised from maxEnemy's values. The cast
        // truncates before the multiply, so hp 101.7 becomes 101 × 1.2 = 121.2.
        enemyData.level = maxEnemy.level;
        enemyData.hp = (int)(maxEnemy.hp) * 1.2f;
        enemyData.ak = (int)(maxEnemy.ak) * 1.1f;
        enemyData.bk = (int)(maxEnemy.bk) * 1.1f;
        // Only ids 901, 902 and 903 get rewards based on maxEnemy; any other id keeps its own
        // addExp and addSilver.
        switch (enemyData.id)
        {
            // 教官
            case 901:
                {
                    enemyData.addExp = maxEnemy.addExp * 10;
                    enemyData.addSilver = maxEnemy.addSilver * 2;
                    break;
                }
            case 902:// diy的小怪物
                {
                    enemyData.addExp = maxEnemy.addExp * 2;
                    enemyData.addSilver = maxEnemy.addSilver * 2;
                    break;
                }
            case 903:// 魔法的小怪物
                {
                    enemyData.addExp = maxEnemy.addExp * 2;
                    enemyData.addSilver = maxEnemy.addSilver * 10;
                    break;
                }
        }
    }
    #region 公共方法
    /// <summary>
    /// Starts the coroutine by its name string, so renaming OpenAttackPanel breaks this call
    /// without a compile error.
    /// </summary>
    public void YieldOpenPanel()
    {
        StartCoroutine("OpenAttackPanel");
    }
    /// <summary>
    /// Switches from the success panel to the attack panel after a short delay. successPanel has no
    /// inspector field, so it must be assigned in code before this runs.
    /// </summary>
    IEnumerator OpenAttackPanel()
    {
        // WaitForSeconds uses scaled time, so the switch waits indefinitely while Time.timeScale
        // is 0.
        yield return new WaitForSeconds(0.2f);
        successPanel.SetActive(false);
        attackPanel.SetActive(true);
    }
    #endregion
    /// <summary>
    /// Readable by any code but set only from inside this assembly.
    /// </summary>
    public bool isFirst { get; internal set; }

    // UI公告说明
    public Text rankTxt;
    public Text rankListTxt;
    // 公告界面
    public GameObject noticePanel;
}
