/*
 * Builds the fight side of the main scene in code. It first registers one fight-enemy prefab per
 * EnemyData file. Then, for each ClickPanelNNN type that exists, it makes a hidden map panel,
 * whose enemy fields point at shared map-enemy prefabs, and a world button that opens it.
 * AttackPanel builds the fight panel that the dungeon and sky ladder scripts receive. Many fields
 * and handlers are wired by name through reflection, so those names must match the scripts
 * exactly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Fights: the world panel (difficulty slider, a button per map, the maps that spawn their enemies), the fight panel
/// (the player, the texts and sliders of the fight, the success and failed panels), the dungeon and sky ladder panels,
/// and the prefabs of the enemies on the maps and in the fights.
/// </summary>
internal static partial class MainScene
{
    static partial void BuildFights()
    {
        // 战斗敌人: 每个有数据的敌人一个 (地图 enemyNNN , 隐藏 901-903 , 副本 Enemy7xx , 天梯从 Enemy001.. 中选)
        foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources/Prefabs/EnemyData")))
        {
            GameObject enemy = Ui.Node(Path.GetFileNameWithoutExtension(file), canvas);
            enemy.AddComponent<EnemyScript>();
            enemy.AddComponent<Animator>();
            Resources.AddPrefab(enemy, "Prefabs/Enemys/" + enemy.name);
        }

        Transform world = menu.WorldPanel.transform;
        EnemyLevelChange level = Ui.Node<EnemyLevelChange>("EnemyLevel", world);
        level.enemyLevelSlider = Ui.Slider("enemyLevelSlider", level.transform, 1, 5, 1);
        Ui.Fill(level);
        GameObject maps = Ui.Node("MapsPanel", world, false);
        var mapEnemies = new Dictionary<Type, Component>();
        // Numbers 0 to 34 are tried and a missing ClickPanel type is skipped, so map buttons exist
        // only for maps whose type is defined.
        for (int i = 0; i <= 34; i++)
        {
            Type type = Type.GetType("ClickPanel" + i.ToString("D3"));
            if (type == null) continue;
            GameObject panel = Ui.Node("Panel" + i.ToString("D3"), maps.transform, false);
            Component map = panel.AddComponent(type);
            string last = "";
            foreach (FieldInfo f in type.GetFields())
            {
                // Only MonoBehaviour-typed fields are treated as enemies; the data and panel
                // fields are set by name below.
                if (!f.FieldType.IsSubclassOf(typeof(MonoBehaviour))) continue;
                f.SetValue(map, MapEnemy(f.FieldType, mapEnemies));
                // last keeps the ordinally greatest enemy type name, ignoring names that start
                // with enemy9. With enemy004, enemy005 and enemy901 it ends as enemy005, and that
                // enemy's level labels the map.
                if (!f.FieldType.Name.StartsWith("enemy9") && string.CompareOrdinal(f.FieldType.Name, last) > 0) last = f.FieldType.Name;
            }
            EnemyData data = Resources.Load<EnemyData>("Prefabs/EnemyData/" + last);
            type.GetField("enemy003Data").SetValue(map, data);
            type.GetField("mapsPanel").SetValue(map, maps);
            type.GetField("panel000").SetValue(map, panel);
            // 地图只保留 MesText , 其余子物体都是敌人
            Text mes = Ui.Text("MesText", panel.transform, "Lv." + data.level);
            Ui.Button("MapCloseBtn", mes.transform, "关闭", Handler(map, "OnClickPanel000"));
            Ui.Button("Map" + i.ToString("D3"), world, "Lv." + data.level, () =>
            {
                GameData.Instance.clickMapCount++;
                maps.SetActive(true);
                panel.SetActive(true);
            });
        }
        // Moving the maps panel to the last sibling, after all map buttons exist, draws it above
        // them.
        maps.transform.SetSiblingIndex(world.childCount);
        GameObject attack = AttackPanel(maps);

        // 副本: 10级到100级
        for (int lv = 10; lv <= 100; lv += 5)
        {
            // Steps of 5 from 10 to 100 give 19 dungeons. Each needs a type such as ADEnemy15 that
            // has attackPanel and thisPanel fields and an OnClick method.
            Type type = Type.GetType("ADEnemy" + lv);
            Button b = Ui.Button("ADEnemy" + lv, menu.AdEnemyPanel.transform, lv + "级副本");
            Component ad = b.gameObject.AddComponent(type);
            type.GetField("attackPanel").SetValue(ad, attack);
            type.GetField("thisPanel").SetValue(ad, menu.AdEnemyPanel);
            b.onClick.AddListener(Handler(ad, "OnClick"));
        }

        // 天梯
        ADXPanelInit adx = menu.AdxEnemyPanel.AddComponent<ADXPanelInit>();
        ADXAttack adxAttack = menu.AdxEnemyPanel.AddComponent<ADXAttack>();
        Button adxBtn = Ui.Button("AdxBtn", menu.AdxEnemyPanel.transform, "", adxAttack.OnAdxClick);
        // Ui.Button makes the label the button's first child, so this is AdxBtn's own label text.
        adx.btnTxt = adxBtn.transform.GetChild(0).GetComponent<Text>();
        Ui.Button("MaxBtn", menu.AdxEnemyPanel.transform, "挑战最高关", adxAttack.OnClick);
        // Fill runs after btnTxt is set, so it skips that field and creates only the unset ones,
        // such as adxCountTxt, which the attack script then shares.
        Ui.Fill(adx);
        adxAttack.attackPanel = attack;
        adxAttack.thisPanel = menu.AdxEnemyPanel;
        adxAttack.btnTxt = adx.btnTxt;
        adxAttack.adxCountTxt = adx.adxCountTxt;
    }

    /// <summary>The fight panel: MainScript, the player, the end panels.</summary>
    static GameObject AttackPanel(GameObject maps)
    {
        GameObject panel = Ui.Node("AttackPanel", canvas, false);
        gameData.attackPanel = panel;
        MainScript main = panel.AddComponent<MainScript>();
        main.attackPanel = panel;
        GameObject player = Ui.Node("Player", panel.transform);
        player.tag = "Player";
        player.transform.localPosition = new Vector3(-200, 0, 0);
        PlayerScript ps = Ui.Fill(player.AddComponent<PlayerScript>());
        player.AddComponent<Animator>();
        // Fill on the player script has just created its slider. Copying it here makes both
        // scripts share that one slider, and Fill(main) leaves the field alone.
        main.playerSliderN = ps.playerSliderN;
        main.playerPauseImage = Ui.Text("playerPauseImage", panel.transform, "晕眩").gameObject;
        main.enemyPauseImage = Ui.Text("enemyPauseImage", panel.transform, "晕眩").gameObject;
        main.playerPauseImage.SetActive(false);
        main.enemyPauseImage.SetActive(false);
        Ui.Fill(main);

        AttackSuccessScript success = Ui.Node<AttackSuccessScript>("SuccessPanel", panel.transform, false);
        success.attackPanel = panel;
        success.successPanel = success.gameObject;
        Ui.Fill(success);
        itemManager.attackSuccessPanel = Ui.Node("DropList", success.transform);
        Ui.Button("OkBtn", success.transform, "确定", success.OnClick);
        main.SuccessPanel = success.transform;

        // The second success panel gets no Fill and no buttons, only its links to the fight panel.
        AttackSuccessScript1 next = Ui.Node<AttackSuccessScript1>("SuccessPanel1", panel.transform, false);
        next.attackPanel = panel;
        next.successPanel = next.gameObject;
        main.SuccessPanel1 = next.transform;

        AttackFailedScript failed = Ui.Node<AttackFailedScript>("FailedPanel", panel.transform, false);
        failed.failedPanel = failed.gameObject;
        failed.attackPanel = panel;
        // The failed panel's buttons lead elsewhere, so it holds the player, make, shop, maps and
        // world panels.
        failed.playPanel = menu.PlayerPanel;
        failed.makePanel = menu.MakePanel;
        failed.shopPanel = menu.ShopPanel;
        failed.mapsPanel = maps;
        failed.worldPanel = menu.WorldPanel;
        Ui.Button("EquipUpBtn", failed.transform, "强化装备", failed.OnEquipUp);
        Ui.Button("CreateEquipBtn", failed.transform, "合成装备", failed.OnCreateEquip);
        Ui.Button("EquipLvBtn", failed.transform, "购买装备", failed.OnEquipLv);
        Ui.Button("BackBtn", failed.transform, "返回", failed.OnClick);
        main.FailedPanel = failed.transform;
        return panel;
    }

    /// <summary>A map enemy's prefab: its enemyNNN script, its name, and the click that opens the fight.</summary>
    static Component MapEnemy(Type type, Dictionary<Type, Component> made)
    {
        // Every map field of the same enemy type gets this one cached component, so each type's
        // prefab is made only once, however many maps use it.
        if (made.TryGetValue(type, out Component enemy)) return enemy;
        GameObject go = Ui.Node(type.Name, canvas);
        enemy = go.AddComponent(type);
        go.AddComponent<ClickEnemy>();
        go.AddComponent<Text>().text = Resources.Load<EnemyData>("Prefabs/EnemyData/" + type.Name).objName;
        Resources.AddPrefab(go);
        return made[type] = enemy;
    }

    /// <summary>A script's public no-argument method, as the listener a button holds in the scene.</summary>
    static UnityAction Handler(Component script, string method)
    {
        // CreateDelegate throws if the named method cannot bind as a no-argument void method on
        // the script, so a misnamed handler fails while the scene is being built.
        return (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), script, method);
    }
}
