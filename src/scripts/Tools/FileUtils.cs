/*
 * Keeps the game's save data as AES-encrypted JSON files under Unity's persistent data folder,
 * with one folder per kind of record and one file per record. GetInstance first sets the folder
 * paths. When Player.json is absent, it creates every folder and empty file, then fills each file
 * with default records built by the other singleton utility classes. Writes serialize with
 * Json.NET and pass through WriteAll, which encrypts and writes only files that already exist;
 * reads pass through ReadAll, which decrypts and yields null for a missing file. Items differ:
 * WriteItem creates its own file, and ReadAllItem rebuilds three in-memory bags, held in the
 * static bagList, from the item files.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Singleton reached through GetInstance. The static path fields are filled only inside the first
/// GetInstance call, so every read or write depends on that call having happened.
/// </summary>
public class FileUtils : MonoBehaviour {
    /// <summary>
    /// Handles to the other singletons, taken when this type is first initialized; the Init methods
    /// below ask them for the default records they write.
    /// </summary>
    public static SkillUtils skillUtils = SkillUtils.GetInstance();
    public static PlayerUtils pi = PlayerUtils.GetInstance();
    public static ItemUtils ii = ItemUtils.GetInstance();
    public static BagUtils bi = BagUtils.GetInstance();
    public static EquipingUtils ei = EquipingUtils.GetInstance();
    public static ADEnemyUtils ade = ADEnemyUtils.GetInstance();
    public static CountManagerUtils cmu = CountManagerUtils.GetInstance();

    /// <summary>
    /// Absolute folder paths, null until InitDir runs inside the first GetInstance call; every read
    /// and write builds its file path from these.
    /// </summary>
    public static string persistDataPath, skillUseCountPath, skillDescriptionPath,
            skillPath, skillDiyAttrPath, playerPath, itemPath, itemPropPath, itemEquipPath,
            itemRingPath, bagPath, equipingPath, adenemyPath;
    /// <summary>
    /// Set only by GetInstance and returned by every later call.
    /// </summary>
    public static FileUtils Instance = null;
    private FileUtils() {
    }
    public static FileUtils GetInstance() {
        // The cast to object makes this a plain reference check, bypassing the equality operator
        // that UnityEngine.Object overrides.
        if ((object)Instance == null) {
            // Instance is assigned before any setup runs, so the GetInstance calls made from the
            // item Init methods get this object back at once instead of starting setup again.
            Instance = new FileUtils();
            InitDir();
            // Player.json marks a finished first run. When it is missing, folders and empty files
            // are made first, because WriteAll refuses to write a file that does not exist; then
            // the defaults are written and the game is flagged as a first start.
            if (!File.Exists(playerPath + "/Player.json")) {
                InitJsonFiles();
                InitJsonData();
                GameData.Instance.isFirst = true;
            }
        }
        return Instance;
    }
    #region 文件帮助区
    /// <summary>
    /// Derives every folder path from Application.persistentDataPath; for example, prop items live
    /// under &lt;persistent&gt;/Item/PropItem. Renaming a folder here moves where all later reads
    /// and writes look, so saves already stored under the old name would no longer be found.
    /// </summary>
    private static void InitDir() {
        persistDataPath = Application.persistentDataPath;
        skillUseCountPath = persistDataPath + "/Skill/SkillUseCount";
        skillDescriptionPath = persistDataPath + "/Skill/SkillDescription";
        skillPath = persistDataPath + "/Skill/Skill";
        skillDiyAttrPath = persistDataPath + "/Skill/SkillDiyAttr";
        playerPath = persistDataPath + "/Player";
        itemPath = persistDataPath + "/Item";
        itemPropPath = itemPath + "/PropItem";
        itemEquipPath = itemPath + "/EquipItem";
        itemRingPath = itemPath + "/RingItem";
        bagPath = persistDataPath + "/Bga";
        equipingPath = persistDataPath + "/Equiping";
        adenemyPath = persistDataPath + "/ADEnemy";
    }
    /// <summary>
    /// Writes the default content of each record into the files InitJsonFiles created. The item
    /// methods are the exception: they go through WriteItem, which creates its own files, so only
    /// their folders must exist beforehand.
    /// </summary>
    private static void InitJsonData() {
        InitSkillUseCount();
        InitSkillDescription();
        InitSkillDiyAttr();
        InitSkill();
        InitPlayer();
        InitCountManager();
        InitBag();
        InitEquiping();
        InitADEnemy();
        InitRingItem();
        InitEquipItems();
    }

    /// <summary>
    /// Writes four starting items, each with count 1, power level 12 and one bonus stat set (HP
    /// 600, Ak 230, Bk 100 or RetHp 15). WriteItem names type-1 item files by ID and code, so
    /// giving each a fresh itemCode keeps each copy in a file of its own.
    /// </summary>
    private static void InitEquipItems() {
        Item it =Resources.Load<Item>("Items/Item100");
        it.itemCount = 1;
        it.itemPowerLevel = 12;
        it.itemEquipHP = 600;
        it.itemCode = CreateEquipCode();
        // GetInstance here returns the instance already set during setup, so first-run
        // initialization is not started again.
        FileUtils.GetInstance().WriteItem(it);
        it = Resources.Load<Item>("Items/Item200");
        it.itemCount = 1;
        it.itemPowerLevel = 12;
        it.itemEquipAk = 230;
        it.itemCode = CreateEquipCode();
        FileUtils.GetInstance().WriteItem(it);
        it = Resources.Load<Item>("Items/Item300");
        it.itemCount = 1;
        it.itemPowerLevel = 12;
        it.itemEquipBk = 100;
        it.itemCode = CreateEquipCode();
        FileUtils.GetInstance().WriteItem(it);
        it = Resources.Load<Item>("Items/Item400");
        it.itemCount = 1;
        it.itemPowerLevel = 12;
        it.itemEquipRetHp = 15;
        it.itemCode = CreateEquipCode();
        FileUtils.GetInstance().WriteItem(it);
    }
    /// <summary>
    /// Takes the first 8 of a new GUID's 16 bytes as a 64-bit number, read in the machine's byte
    /// order, so the result may be negative. It becomes the key of an item in the equipment bag and
    /// part of that item's file name, so two items collide only if these 8 bytes repeat.
    /// </summary>
    public static long CreateEquipCode() {
        return System.BitConverter.ToInt64(System.Guid.NewGuid()
            .ToByteArray(), 0);
    }
    /// <summary>
    /// Stores the default counters from CountManagerUtils in Player/CountManager.json, next to
    /// Player.json; ReadCountManager and WriteCountManager use the same file.
    /// </summary>
    private static void InitCountManager() {
        CountManager temp = cmu.InitCountManager();
        string str = JsonConvert.SerializeObject(temp);
        WriteAll(playerPath + "/CountManager.json", str);
    }
    /// <summary>
    /// Writes the default ADXEntity to ADEnemy/ADEnemy.json; the local variable ade shadows the
    /// static field, which is why the field is reached as FileUtils.ade.
    /// </summary>
    private static void InitADEnemy() {
        ADXEntity ade = FileUtils.ade.InitADEnemy();
        string str = JsonConvert.SerializeObject(ade);
        FileUtils.WriteAll(FileUtils.adenemyPath + "/ADEnemy.json", str);
    }
    /// <summary>
    /// Writes six items, Item22 to Item27, with a count of 5 each; their files are named by item ID
    /// alone, per WriteItem's rules for their type.
    /// </summary>
    private static void InitPropItem() {
        Item it = Resources.Load<Item>("Items/Item22");
        it.itemCount = 5;
        FileUtils.GetInstance().WriteItem(it);
        it = Resources.Load<Item>("Items/Item23");
        it.itemCount = 5;
        FileUtils.GetInstance().WriteItem(it);
        it = Resources.Load<Item>("Items/Item24");
        it.itemCount = 5;
        FileUtils.GetInstance().WriteItem(it);
        it = Resources.Load<Item>("Items/Item25");
        it.itemCount = 5;
        FileUtils.GetInstance().WriteItem(it);
        it = Resources.Load<Item>("Items/Item26");
        it.itemCount = 5;
        FileUtils.GetInstance().WriteItem(it);
        it = Resources.Load<Item>("Items/Item27");
        it.itemCount = 5;
        FileUtils.GetInstance().WriteItem(it);
    }
    /// <summary>
    /// Writes four starting items with counts 16, 3, 1 and 1; a later WriteItem of the same ID
    /// overwrites these counts, since non-equipment files are named by ID only.
    /// </summary>
    private static void InitRingItem() {
        Item it = Resources.Load<Item>("Items/Item901");
        it.itemCount = 16;
        FileUtils.GetInstance().WriteItem(it);
        it = Resources.Load<Item>("Items/Item902");
        it.itemCount = 3;
        FileUtils.GetInstance().WriteItem(it);
        it = Resources.Load<Item>("Items/Item903");
        it.itemCount = 1;
        FileUtils.GetInstance().WriteItem(it);
        it = Resources.Load<Item>("Items/Item999");
        it.itemCount = 1;
        FileUtils.GetInstance().WriteItem(it);
    }
    /// <summary>
    /// Writes the default worn equipment to Equiping/MyEquips.json, the file ReadEquiping and
    /// WriteEquipingData use.
    /// </summary>
    private static void InitEquiping() {
        Equiping ei = FileUtils.ei.InitEquiping();
        string str = JsonConvert.SerializeObject(ei);
        FileUtils.WriteAll(FileUtils.equipingPath + "/MyEquips.json", str);
    }
    /// <summary>
    /// Writes three bag files named &lt;Name&gt;Bag.json; these names match what WriteBag builds
    /// from "Equip", "Ring" and "Prop".
    /// </summary>
    private static void InitBag() {
        Bag eBag = FileUtils.bi.InitEquipBag();
        string str = JsonConvert.SerializeObject(eBag);
        FileUtils.WriteAll(FileUtils.bagPath + "/EquipBag.json", str);
        Bag rBag = FileUtils.bi.InitRingBag();
        str = JsonConvert.SerializeObject(rBag);
        FileUtils.WriteAll(FileUtils.bagPath + "/RingBag.json", str);
        Bag pBag = FileUtils.bi.InitPropBag();
        str = JsonConvert.SerializeObject(pBag);
        FileUtils.WriteAll(FileUtils.bagPath + "/PropBag.json", str);
    }
    /// <summary>
    /// Writes the default player into the Player.json whose existence GetInstance checks to skip
    /// setup on later starts.
    /// </summary>
    private static void InitPlayer() {
        PlayerDataEntity player = FileUtils.pi.InitPlayerData();
        string str = JsonConvert.SerializeObject(player);
        FileUtils.WriteAll(FileUtils.playerPath + "/Player.json", str);
    }
    /// <summary>
    /// Writes nine custom skill attribute files numbered 11 to 13, 21 to 23 and 31 to 33. These are
    /// the numbers WriteDIYSDByNO and ReadDIYSDByNO take, and WriteSkillDiyAttr maps description
    /// IDs 90 to 98 onto them in this order.
    /// </summary>
    private static void InitSkillDiyAttr() {
        SkillDescriptionEntity sd11 = FileUtils.skillUtils.InitSDDIYSkill11();
        string str = JsonConvert.SerializeObject(sd11);
        FileUtils.WriteAll(FileUtils.skillDiyAttrPath + "/DIYSkill11.json", str);
        SkillDescriptionEntity sd12 = FileUtils.skillUtils.InitSDDIYSkill12();
        str = JsonConvert.SerializeObject(sd12);
        FileUtils.WriteAll(FileUtils.skillDiyAttrPath + "/DIYSkill12.json", str);
        SkillDescriptionEntity sd13 = FileUtils.skillUtils.InitSDDIYSkill13();
        str = JsonConvert.SerializeObject(sd13);
        FileUtils.WriteAll(FileUtils.skillDiyAttrPath + "/DIYSkill13.json", str);
        SkillDescriptionEntity sd21 = FileUtils.skillUtils.InitSDDIYSkill21();
        str = JsonConvert.SerializeObject(sd21);
        FileUtils.WriteAll(FileUtils.skillDiyAttrPath + "/DIYSkill21.json", str);
        SkillDescriptionEntity sd22 = FileUtils.skillUtils.InitSDDIYSkill22();
        str = JsonConvert.SerializeObject(sd22);
        FileUtils.WriteAll(FileUtils.skillDiyAttrPath + "/DIYSkill22.json", str);
        SkillDescriptionEntity sd23 = FileUtils.skillUtils.InitSDDIYSkill23();
        str = JsonConvert.SerializeObject(sd23);
        FileUtils.WriteAll(FileUtils.skillDiyAttrPath + "/DIYSkill23.json", str);
        SkillDescriptionEntity sd31 = FileUtils.skillUtils.InitSDDIYSkill31();
        str = JsonConvert.SerializeObject(sd31);
        FileUtils.WriteAll(FileUtils.skillDiyAttrPath + "/DIYSkill31.json", str);
        SkillDescriptionEntity sd32 = FileUtils.skillUtils.InitSDDIYSkill32();
        str = JsonConvert.SerializeObject(sd32);
        FileUtils.WriteAll(FileUtils.skillDiyAttrPath + "/DIYSkill32.json", str);
        SkillDescriptionEntity sd33 = FileUtils.skillUtils.InitSDDIYSkill33();
        str = JsonConvert.SerializeObject(sd33);
        FileUtils.WriteAll(FileUtils.skillDiyAttrPath + "/DIYSkill33.json", str);
    }
    /// <summary>
    /// Writes ten skill description files whose numbers run 01, 11, 21, 31, 41, 51, then 22, 32,
    /// 42, 52 in call order; WriteSkillDescript maps description IDs 1 to 10 onto them in this same
    /// order.
    /// </summary>
    private static void InitSkillDescription() {
        SkillDescriptionEntity sd01 = skillUtils.InitSDToMeHPByDoubleAK();
        string str = JsonConvert.SerializeObject(sd01);
        FileUtils.WriteAll(FileUtils.skillDescriptionPath + "/ToTargetAttack01.json", str);
        SkillDescriptionEntity sd11 = FileUtils.skillUtils.InitSDToTargetAttack1();
        str = JsonConvert.SerializeObject(sd11);
        FileUtils.WriteAll(FileUtils.skillDescriptionPath + "/ToTargetAttack11.json", str);
        SkillDescriptionEntity sd21 = FileUtils.skillUtils.InitSDToTargetAttack2();
        str = JsonConvert.SerializeObject(sd21);
        FileUtils.WriteAll(FileUtils.skillDescriptionPath + "/ToTargetAttack21.json", str);
        SkillDescriptionEntity sd31 = FileUtils.skillUtils.InitSDToTargetAttack3();
        str = JsonConvert.SerializeObject(sd31);
        FileUtils.WriteAll(FileUtils.skillDescriptionPath + "/ToTargetAttack31.json", str);
        SkillDescriptionEntity sd41 = FileUtils.skillUtils.InitSDToTargetAttack4();
        str = JsonConvert.SerializeObject(sd41);
        FileUtils.WriteAll(FileUtils.skillDescriptionPath + "/ToTargetAttack41.json", str);
        SkillDescriptionEntity sd51 = FileUtils.skillUtils.InitSDToTargetAttack5();
        str = JsonConvert.SerializeObject(sd51);
        FileUtils.WriteAll(FileUtils.skillDescriptionPath + "/ToTargetAttack51.json", str);
        SkillDescriptionEntity sd22 = FileUtils.skillUtils.InitSDToTargetSubBK1();
        str = JsonConvert.SerializeObject(sd22);
        FileUtils.WriteAll(FileUtils.skillDescriptionPath + "/ToTargetAttack22.json", str);
        SkillDescriptionEntity sd32 = FileUtils.skillUtils.InitSDToTargetSubAK1();
        str = JsonConvert.SerializeObject(sd32);
        FileUtils.WriteAll(FileUtils.skillDescriptionPath + "/ToTargetAttack32.json", str);
        SkillDescriptionEntity sd42 = FileUtils.skillUtils.InitSDToTargetPause1();
        str = JsonConvert.SerializeObject(sd42);
        FileUtils.WriteAll(FileUtils.skillDescriptionPath + "/ToTargetAttack42.json", str);
        SkillDescriptionEntity sd52 = FileUtils.skillUtils.InitSDToMeAddHPRec();
        str = JsonConvert.SerializeObject(sd52);
        FileUtils.WriteAll(FileUtils.skillDescriptionPath + "/ToTargetAttack52.json", str);
    }
    /// <summary>
    /// Writes six DoubleAttack files numbered 0 to 5 and three EmptySkill files 01 to 03.
    /// WriteSkill maps skill ID 101 to DoubleAttack0, IDs 1 to 5 to the same-numbered DoubleAttack
    /// file, and IDs 6 to 8 to EmptySkill01 to 03.
    /// </summary>
    private static void InitSkill() {
        SkillEntity se01 = skillUtils.InitAddMeHPByAK();
        string str = JsonConvert.SerializeObject(se01);
        FileUtils.WriteAll(FileUtils.skillPath + "/DoubleAttack0.json", str);
        SkillEntity se11 = FileUtils.skillUtils.InitDoubleAttack1();
        str = JsonConvert.SerializeObject(se11);
        FileUtils.WriteAll(FileUtils.skillPath + "/DoubleAttack1.json", str);
        SkillEntity se21 = FileUtils.skillUtils.InitDoubleAttack2();
        str = JsonConvert.SerializeObject(se21);
        FileUtils.WriteAll(FileUtils.skillPath + "/DoubleAttack2.json", str);
        SkillEntity se31 = FileUtils.skillUtils.InitDoubleAttack3();
        str = JsonConvert.SerializeObject(se31);
        FileUtils.WriteAll(FileUtils.skillPath + "/DoubleAttack3.json", str);
        SkillEntity se41 = FileUtils.skillUtils.InitDoubleAttack4();
        str = JsonConvert.SerializeObject(se41);
        FileUtils.WriteAll(FileUtils.skillPath + "/DoubleAttack4.json", str);
        SkillEntity se51 = FileUtils.skillUtils.InitDoubleAttack5();
        str = JsonConvert.SerializeObject(se51);
        FileUtils.WriteAll(FileUtils.skillPath + "/DoubleAttack5.json", str);
        SkillEntity se61 = FileUtils.skillUtils.InitEmptySkill01();
        str = JsonConvert.SerializeObject(se61);
        FileUtils.WriteAll(FileUtils.skillPath + "/EmptySkill01.json", str);
        SkillEntity se71 = FileUtils.skillUtils.InitEmptySkill02();
        str = JsonConvert.SerializeObject(se71);
        FileUtils.WriteAll(FileUtils.skillPath + "/EmptySkill02.json", str);
        SkillEntity se81 = FileUtils.skillUtils.InitEmptySkill03();
        str = JsonConvert.SerializeObject(se81);
        FileUtils.WriteAll(FileUtils.skillPath + "/EmptySkill03.json", str);
    }
    /// <summary>
    /// Writes nine use-count records, passing each file's number to the constructor.
    /// WriteSkillUseCount names the file from the entity's id, so only ids matching one of these
    /// nine numbers can be saved later.
    /// </summary>
    private static void InitSkillUseCount() {
        SkillUseCountEntity suce11 = new SkillUseCountEntity(11);
        string str = JsonConvert.SerializeObject(suce11);
        FileUtils.WriteAll(FileUtils.skillUseCountPath + "/SkillUseCount11.json", str);
        SkillUseCountEntity suce12 = new SkillUseCountEntity(12);
        str = JsonConvert.SerializeObject(suce12);
        FileUtils.WriteAll(FileUtils.skillUseCountPath + "/SkillUseCount12.json", str);
        SkillUseCountEntity suce13 = new SkillUseCountEntity(13);
        str = JsonConvert.SerializeObject(suce13);
        FileUtils.WriteAll(FileUtils.skillUseCountPath + "/SkillUseCount13.json", str);
        SkillUseCountEntity suce21 = new SkillUseCountEntity(21);
        str = JsonConvert.SerializeObject(suce21);
        FileUtils.WriteAll(FileUtils.skillUseCountPath + "/SkillUseCount21.json", str);
        SkillUseCountEntity suce22 = new SkillUseCountEntity(22);
        str = JsonConvert.SerializeObject(suce22);
        FileUtils.WriteAll(FileUtils.skillUseCountPath + "/SkillUseCount22.json", str);
        SkillUseCountEntity suce23 = new SkillUseCountEntity(23);
        str = JsonConvert.SerializeObject(suce23);
        FileUtils.WriteAll(FileUtils.skillUseCountPath + "/SkillUseCount23.json", str);
        SkillUseCountEntity suce31 = new SkillUseCountEntity(31);
        str = JsonConvert.SerializeObject(suce31);
        FileUtils.WriteAll(FileUtils.skillUseCountPath + "/SkillUseCount31.json", str);
        SkillUseCountEntity suce32 = new SkillUseCountEntity(32);
        str = JsonConvert.SerializeObject(suce32);
        FileUtils.WriteAll(FileUtils.skillUseCountPath + "/SkillUseCount32.json", str);
        SkillUseCountEntity suce33 = new SkillUseCountEntity(33);
        str = JsonConvert.SerializeObject(suce33);
        FileUtils.WriteAll(FileUtils.skillUseCountPath + "/SkillUseCount33.json", str);
    }
    /// <summary>
    /// 初始化用到的目录和文件
    /// </summary>
    private static void InitJsonFiles() {
        // Folders come first, since File.Create fails when its folder is missing. CreateDirectory
        // also makes any missing parent, such as Skill for Skill/SkillUseCount.
        if (!Directory.Exists(skillUseCountPath)) {
            Directory.CreateDirectory(skillUseCountPath);
        }
        if (!Directory.Exists(skillDescriptionPath)) {
            Directory.CreateDirectory(skillDescriptionPath);
        }
        if (!Directory.Exists(skillPath)) {
            Directory.CreateDirectory(skillPath);
        }
        if (!Directory.Exists(skillDiyAttrPath)) {
            Directory.CreateDirectory(skillDiyAttrPath);
        }
        if (!Directory.Exists(playerPath)) {
            Directory.CreateDirectory(playerPath);
        }
        if (!Directory.Exists(itemPath)) {
            Directory.CreateDirectory(itemPath);
        }
        if (!Directory.Exists(itemPropPath)) {
            Directory.CreateDirectory(itemPropPath);
        }
        if (!Directory.Exists(itemEquipPath)) {
            Directory.CreateDirectory(itemEquipPath);
        }
        if (!Directory.Exists(itemRingPath)) {
            Directory.CreateDirectory(itemRingPath);
        }
        if (!Directory.Exists(bagPath)) {
            Directory.CreateDirectory(bagPath);
        }
        if (!Directory.Exists(equipingPath)) {
            Directory.CreateDirectory(equipingPath);
        }
        if (!Directory.Exists(adenemyPath)) {
            Directory.CreateDirectory(adenemyPath);
        }
        // Each file is created empty and its handle disposed at once, so the later WriteAll can
        // open it; existing files are left untouched. Item files are not made here because
        // WriteItem creates them.
        if (!File.Exists(adenemyPath + "/ADEnemy.json")) {
            File.Create(adenemyPath + "/ADEnemy.json").Dispose();
        }
        if (!File.Exists(equipingPath + "/MyEquips.json")) {
            File.Create(equipingPath + "/MyEquips.json").Dispose();
        }
        if (!File.Exists(bagPath + "/EquipBag.json")) {
            File.Create(bagPath + "/EquipBag.json").Dispose();
        }
        if (!File.Exists(bagPath + "/PropBag.json")) {
            File.Create(bagPath + "/PropBag.json").Dispose();
        }
        if (!File.Exists(bagPath + "/RingBag.json")) {
            File.Create(bagPath + "/RingBag.json").Dispose();
        }
        if (!File.Exists(playerPath + "/Player.json")) {
            File.Create(playerPath + "/Player.json").Dispose();
        }
        if (!File.Exists(playerPath + "/CountManager.json")) {
            File.Create(playerPath + "/CountManager.json").Dispose();
        }
        // This list must cover every number InitSkillUseCount writes; a file left out would make
        // that write return false without storing anything.
        if (!File.Exists(skillUseCountPath + "/SkillUseCount11.json")) {
            File.Create(skillUseCountPath + "/SkillUseCount11.json").Dispose();
        }
        if (!File.Exists(skillUseCountPath + "/SkillUseCount12.json")) {
            File.Create(skillUseCountPath + "/SkillUseCount12.json").Dispose();
        }
        if (!File.Exists(skillUseCountPath + "/SkillUseCount13.json")) {
            File.Create(skillUseCountPath + "/SkillUseCount13.json").Dispose();
        }
        if (!File.Exists(skillUseCountPath + "/SkillUseCount21.json")) {
            File.Create(skillUseCountPath + "/SkillUseCount21.json").Dispose();
        }
        if (!File.Exists(skillUseCountPath + "/SkillUseCount22.json")) {
            File.Create(skillUseCountPath + "/SkillUseCount22.json").Dispose();
        }
        if (!File.Exists(skillUseCountPath + "/SkillUseCount23.json")) {
            File.Create(skillUseCountPath + "/SkillUseCount23.json").Dispose();
        }
        if (!File.Exists(skillUseCountPath + "/SkillUseCount31.json")) {
            File.Create(skillUseCountPath + "/SkillUseCount31.json").Dispose();
        }
        if (!File.Exists(skillUseCountPath + "/SkillUseCount32.json")) {
            File.Create(skillUseCountPath + "/SkillUseCount32.json").Dispose();
        }
        if (!File.Exists(skillUseCountPath + "/SkillUseCount33.json")) {
            File.Create(skillUseCountPath + "/SkillUseCount33.json").Dispose();
        }
        // Same ten numbers as InitSkillDescription and WriteSkillDescript use.
        if (!File.Exists(skillDescriptionPath + "/ToTargetAttack01.json")) {
            File.Create(skillDescriptionPath + "/ToTargetAttack01.json").Dispose();
        }
        if (!File.Exists(skillDescriptionPath + "/ToTargetAttack11.json")) {
            File.Create(skillDescriptionPath + "/ToTargetAttack11.json").Dispose();
        }
        if (!File.Exists(skillDescriptionPath + "/ToTargetAttack21.json")) {
            File.Create(skillDescriptionPath + "/ToTargetAttack21.json").Dispose();
        }
        if (!File.Exists(skillDescriptionPath + "/ToTargetAttack22.json")) {
            File.Create(skillDescriptionPath + "/ToTargetAttack22.json").Dispose();
        }
        if (!File.Exists(skillDescriptionPath + "/ToTargetAttack31.json")) {
            File.Create(skillDescriptionPath + "/ToTargetAttack31.json").Dispose();
        }
        if (!File.Exists(skillDescriptionPath + "/ToTargetAttack32.json")) {
            File.Create(skillDescriptionPath + "/ToTargetAttack32.json").Dispose();
        }
        if (!File.Exists(skillDescriptionPath + "/ToTargetAttack41.json")) {
            File.Create(skillDescriptionPath + "/ToTargetAttack41.json").Dispose();
        }
        if (!File.Exists(skillDescriptionPath + "/ToTargetAttack42.json")) {
            File.Create(skillDescriptionPath + "/ToTargetAttack42.json").Dispose();
        }
        if (!File.Exists(skillDescriptionPath + "/ToTargetAttack51.json")) {
            File.Create(skillDescriptionPath + "/ToTargetAttack51.json").Dispose();
        }
        if (!File.Exists(skillDescriptionPath + "/ToTargetAttack52.json")) {
            File.Create(skillDescriptionPath + "/ToTargetAttack52.json").Dispose();
        }
        // Names match InitSkill and WriteSkill, including the single digit in DoubleAttack0 and
        // the zero in EmptySkill01.
        if (!File.Exists(skillPath + "/DoubleAttack0.json")) {
            File.Create(skillPath + "/DoubleAttack0.json").Dispose();
        }
        if (!File.Exists(skillPath + "/DoubleAttack1.json")) {
            File.Create(skillPath + "/DoubleAttack1.json").Dispose();
        }
        if (!File.Exists(skillPath + "/DoubleAttack2.json")) {
            File.Create(skillPath + "/DoubleAttack2.json").Dispose();
        }
        if (!File.Exists(skillPath + "/DoubleAttack3.json")) {
            File.Create(skillPath + "/DoubleAttack3.json").Dispose();
        }
        if (!File.Exists(skillPath + "/DoubleAttack4.json")) {
            File.Create(skillPath + "/DoubleAttack4.json").Dispose();
        }
        if (!File.Exists(skillPath + "/DoubleAttack5.json")) {
            File.Create(skillPath + "/DoubleAttack5.json").Dispose();
        }
        if (!File.Exists(skillPath + "/EmptySkill01.json")) {
            File.Create(skillPath + "/EmptySkill01.json").Dispose();
        }
        if (!File.Exists(skillPath + "/EmptySkill02.json")) {
            File.Create(skillPath + "/EmptySkill02.json").Dispose();
        }
        if (!File.Exists(skillPath + "/EmptySkill03.json")) {
            File.Create(skillPath + "/EmptySkill03.json").Dispose();
        }
        if (!File.Exists(skillDiyAttrPath + "/DIYSkill11.json")) {
            File.Create(skillDiyAttrPath + "/DIYSkill11.json").Dispose();
        }
        if (!File.Exists(skillDiyAttrPath + "/DIYSkill12.json")) {
            File.Create(skillDiyAttrPath + "/DIYSkill12.json").Dispose();
        }
        if (!File.Exists(skillDiyAttrPath + "/DIYSkill13.json")) {
            File.Create(skillDiyAttrPath + "/DIYSkill13.json").Dispose();
        }
        if (!File.Exists(skillDiyAttrPath + "/DIYSkill21.json")) {
            File.Create(skillDiyAttrPath + "/DIYSkill21.json").Dispose();
        }
        if (!File.Exists(skillDiyAttrPath + "/DIYSkill22.json")) {
            File.Create(skillDiyAttrPath + "/DIYSkill22.json").Dispose();
        }
        if (!File.Exists(skillDiyAttrPath + "/DIYSkill23.json")) {
            File.Create(skillDiyAttrPath + "/DIYSkill23.json").Dispose();
        }
        if (!File.Exists(skillDiyAttrPath + "/DIYSkill31.json")) {
            File.Create(skillDiyAttrPath + "/DIYSkill31.json").Dispose();
        }
        if (!File.Exists(skillDiyAttrPath + "/DIYSkill32.json")) {
            File.Create(skillDiyAttrPath + "/DIYSkill32.json").Dispose();
        }
        if (!File.Exists(skillDiyAttrPath + "/DIYSkill33.json")) {
            File.Create(skillDiyAttrPath + "/DIYSkill33.json").Dispose();
        }
    }
    /// <summary>
    /// 加密json并写入已存在的文件
    /// </summary>
    private static bool WriteAll(string path, string json) {
        // Returns false and writes nothing when the file is missing; of the methods here, only
        // WriteItem creates a file before calling this. An existing file is overwritten whole with
        // the encrypted text.
        if (File.Exists(path)) {
            string temp = SecurityHelper.AESEncrypt(json, Content.KEY);
            File.WriteAllText(path, temp);
            return true;
        }
        return false;
    }
    /// <summary>
    /// no goes into the file name unchanged, so "22" targets DIYSkill22.json; a number without a
    /// created file returns false.
    /// </summary>
    public bool WriteDIYSDByNO(string no, string json) {
        string path = skillDiyAttrPath + "/DIYSkill" + no + ".json";
        return WriteAll(path, json);
    }
    /// <summary>
    /// Uses the same numbering as InitSkillDescription, e.g. "01" for ToTargetAttack01.json; the
    /// json text must already be serialized.
    /// </summary>
    public bool WriteSYSSDByNO(string no, string json) {
        string path = skillDescriptionPath + "/ToTargetAttack" + no + ".json";
        return WriteAll(path, json);
    }
    /// <summary>
    /// Same target as the string overload, but serializes the entity first.
    /// </summary>
    public bool WriteSYSSDByNO(string no, SkillDescriptionEntity sde) {
        string path = skillDescriptionPath + "/ToTargetAttack" + no + ".json";
        return WriteAll(path, JsonConvert.SerializeObject(sde));
    }
    /// <summary>
    /// "0" to "5" select DoubleAttack0.json to DoubleAttack5.json.
    /// </summary>
    public bool WriteSYSSkillByNO(string no, string json) {
        string path = skillPath + "/DoubleAttack" + no + ".json";
        return WriteAll(path, json);
    }
    /// <summary>
    /// Serializing overload of the method above, with the same file numbering.
    /// </summary>
    public bool WriteSYSSkillByNO(string no, SkillEntity se) {
        string path = skillPath + "/DoubleAttack" + no + ".json";
        return WriteAll(path, JsonConvert.SerializeObject(se));
    }
    /// <summary>
    /// The prefix already holds the zero, so no "1" gives EmptySkill01.json, while "01" would look
    /// for EmptySkill001.json and return false.
    /// </summary>
    public bool WriteDIYSkillByNO(string no, string json) {
        string path = skillPath + "/EmptySkill0" + no + ".json";
        return WriteAll(path, json);
    }
    /// <summary>
    /// Overwrites Player/CountManager.json; returns false if that file was never created.
    /// </summary>
    public bool WriteCountManager(CountManager cm) {
        string path = playerPath + "/CountManager.json";
        string json = JsonConvert.SerializeObject(cm);
        return WriteAll(path, json);
    }
    /// <summary>
    /// Overwrites ADEnemy/ADEnemy.json with the serialized entity; returns false if the file does
    /// not exist.
    /// </summary>
    public bool WriteADXData(ADXEntity ee) {
        string path = adenemyPath + "/ADEnemy.json";
        string json = JsonConvert.SerializeObject(ee);
        return WriteAll(path, json);
    }
    /// <summary>
    /// Overwrites Equiping/MyEquips.json, the file InitEquiping filled with the defaults.
    /// </summary>
    public bool WriteEquipingData(Equiping ee) {
        string path = equipingPath + "/MyEquips.json";
        string json = JsonConvert.SerializeObject(ee);
        return WriteAll(path, json);
    }
    /// <summary>
    /// Overwrites Player.json, the file whose existence tells GetInstance that setup is done.
    /// </summary>
    public bool WritePlayerData(PlayerDataEntity pde) {
        string filePath = playerPath + "/Player.json";
        string json = JsonConvert.SerializeObject(pde);
        return WriteAll(filePath, json);
    }
    /// <summary>
    /// no is an int, so 11 maps to SkillUseCount11.json.
    /// </summary>
    public bool WriteSUCByNO(int no, string json) {
        string path = skillUseCountPath + "/SkillUseCount" + no + ".json";
        return WriteAll(path, json);
    }
    /// <summary>
    /// The file is chosen by suce.id; an id outside the nine created numbers returns false.
    /// </summary>
    public bool WriteSkillUseCount(SkillUseCountEntity suce) {
        string json = JsonConvert.SerializeObject(suce);
        return WriteSUCByNO(suce.id, json);
    }
    /// <summary>
    /// Maps description IDs 90 to 98 onto the nine file numbers in order; for example, ID 94 gives
    /// DIYSkill22.json. Any other ID leaves path empty, File.Exists then reports false, and nothing
    /// is written.
    /// </summary>
    public bool WriteSkillDiyAttr(SkillDescriptionEntity sde) {
        string path = "";
        switch (sde.ID) {
            case 90:
                path = FileUtils.skillDiyAttrPath + "/DIYSkill11.json";
                break;
            case 91:
                path = FileUtils.skillDiyAttrPath + "/DIYSkill12.json";
                break;
            case 92:
                path = FileUtils.skillDiyAttrPath + "/DIYSkill13.json";
                break;
            case 93:
                path = FileUtils.skillDiyAttrPath + "/DIYSkill21.json";
                break;
            case 94:
                path = FileUtils.skillDiyAttrPath + "/DIYSkill22.json";
                break;
            case 95:
                path = FileUtils.skillDiyAttrPath + "/DIYSkill23.json";
                break;
            case 96:
                path = FileUtils.skillDiyAttrPath + "/DIYSkill31.json";
                break;
            case 97:
                path = FileUtils.skillDiyAttrPath + "/DIYSkill32.json";
                break;
            case 98:
                path = FileUtils.skillDiyAttrPath + "/DIYSkill33.json";
                break;
        }
        string str = JsonConvert.SerializeObject(sde);
        return FileUtils.WriteAll(path, str);
    }
    /// <summary>
    /// IDs 1 to 10 map to 01, 11, 21, 31, 41, 51, 22, 32, 42, 52; for example, ID 7 writes
    /// ToTargetAttack22.json. Other IDs leave path empty, so WriteAll returns false.
    /// </summary>
    public bool WriteSkillDescript(SkillDescriptionEntity sde) {
        string path = "";
        switch (sde.ID) {
            case 1:
                path = FileUtils.skillDescriptionPath + "/ToTargetAttack01.json";
                break;
            case 2:
                path = FileUtils.skillDescriptionPath + "/ToTargetAttack11.json";
                break;
            case 3:
                path = FileUtils.skillDescriptionPath + "/ToTargetAttack21.json";
                break;
            case 4:
                path = FileUtils.skillDescriptionPath + "/ToTargetAttack31.json";
                break;
            case 5:
                path = FileUtils.skillDescriptionPath + "/ToTargetAttack41.json";
                break;
            case 6:
                path = FileUtils.skillDescriptionPath + "/ToTargetAttack51.json";
                break;
            case 7:
                path = FileUtils.skillDescriptionPath + "/ToTargetAttack22.json";
                break;
            case 8:
                path = FileUtils.skillDescriptionPath + "/ToTargetAttack32.json";
                break;
            case 9:
                path = FileUtils.skillDescriptionPath + "/ToTargetAttack42.json";
                break;
            case 10:
                path = FileUtils.skillDescriptionPath + "/ToTargetAttack52.json";
                break;
        }
        string str = JsonConvert.SerializeObject(sde);
        return FileUtils.WriteAll(path, str);
    }
    /// <summary>
    /// Skill ID 101 goes to DoubleAttack0, and IDs 1 to 5 go to the same-numbered file (3 gives
    /// DoubleAttack3.json). IDs 6 to 8 go to EmptySkill01 to 03, and unmapped IDs leave path empty
    /// and return false.
    /// </summary>
    public bool WriteSkill(SkillEntity skill) {
        string path = "";
        switch (skill.skillID) {
            case 101:
                path = FileUtils.skillPath + "/DoubleAttack0.json";
                break;
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
                path = FileUtils.skillPath + "/DoubleAttack" + skill.skillID + ".json";
                break;
            case 6:
                path = skillPath + "/EmptySkill01.json";
                break;
            case 7:
                path = skillPath + "/EmptySkill02.json";
                break;
            case 8:
                path = skillPath + "/EmptySkill03.json";
                break;
        }
        string str = JsonConvert.SerializeObject(skill);
        return FileUtils.WriteAll(path, str);
    }
    /// <summary>
    /// Types 0 and 2 keep one file per itemID, so writing one overwrites the stored item. Type 1
    /// files are named by ID and itemCode, e.g. Item100_&lt;code&gt;.json, so each copy keeps its
    /// own file. The file is created first because WriteAll only writes existing files.
    /// </summary>
    public bool WriteItem(Item item) {
        string path = "";
        switch (item.itemType) {
            case 0:
                path = FileUtils.itemPropPath + "/Item" + item.itemID + ".json";
                break;
            case 1:
                path = FileUtils.itemEquipPath + "/Item" + item.itemID + "_" + item.itemCode + ".json";
                break;
            case 2:
                path = FileUtils.itemRingPath + "/Item" + item.itemID + ".json";
                break;
        }
        if (!File.Exists(path)) {
            File.Create(path).Dispose();
        }
        string str = JsonConvert.SerializeObject(item);
        return FileUtils.WriteAll(path, str);
    }
    /// <summary>
    /// name plus "Bag.json": "Prop", "Equip" or "Ring" reach the files InitBag wrote, and other
    /// names return false.
    /// </summary>
    public bool WriteBag(string name, Bag b) {
        string path = FileUtils.bagPath + "/" + name + "Bag.json";
        string str = JsonConvert.SerializeObject(b);
        return FileUtils.WriteAll(path, str);
    }
    /// <summary>
    /// 读取文件内容,并解密
    /// </summary>
    string ReadAll(string path) {
        // The whole file text goes to SecurityHelper.AESDecrypt with the same key WriteAll
        // encrypts with.
        if (File.Exists(path)) {
            return SecurityHelper.AESDecrypt(File.ReadAllText(path), Content.KEY);
        }
        return null;
    }
    /// <summary>
    /// Loads every item once, while itemList is still null, then answers from the bags ReadAllItem
    /// built: index 0 prop, 1 equip, 2 ring; any other name gives null. Bags come from the item
    /// files, not from the files WriteBag writes. Item changes on disk show only after ReadAllItem
    /// or a Read*Item method runs again.
    /// </summary>
    public Bag ReadBag(string name) {
        if (itemList == null) {
            ReadAllItem();
        }
        if ("Prop".Equals(name)) {
            return bagList[0];
        }
        if ("Equip".Equals(name)) {
            return bagList[1];
        }
        if ("Ring".Equals(name)) {
            return bagList[2];
        }
        return null;
    }
    /// <summary>
    /// Holds the prop, equip and ring bags at indexes 0, 1 and 2 once ReadAllItem has run; until
    /// then it is empty.
    /// </summary>
    public static List<Bag> bagList = new List<Bag>();
    /// <summary>
    /// Reloads only the prop bag from PropItem, replacing its dictionary. It needs bagList filled
    /// by ReadAllItem first and keys by itemID, so Dictionary.Add throws if two files hold the same
    /// itemID.
    /// </summary>
    public void ReadPropItem() {
        Bag pBag = bagList[0];
        pBag.bagDic = new Dictionary<long, Item>();
        string[] fileListP = System.IO.Directory.GetFiles(itemPropPath, "*.json");//获取所有文件名称（全名称，包含路径）
        for (int i = 0; i < fileListP.Length; i++) {
            string str = ReadAll(fileListP[i]);
            Item pItem = JsonConvert.DeserializeObject<Item>(str);
            pBag.bagDic.Add(pItem.itemID, pItem);
        }
    }
    /// <summary>
    /// Same as ReadPropItem but for EquipItem, keyed by itemCode to match the per-code file names.
    /// </summary>
    public void ReadEquipItem() {
        Bag eBag = bagList[1];
        eBag.bagDic = new Dictionary<long, Item>();
        string[] fileListE = System.IO.Directory.GetFiles(itemEquipPath, "*.json");
        for (int i = 0; i < fileListE.Length; i++) {
            string str = ReadAll(fileListE[i]);
            Item eItem = JsonConvert.DeserializeObject<Item>(str);
            eBag.bagDic.Add(eItem.itemCode, eItem);
        }
    }
    /// <summary>
    /// Same as ReadPropItem but for RingItem, keyed by itemID.
    /// </summary>
    public void ReadRingItem() {
        Bag rBag = bagList[2];
        rBag.bagDic = new Dictionary<long, Item>();
        string[] fileListR = System.IO.Directory.GetFiles(itemRingPath, "*.json");
        for (int i = 0; i < fileListR.Length; i++) {
            string str = ReadAll(fileListR[i]);
            Item rItem = JsonConvert.DeserializeObject<Item>(str);
            rBag.bagDic.Add(rItem.itemID, rItem);
        }
    }
    /// <summary>
    /// Flat list of every item read by ReadAllItem; null means nothing has been loaded yet, which
    /// ReadBag uses to trigger the load.
    /// </summary>
    public static List<Item> itemList = null;

    /// <summary>
    /// Rebuilds all item state from scratch: new Bag objects replace those in bagList, so
    /// references held to the old bags keep their old content.
    /// </summary>
    public void ReadAllItem() {
        itemList = new List<Item>();
        Bag pBag = new Bag();
        pBag.bagDic = new Dictionary<long, Item>();
        Bag eBag = new Bag();
        eBag.bagDic = new Dictionary<long, Item>();
        Bag rBag = new Bag();
        rBag.bagDic = new Dictionary<long, Item>();
        bagList = new List<Bag>();
        bagList.Add(pBag);
        bagList.Add(eBag);
        bagList.Add(rBag);
        // The search covers every subfolder of Item, so any .json file found there is read.
        string[] itemFiles = Directory.GetFiles(itemPath, "*.json",//获取所有文件名称（全名称，包含路径）
            SearchOption.AllDirectories);//是否搜索子目录
        foreach (var i in itemFiles) {
            string str = ReadAll(i);
            Item it = JsonConvert.DeserializeObject<Item>(str);
            itemList.Add(it);
            // itemType, not the folder, picks the bag; items of any other type end up only in
            // itemList.
            switch (it.itemType) {
                case 0:
                    pBag.bagDic.Add(it.itemID, it);
                    continue;
                case 1:
                    eBag.bagDic.Add(it.itemCode, it);
                    continue;
                case 2:
                    rBag.bagDic.Add(it.itemID, it);
                    continue;
            }
        }
    }
    /// <summary>
    /// Looks in PropItem, then RingItem. Equipment files carry a code in their name, so they are
    /// not found by ID here. Returns null when neither file exists.
    /// </summary>
    public Item ReadItem(int itemID) {
        string path = FileUtils.itemPropPath + "/Item" + itemID + ".json";
        if (!File.Exists(path)) {
            path = FileUtils.itemRingPath + "/Item" + itemID + ".json";
        }
        if (!File.Exists(path)) {
            return null;
        }
        string str = ReadAll(path);
        if (str != null) {
            return JsonConvert.DeserializeObject<Item>(str);
        }
        return null;
    }
    /// <summary>
    /// Returns null when Player.json is missing, otherwise the decrypted player record.
    /// </summary>
    public PlayerDataEntity ReadPlayerData() {
        string playerPath = FileUtils.playerPath + "/Player.json";
        string str = ReadAll(playerPath);
        if (str != null) {
            return JsonConvert.DeserializeObject<PlayerDataEntity>(str);
        }
        return null;
    }
    /// <summary>
    /// 读取计数记录器
    /// </summary>
    public CountManager ReadCountManager() {
        string path = FileUtils.playerPath + "/CountManager.json";
        string str = ReadAll(path);
        if (str != null) {
            return JsonConvert.DeserializeObject<CountManager>(str);
        }
        return null;
    }
    /// <summary>
    /// 读取扩展数据
    /// </summary>
    public ADXEntity ReadADXEntity() {
        string path = FileUtils.adenemyPath + "/ADEnemy.json";
        string str = ReadAll(path);
        if (str != null) {
            return JsonConvert.DeserializeObject<ADXEntity>(str);
        }
        return null;
    }
    /// <summary>
    /// 读取穿戴区数据
    /// </summary>
    public Equiping ReadEquiping() {
        string path = FileUtils.equipingPath + "/MyEquips.json";
        string str = ReadAll(path);
        if (str != null) {
            return JsonConvert.DeserializeObject<Equiping>(str);
        }
        return null;
    }
    /// <summary>
    /// no goes into the name unchanged, e.g. "11" reads SkillUseCount11.json.
    /// </summary>
    public SkillUseCountEntity ReadSUCByNO(string no) {
        string path = skillUseCountPath + "/SkillUseCount" + no + ".json";
        string str = ReadAll(path);
        if (str != null) {
            return JsonConvert.DeserializeObject<SkillUseCountEntity>(str);
        }
        return null;
    }
    /// <summary>
    /// Same numbering as WriteDIYSDByNO: "11" to "33" as created by InitSkillDiyAttr.
    /// </summary>
    public SkillDescriptionEntity ReadDIYSDByNO(string no) {
        string path = skillDiyAttrPath + "/DIYSkill" + no + ".json";
        string str = ReadAll(path);
        if (str != null) {
            return JsonConvert.DeserializeObject<SkillDescriptionEntity>(str);
        }
        return null;
    }
    /// <summary>
    /// Same numbering as WriteSYSSDByNO, e.g. "52" reads ToTargetAttack52.json.
    /// </summary>
    public SkillDescriptionEntity ReadSYSSDByNO(string no) {
        string path = skillDescriptionPath + "/ToTargetAttack" + no + ".json";
        string str = ReadAll(path);
        if (str != null) {
            return JsonConvert.DeserializeObject<SkillDescriptionEntity>(str);
        }
        return null;
    }
    /// <summary>
    /// "0" to "5" read DoubleAttack0.json to DoubleAttack5.json.
    /// </summary>
    public SkillEntity ReadSYSSkillByNO(string no) {
        string path = skillPath + "/DoubleAttack" + no + ".json";
        string str = ReadAll(path);
        if (str != null) {
            return JsonConvert.DeserializeObject<SkillEntity>(str);
        }
        return null;
    }
    /// <summary>
    /// Uses the same zero prefix as WriteDIYSkillByNO: pass "1" for EmptySkill01.json.
    /// </summary>
    public SkillEntity ReadDIYSkillByNO(string no) {
        string path = skillPath + "/EmptySkill0" + no + ".json";
        string str = ReadAll(path);
        if (str != null) {
            return JsonConvert.DeserializeObject<SkillEntity>(str);
        }
        return null;
    }
    /// <summary>
    /// Builds the path the same way WriteItem does for the item's type and deletes that file.
    /// File.Delete does not throw when the file is already gone, so true comes back then too. The
    /// bags in memory are left unchanged.
    /// </summary>
    public bool DelFileByItem(Item item) {
        string path = "";
        switch (item.itemType) {
            case 0:
                path = FileUtils.itemPropPath + "/Item" + item.itemID + ".json";
                break;
            case 1:
                path = FileUtils.itemEquipPath + "/Item" + item.itemID + "_" + item.itemCode + ".json";
                break;
            case 2:
                path = FileUtils.itemRingPath + "/Item" + item.itemID + ".json";
                break;
        }
        File.Delete(path);
        return true;
    }
    #endregion
    /// <summary>
    /// Parses text that must hold a JSON array and maps each element to an EnemyDropEntity;
    /// JArray.Parse throws when the text is not an array.
    /// </summary>
    public List<EnemyDropEntity> ConvertToDropList(string str) {
        JArray ja = JArray.Parse(str);
        return ja.ToObject<List<EnemyDropEntity>>();
    }
}
