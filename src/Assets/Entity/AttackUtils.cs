/*
 * Turns skill and stat data into combat results and drives the small UI popups that show them. The
 * entry points playerMAttackAction and enemyMAttackAction split a skill's actions. Non-attack
 * actions are reset and queued on the shared MainScript.playSkillActions and
 * MainScript.enemySkillActions lists. Attack actions go to the matching ExecuteAttackAction
 * overload, which applies heals, hpN drains and stored hpN bonuses through PlayerScript,
 * EnemyScript and GameData.Instance, and returns the damage the caller still has to deal. The
 * other helpers roll random outcomes, pick skills in turn, build default or data-driven
 * ComboEntity values, and animate Graphic popups with DOTween.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AttackUtils
{
    /// <summary>
    /// 检查卡片技能是否存在即时攻击技能
    /// </summary>
    internal static int enemyMAttackAction(SkillEntitys se, ComboEntity m, ComboEntity t, EnemyScript es, PlayerScript ps)
    {
        List<SkillAction> sas = se.skillactions;
        List<SkillAction> attacks = new List<SkillAction>();
        // Each non-attack action is re-armed (exeRound set back to round, isAct and isEnd cleared)
        // and queued for later rounds. The queue holds the skill's own SkillAction instances, so
        // casting the skill again re-arms the same objects. For an enemy caster, isMi true selects
        // the enemy list and anything else the player list.
        foreach (SkillAction sa in sas)
        {
            if (!sa.isAttack)
            {
                //非攻击技能
                sa.exeRound = sa.round;
                sa.isAct = false;
                sa.isEnd = false;
                if (sa.isMi)
                {
                    //我方技能
                    MainScript.enemySkillActions.Add(sa);
                }
                else
                {
                    //地方技能
                    MainScript.playSkillActions.Add(sa);
                }
            }
            else
            {
                attacks.Add(sa);
            }
        }

        //最后生成的伤害
        if (attacks.Count > 0)
        {
            // Only the collected attack actions are resolved here. The result is the damage the
            // caller must still deal, and it is 0 when the skill has no attack actions.
            return ExecuteAttackAction(attacks, m, t, es, ps);
        }

        return 0;
    }

    internal static int playerMAttackAction(SkillEntitys se, ComboEntity m, ComboEntity t, PlayerScript ps, EnemyScript es)
    {
        List<SkillAction> sas = se.skillactions;
        List<SkillAction> attacks = new List<SkillAction>();
        foreach (SkillAction sa in sas)
        {
            // Mirrors enemyMAttackAction with the lists swapped: for a player caster, isMi true
            // queues on playSkillActions and anything else on enemySkillActions.
            if (!sa.isAttack)
            {
                //非攻击技能
                sa.exeRound = sa.round;
                sa.isAct = false;
                sa.isEnd = false;
                if (sa.isMi)
                {
                    MainScript.playSkillActions.Add(sa);
                }
                else
                {
                    MainScript.enemySkillActions.Add(sa);
                }
            }
            else
            {
                attacks.Add(sa);
            }
        }
        if (attacks.Count > 0)
        {
            // Overload resolution picks the PlayerScript-first ExecuteAttackAction, so heals land
            // on the player and hpN drains land on the enemy.
            return ExecuteAttackAction(attacks, m, t, ps, es);
        }

        return 0;
    }

    /// <summary>
    /// 执行动作
    /// 1.所有加成动作加入技能队列依次执行
    /// </summary>
    /// <param name="m">自身</param>
    /// <param name="t">对方</param>
    public static int ExecuteAttackAction(List<SkillAction> saList, ComboEntity m, ComboEntity t, EnemyScript es, PlayerScript ps)
    {
        float addHpn = 0;
        float subhpn = 0;
        float addHpPerc = 0;
        float nobk = 0;
        SkillAction attackAct = null;
        // Every action is scanned, and for each field the last action with a positive value wins:
        // subHPN 10 then 20 leaves subhpn at 20. Likewise, the last action with a positive
        // damageCoe, fixedNumber or finxedPerc becomes the only action that deals damage.
        foreach (SkillAction sa in saList)
        {
            if (sa.damageCoe > 0 || sa.fixedNumber > 0 || sa.finxedPerc > 0)
            {
                attackAct = sa;
            }
            if (sa.addHPN > 0)
            {
                addHpn = sa.addHPN;
            }
            if (sa.subHPN > 0)
            {
                subhpn = sa.subHPN;
            }
            if (sa.addHPPerc > 0)
            {
                addHpPerc = sa.addHPPerc;
            }
            if (sa.noBK > 0)
            {
                nobk = sa.noBK;
            }
        }

        // attack stays 0 unless attackAct has isMi false and attr "hp". Any other attr matches no
        // case and has no effect.
        int attack = 0;
        if (attackAct != null)
        {
            // With isMi true the damage formula becomes a heal for the caster's side through
            // EnemyScript.UpdateHp, and no damage is returned.
            switch (attackAct.isMi)
            {
                case true:
                    switch (attackAct.attr)
                    {
                        case "hp":
                            int hpAtt = 0;
                            //固定伤害
                            if (attackAct.fixedNumber > 0)
                            {
                                hpAtt += (int)attackAct.fixedNumber;
                            }
                            //生命百分比
                            if (attackAct.finxedPerc > 0)
                            {
                                // This adds a share of the caster's own current hp: hp 120 with
                                // finxedPerc 0.1 adds 12.
                                hpAtt += (int)(m.hp * attackAct.finxedPerc);
                            }
                            //比率伤害
                            if (attackAct.damageCoe > 0)
                            {
                                hpAtt += (int)(m.ak * attackAct.damageCoe);
                            }
                            es.UpdateHp(hpAtt);
                            break;
                    }
                    break;
                case false:
                    switch (attackAct.attr)
                    {
                        case "hp":
                            //固定伤害
                            if (attackAct.fixedNumber > 0)
                            {
                                attack += (int)attackAct.fixedNumber;
                            }
                            //绝对百分比伤害
                            if (attackAct.finxedPerc > 0)
                            {
                                // This adds a share of the target's current hp and ignores bk:
                                // t.hp 80 with finxedPerc 0.25 adds 20.
                                attack += (int)(t.hp * attackAct.finxedPerc);
                            }
                            //比率伤害
                            if (attackAct.damageCoe > 0)
                            {
                                // The ratio part goes through the two-float attackAction, so it is
                                // never below 1, and noBK removes that share of bk: ak 40,
                                // damageCoe 2, bk 20 and nobk 0.5 give 80 - 10 = 70.
                                attack += attackAction(m.ak * attackAct.damageCoe, t.bk - t.bk * nobk);
                                // The heal uses the running total, including the fixed and percent
                                // parts, and applies only when the action has a damageCoe: a total
                                // of 70 with addHpPerc 0.2 heals 14.
                                if (addHpPerc > 0)
                                {
                                    es.UpdateHp((int)(attack * addHpPerc));
                                }
                            }
                            break;
                    }
                    break;
            }
        }

        // The hpN drain hits the opponent's PlayerScript at once, truncated to int.
        if (subhpn > 0)
        {
            ps.SubHPN((int)subhpn);
        }

        // The caster's hpN bonus is only stored here. EnemyScript.GoBack adds it to the enemy's
        // hpN after the attack animation and then resets it to 0.
        if (addHpn > 0)
        {
            GameData.Instance.enemyAddHPN = (int)addHpn;
        }

        return attack;
    }

    /// <summary>
    /// Player-side twin of the overload above with the roles swapped. Heals go to
    /// PlayerScript.UpdateHp, the hpN drain goes to EnemyScript.SubHPN, and the bonus is stored in
    /// GameData.Instance.playerAddHPN.
    /// </summary>
    public static int ExecuteAttackAction(List<SkillAction> saList, ComboEntity m, ComboEntity t, PlayerScript ms, EnemyScript ts)
    {
        float addHpn = 0;
        float subhpn = 0;
        float addHpPerc = 0;
        float nobk = 0;
        SkillAction attackAct = null;
        foreach (SkillAction sa in saList)
        {
            if (sa.damageCoe > 0 || sa.fixedNumber > 0 || sa.finxedPerc > 0)
            {
                attackAct = sa;
            }
            if (sa.addHPN > 0)
            {
                addHpn = sa.addHPN;
            }
            if (sa.subHPN > 0)
            {
                subhpn = sa.subHPN;
            }
            if (sa.addHPPerc > 0)
            {
                addHpPerc = sa.addHPPerc;
            }
            if (sa.noBK > 0)
            {
                nobk = sa.noBK;
            }
        }

        int attack = 0;
        if (attackAct != null)
        {
            switch (attackAct.isMi)
            {
                case true:
                    switch (attackAct.attr)
                    {
                        case "hp":
                            int hpAtt = 0;
                            //固定伤害
                            if (attackAct.fixedNumber > 0)
                            {
                                hpAtt += (int)attackAct.fixedNumber;
                            }
                            //生命百分比
                            if (attackAct.finxedPerc > 0)
                            {
                                hpAtt += (int)(m.hp * attackAct.finxedPerc);
                            }
                            //比率伤害
                            if (attackAct.damageCoe > 0)
                            {
                                hpAtt += (int)(m.ak * attackAct.damageCoe);
                            }
                            ms.UpdateHp(hpAtt);
                            break;
                    }
                    break;
                case false:
                    switch (attackAct.attr)
                    {
                        case "hp":
                            //固定伤害
                            if (attackAct.fixedNumber > 0)
                            {
                                attack += (int)attackAct.fixedNumber;
                            }
                            //绝对百分比伤害
                            if (attackAct.finxedPerc > 0)
                            {
                                attack += (int)(t.hp * attackAct.finxedPerc);
                            }
                            //比率伤害
                            if (attackAct.damageCoe > 0)
                            {
                                attack += attackAction(m.ak * attackAct.damageCoe, t.bk - t.bk * nobk);
                                if (addHpPerc > 0)
                                {
                                    ms.UpdateHp((int)(attack * addHpPerc));
                                }
                            }
                            break;
                    }
                    break;
            }
        }

        if (subhpn > 0)
        {
            ts.SubHPN((int)subhpn);
        }

        if (addHpn > 0)
        {
            GameData.Instance.playerAddHPN = (int)addHpn;
        }

        return attack;
    }

    internal static SkillEntitys getCurrSkillEntity(ComboEntity m)
    {
        SkillEntitys se = null;
        List<SkillEntitys> ses = m.skills;
        // Returns m's skills in turn and wraps to index 0. With two skills and currSkillsNo 0,
        // calls give skills[0], then skills[1], then skills[0]. Null or empty skills return null,
        // and EnemyScript.DoMAttack then falls back to a normal attack.
        if (ses != null && ses.Count > 0)
        {
            // The wrap check runs before indexing, so after the last skill is used currSkillsNo
            // equals Count until the next call resets it.
            if (m.currSkillsNo == m.skills.Count)
            {
                m.currSkillsNo = 0;
            }
            se = m.skills[m.currSkillsNo];
            m.currSkillsNo++;
        }

        return se;
    }

    /// <summary>
    /// 普通攻击
    /// </summary>
    public static int attackAction(ComboEntity m, ComboEntity t)
    {
        float mak = m.ak;
        float tbk = t.bk;
        // nobk removes that fraction of the target's bk: bk 20 with nobk 0.25 leaves 15.
        if (m.nobk > 0)
        {
            tbk -= tbk * m.nobk;
        }

        // Only the ak-bk gap is scaled by the 0.9–1.1 roll; the gap is floored to 1 when ak does
        // not exceed bk. level is then added and the result is truncated. Example: level 3, ak 40,
        // bk 15 and a roll of 1.0 give 3 + 25 = 28.
        return (int)(m.level + ((mak - tbk) > 0 ? (mak - tbk) : 1) * UnityEngine.Random.Range(0.9f, 1.1f));
    }

    public static int attackAction(float ak, float bk)
    {
        // Deterministic variant used for skill damage, with no level and no roll, and never below
        // 1: ak 80 against bk 90 gives 1.
        return (int)((ak - bk) > 0 ? (ak - bk) : 1);
    }

    public static bool missExec(ComboEntity ce)
    {
        // Rolls against ce.miss in the range 0 to 1. A miss of 0 or less returns false without
        // rolling.
        return ce.miss > 0 && UnityEngine.Random.Range(0f, 1f) <= ce.miss;
    }

    public static int bobExec(float val, float pac)
    {
        // Doubles val with probability pac and otherwise returns it unchanged; the result is
        // truncated to int either way.
        return (int)(UnityEngine.Random.Range(0f, 1f) <= pac ? val * 2 : val);
    }

    public static int zozExec(float val, float pac)
    {
        // Same roll as bobExec but triples val. Callers detect a hit by comparing the result with
        // the input, so a val of 0 never reports a hit.
        return (int)(UnityEngine.Random.Range(0f, 1f) <= pac ? val * 3 : val);
    }

    public static bool random(float pac)
    {
        // Plain chance roll. A pac of 1 or more always succeeds.
        return UnityEngine.Random.Range(0f, 1f) <= pac;
    }

    public static ComboEntity InitEnemyVal()
    {
        // Builds a fixed enemy. One skill deals 2 × ak damage; the other has isMi true, so
        // ExecuteAttackAction turns it into a heal of 2.5 × ak for the enemy.
        List<SkillAction> sas = new List<SkillAction>();
        SkillAction sa_at = new SkillAction()
        {
            isAttack = true,
            isMi = false,
            isAdd = false,
            attr = "hp",
            round = 1,
            count = 1,
            damageCoe = 2
        };
        sas.Add(sa_at);
        List<SkillEntitys> ses = new List<SkillEntitys>();
        SkillEntitys se = new SkillEntitys()
        {
            skillName = "远程打击",
            skillID = 1,
            displayNo = 0,
            skillactions = sas
        };

        List<SkillAction> sas_b = new List<SkillAction>();
        SkillAction sa_c = new SkillAction()
        {
            isAttack = true,
            isMi = true,
            isAdd = true,
            attr = "hp",
            round = 1,
            count = 1,
            damageCoe = 2.5f
        };
        sas_b.Add(sa_c);
        SkillEntitys se_d = new SkillEntitys()
        {
            skillName = "清明决",
            skillID = 2,
            displayNo = 1,
            skillactions = sas_b
        };
        // The heal skill is added first, so getCurrSkillEntity picks it before the damage skill.
        ses.Add(se_d);
        ses.Add(se);

        // Integer Random.Range excludes its upper bound, so hp is 100–149, ak 30–49 and bk 5–24.
        // initHPN and fullHPN stay 0, so EnemyScript.SetPersons starts this enemy's hpN at 0.
        return new ComboEntity()
        {
            //基础属性
            hp = UnityEngine.Random.Range(100, 150),
            ak = UnityEngine.Random.Range(30, 50),
            bk = UnityEngine.Random.Range(5, 25),
            hpN = 0,
            hpNAdd = 20,
            bob = 0.5f,

            skills = ses,
            miss = 0.1f,
            zoz = 0.2f,
        };
    }

    public static ComboEntity InitPlayVal()
    {
        // The first skill deals 2 × ak damage. The second is a non-attack ak action (round 2,
        // finxedPerc 0.1), which playerMAttackAction queues on playSkillActions instead of
        // resolving.
        List<SkillAction> sas = new List<SkillAction>();
        SkillAction sa_at = new SkillAction()
        {
            isAttack = true,
            isMi = false,
            isAdd = false,
            attr = "hp",
            round = 1,
            count = 1,
            damageCoe = 2
        };
        sas.Add(sa_at);
        List<SkillEntitys> ses = new List<SkillEntitys>();
        SkillEntitys se = new SkillEntitys()
        {
            skillName = "远程打击",
            skillID = 1,
            displayNo = 0,
            skillactions = sas
        };
        ses.Add(se);
        List<SkillAction> sas_b = new List<SkillAction>();
        SkillAction sa_c = new SkillAction()
        {
            isAttack = false,
            isMi = true,
            isAdd = true,
            attr = "ak",
            round = 2,
            count = 1,
            finxedPerc = 0.1f
        };
        sas_b.Add(sa_c);
        SkillEntitys se_d = new SkillEntitys()
        {
            skillName = "武神在世",
            skillID = 2,
            displayNo = 1,
            skillactions = sas_b
        };
        ses.Add(se_d);

        // Same random ranges as the enemy, with hpNAdd 40 and additional akrun, miss and retHp
        // values.
        return new ComboEntity()
        {
            //基础属性
            hp = UnityEngine.Random.Range(100, 150),
            ak = UnityEngine.Random.Range(30, 50),
            bk = UnityEngine.Random.Range(5, 25),
            hpN = 0,
            hpNAdd = 40,
            bob = 0.5f,
            zoz = 0.2f,//致命一击
            akrun = 0.15f,
            miss = 0.2f,
            retHp = 15f,

            skills = ses

        };
    }

    internal static ComboEntity ConventPlayEntity(EnemyData enemyData)
    {
        // Each EnemySkills becomes a SkillEntitys in source order before the stats are copied.
        // currSkillsNo is not copied, so the rotation starts from the first skill.
        ComboEntity ce = new ComboEntity();
        List<EnemySkills> ess = enemyData.skills;
        List<SkillEntitys> skills = new List<SkillEntitys>();
        foreach (EnemySkills pss in ess)
        {
            skills.Add(ConventSkillEntity(pss));
        }
        ce.skills = skills;

        ConventComboEntityFromPlayEntity(enemyData, ce);

        return ce;
    }

    internal static ComboEntity ConventPlayEntity(PlayerDataEntity pdata)
    {
        // Player counterpart. Its stat copy also carries currSkillsNo, so the rotation resumes
        // from the saved index.
        ComboEntity ce = new ComboEntity();
        List<SkillEntity> pss = pdata.skills;
        List<SkillEntitys> skills = new List<SkillEntitys>();
        foreach (SkillEntity ss in pss)
        {
            skills.Add(ConventSkillEntity(ss));
        }
        ce.skills = skills;

        ConventComboEntityFromPlayEntity(pdata, ce);

        return ce;
    }

    /// <summary>
    /// initHPN, exp, glod, hide, hpNRcp and currSkillsNo are not copied and keep their defaults.
    /// </summary>
    public static void ConventComboEntityFromPlayEntity(EnemyData pdata, ComboEntity ce)
    {
        ce.level = pdata.level;
        ce.ak = pdata.ak;
        ce.akrun = pdata.akrun;
        ce.bk = pdata.bk;
        ce.bob = pdata.bob;
        ce.diffKills = pdata.diffKills;
        ce.fullHPN = pdata.fullHPN;
        ce.hp = pdata.hp;
        ce.hpN = pdata.hpN;
        ce.hpNAdd = pdata.hpNAdd;
        ce.miss = pdata.miss;
        ce.nobk = pdata.nobk;
        ce.retHp = pdata.retHp;
        ce.retHps = pdata.retHps;
        ce.zoz = pdata.zoz;
    }

    public static void ConventComboEntityFromPlayEntity(PlayerDataEntity pdata, ComboEntity ce)
    {
        ce.level = pdata.level;
        ce.ak = pdata.ak;
        ce.akrun = pdata.akrun;
        ce.bk = pdata.bk;
        ce.bob = pdata.bob;
        ce.currSkillsNo = pdata.currSkillsNo;
        ce.diffKills = pdata.diffKills;
        ce.fullHPN = pdata.fullHPN;
        ce.exp = pdata.exp;
        ce.glod = pdata.glod;
        ce.hide = pdata.hide;
        ce.hp = pdata.hp;
        ce.hpN = pdata.hpN;
        ce.initHPN = pdata.initHPN;
        ce.hpNAdd = pdata.hpNAdd;
        ce.hpNRcp = pdata.hpNRcp;
        ce.miss = pdata.miss;
        ce.nobk = pdata.nobk;
        ce.retHp = pdata.retHp;
        ce.retHps = pdata.retHps;
        ce.zoz = pdata.zoz;
    }

    public static SkillAction ConventSkillAction(SkillDescriptionEntity sd)
    {
        // Copies field by field into a new SkillAction. A null description yields an all-default
        // action with isAttack false, which the skill entry points would queue as a non-attack
        // action.
        SkillAction act = new SkillAction();
        if (sd != null)
        {
            act.ID = sd.ID;
            act.info = sd.info;
            act.isPause = sd.isPause;
            act.noBK = sd.noBK;
            act.addHPN = sd.addHPN;
            act.addHPPerc = sd.addHPPerc;
            act.subHPN = sd.subHPN;
            act.attr = sd.attr;
            act.count = sd.count;
            act.damageCoe = sd.damageCoe;
            act.exeRound = sd.exeRound;
            act.finxedPerc = sd.finxedPerc;
            act.fixedNumber = sd.fixedNumber;
            act.isAct = sd.isAct;
            act.isAdd = sd.isAdd;
            act.isAttack = sd.isAttack;
            act.isEnd = sd.isEnd;
            act.isMi = sd.isMi;
            act.round = sd.round;
            act.roundVal = sd.roundVal;
        }
        return act;
    }

    public static SkillAction ConventSkillAction(EnemySkillDescription sd)
    {
        // Same copy for enemy skill descriptions.
        SkillAction act = new SkillAction();
        if (sd != null)
        {
            act.ID = sd.ID;
            act.info = sd.info;
            act.isPause = sd.isPause;
            act.noBK = sd.noBK;
            act.addHPN = sd.addHPN;
            act.addHPPerc = sd.addHPPerc;
            act.subHPN = sd.subHPN;
            act.attr = sd.attr;
            act.count = sd.count;
            act.damageCoe = sd.damageCoe;
            act.exeRound = sd.exeRound;
            act.finxedPerc = sd.finxedPerc;
            act.fixedNumber = sd.fixedNumber;
            act.isAct = sd.isAct;
            act.isAdd = sd.isAdd;
            act.isAttack = sd.isAttack;
            act.isEnd = sd.isEnd;
            act.isMi = sd.isMi;
            act.round = sd.round;
            act.roundVal = sd.roundVal;
        }
        return act;
    }

    public static SkillEntitys ConventSkillEntity(SkillEntity sks)
    {
        // Actions are converted in source order, which decides which action wins each field in
        // ExecuteAttackAction.
        SkillEntitys se = new SkillEntitys();
        se.displayNo = sks.displayNo;
        se.isMain = sks.isMain;
        List<SkillAction> msas = new List<SkillAction>();
        foreach (SkillDescriptionEntity sa in sks.skillactions)
        {
            msas.Add(ConventSkillAction(sa));
        }
        se.skillactions = msas;
        se.skillDesc = sks.skillDesc;
        se.skillID = sks.skillID;
        se.skillName = sks.skillName;
        return se;
    }

    public static SkillEntitys ConventSkillEntity(EnemySkills sks)
    {
        // Enemy variant: displayNo is not copied and stays 0.
        SkillEntitys se = new SkillEntitys();
        se.isMain = sks.isMain;
        List<SkillAction> msas = new List<SkillAction>();
        foreach (EnemySkillDescription sa in sks.skillactions)
        {
            msas.Add(ConventSkillAction(sa));
        }
        se.skillactions = msas;
        se.skillDesc = sks.skillDesc;
        se.skillID = sks.skillID;
        se.skillName = sks.skillName;
        return se;
    }

    public static void ShowSkillTo(Graphic graphic)
    {
        // The popup starts transparent, slides 90 units down while fading in over 0.3 s, holds for
        // 1 s, then moves to 100 units below the start while fading out.
        RectTransform transform = graphic.rectTransform;
        Color color = graphic.color;
        color.a = 0;
        graphic.color = color;

        Sequence seq = DOTween.Sequence();

        Tweener moveIn = transform.DOLocalMoveY((transform.localPosition.y - 90), 0.3f);
        // Both targets come from the starting y before anything moves, so the second move covers
        // only the last 10 units.
        Tweener moveOut = transform.DOLocalMoveY((transform.localPosition.y - 100), 0.3f);

        Tweener fadeIn = graphic.DOColor(new Color(color.r, color.g, color.b, 1f), 0.3f);
        Tweener fadeOut = graphic.DOColor(new Color(color.r, color.g, color.b, 0f), 0.3f);

        seq.Append(moveIn);
        seq.Join(fadeIn);
        seq.AppendInterval(1.0f);
        seq.Append(moveOut);
        seq.Join (fadeOut);
    }

    public static void FlyTo(Graphic graphic)
    {
        // Same pattern as ShowSkillTo, but the popup rises 50 units, then to 100 units above the
        // start, with 0.5 s tweens.
        RectTransform transform = graphic.rectTransform;
        Color color = graphic.color;
        color.a = 0;
        graphic.color = color;

        Sequence seq = DOTween.Sequence();

        Tweener moveIn = transform.DOLocalMoveY((transform.localPosition.y + 50), 0.5f);
        Tweener moveOut = transform.DOLocalMoveY((transform.localPosition.y + 100), 0.5f);

        Tweener fadeIn = graphic.DOColor(new Color(color.r, color.g, color.b, 1f), 0.5f);
        Tweener fadeOut = graphic.DOColor(new Color(color.r, color.g, color.b, 0f), 0.5f);

        seq.Append(moveIn);
        seq.Join(fadeIn);
        seq.AppendInterval(1.0f);
        seq.Append(moveOut);
        seq.Join(fadeOut);
    }

    public static bool SetModelValue(string FieldName, float Value, object obj)
    {
        try
        {
            // Adds Value to a float property by reflection and returns true: ak 40 with Value -5
            // becomes 35. A missing property, or an int one such as level (an int cannot be
            // unboxed as float), throws inside the try and returns false.
            Type ModelType = obj.GetType();
            float n = (float)ModelType.GetProperty(FieldName).GetValue(obj);
            n += Value;
            ModelType.GetProperty(FieldName).SetValue(obj, n);
            return true;
        }
        catch
        {
            return false;
        }
    }
}
