/*
 * Drives one enemy in battle. It keeps its own ComboEntity and the opponent's, mirrors hp and hpN
 * onto two sliders, and shows damage, heal and dodge popups. SetPersons must run before Start,
 * which reads the enemy and target objects and finds the PlayerScript tagged Player. Attack uses a
 * skill once hpN reaches 100 and a normal attack otherwise. Both paths roll the opponent's miss,
 * then zoz and bob, and pass the result to PlayerScript.ReceiveDamage. Once the attack animation
 * passes 82%, GoBack returns the enemy, sets PlayerScript.isAttack and applies the stored hpN
 * bonus.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 怪物列表
/// 每一层有怪物1-2只，必须有一只带主动技
/// 
/// 攻击模式
/// 
/// 普通攻击
/// 必杀技攻击
/// 技能攻击
/// BOSS技能攻击
/// 
/// 
/// 1.根据玩家选择的章节生成对应的怪物
/// 2.怪物攻击分为普通攻击，必杀技攻击，自身技能攻击，助战技能攻击
/// 3.怪物技能一次产生 一次触发，攻击技能直接攻击，附属技能带一个攻击，
/// 藏污纳垢proint。win 随机赋予技能，添加技能时或换卡池时刷新技能
/// 
/// 战斗开始 加载怪物区域，生成怪物，角色移动到战斗位置。
/// 怪物刷新，掉血，移动特效，
/// （红怪，2个怪物（一个带主动，一个带助战），行动时怪物靠近再攻击，
/// 血量0，则加载回合变更,又有一个新的怪物，下一次为上一包还没死的怪物）
/// 
/// 角色攻击时默认采用2-1牌卡，随机招式，其余牌卡进入冷却时间。
/// 角色血量不足时转换牌卡，冷却时间过后刷新。
/// 怪物仅攻击。
/// 
/// 3.角色 点亮技能图标进入随机攻击
/// </summary>

/// <summary>
/// 敌方
/// </summary>
///
public class EnemyScript : PersonObject
{
    public bool isAttack;
    /// <summary>
    /// Set by ReceiveDamage once hp reaches 0; nothing here clears it.
    /// </summary>
    public bool isDead;
    public Vector3 srcPos;
    public GameObject enemy;
    public GameObject target;
    private Slider enemySlider;
    private Slider enemySliderN;
    private Text enemyHP;
    private Text enemyTxt;
    private Text enemyBobTxt;
    private Text enemyZozTxt;
    private Text enemySkillTxt;
    private Text enemyAddHPTxt;

    /// <summary>
    /// Found by tag in Start and null until then.
    /// </summary>
    private PlayerScript ps;

    public Animator enemyAnimator;
    public Animator playerAnimator;

    /// <summary>
    /// ece is the entity this script damages, heals and charges. pce is the opposing one, read for
    /// its miss, bk and hp.
    /// </summary>
    ComboEntity ece, pce;

    public void SetPersons
        (GameObject t0,
        GameObject t1,
        Slider pslider,
        Text t,
        Text eTxt,
        Slider esn,
        ComboEntity ece,
        ComboEntity pce, Text enemyBobTxt, Text enemySkillTxt, Text enemyAddHPTxt, Text enemyZozTxt)
    {
        enemy = t0;
        target = t1;

        // GoBack returns this object to this position.
        srcPos = enemy.transform.position;

        enemySlider = pslider;
        enemyHP = t;
        enemyTxt = eTxt;
        this.enemyBobTxt = enemyBobTxt;
        enemySliderN = esn;

        this.ece = ece;
        this.pce = pce;

        this.enemySkillTxt = enemySkillTxt;
        this.enemyAddHPTxt = enemyAddHPTxt;
        this.enemyZozTxt = enemyZozTxt;

        //初始化HPN
        ece.hpN = ece.initHPN;
        //fullHPN为角色设置开局满蓝概率
        if (ece.fullHPN > 0 && AttackUtils.random(ece.fullHPN))
        {
            ece.hpN = 100;
        }
        // hpN uses a fixed 0–100 scale. The hp slider's max is the hp at setup, so later heals
        // cannot exceed it.
        enemySliderN.maxValue = 100;
        enemySliderN.value = ece.hpN;

        enemySlider.maxValue = this.ece.hp;
        enemySlider.value = this.ece.hp;
        enemyHP.text = this.ece.hp + " / " + enemySlider.maxValue;
    }

    private void Start()
    {
        enemyAnimator = enemy.GetComponent<Animator>();
        playerAnimator = target.GetComponent<Animator>();
        ps = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerScript>();
    }

    public override void Attack()
    {
        // A helper at 100 hpN only logs a message and drops back to 0. Helpers gain hpNAdd on each
        // normal attack below.
        if(ece.helpEntity!=null && ece.helpEntity.hpN >= 100)
        {
            Debug.Log("怪物的助战释放技能");
            ece.helpEntity.hpN = 0;
        }
        // hpN resets after the skill, including after a fallback normal attack. A bonus stored by
        // the skill is applied later in GoBack, so it survives this reset.
        if (ece.hpN >= 100)
        {
            DoMAttack(target);
            ece.hpN = 0;
        }
        else
        {
            DoAttack(target);
            if (ece.helpEntity != null)
            {
                ece.helpEntity.hpN += ece.helpEntity.hpNAdd;
            }
            
        }
    }

    private void DoMAttack(GameObject target)
    {
        // With no skills this falls back to a normal attack.
        SkillEntitys se = AttackUtils.getCurrSkillEntity(ece);
        if (se != null)
        {
            enemyAnimator.Play("emattack", 0);
            playerAnimator.Play("phit", 0, 0);
            enemySkillTxt.text = se.skillName;
            AttackUtils.ShowSkillTo(enemySkillTxt);
            // The skill resolves first, so queued actions, heals and hpN effects happen even if
            // the player then dodges the returned damage.
            int damage = AttackUtils.enemyMAttackAction(se, ece, pce, this, ps);
            int attack = damage;
            bool isBob = false, isZoz = false;
            if (AttackUtils.missExec(pce))
            {
                ps.ShowMiss();
            }
            else
            {
                // zoz is rolled first and bob only when zoz did not fire, so a hit is never both:
                // 30 becomes 90 on zoz or 60 on bob.
                if (ece.zoz > 0)
                {
                    //致命一击
                    attack = AttackUtils.zozExec(damage, ece.zoz);
                    if (attack > damage)
                    {
                        isZoz = true;
                    }
                }
                if (!isZoz && ece.bob > 0)
                {
                    //暴击
                    attack = AttackUtils.bobExec(damage, ece.bob);
                    if (attack > damage)
                    {
                        isBob = true;
                    }
                }
                ps.ReceiveDamage(attack, isBob, isZoz);
                // Lifesteal happens only on the skill path: 60 damage with akrun 0.15 heals 9.
                if (ece.akrun > 0)
                {
                    //攻击吸血
                    int stolenHp = (int)(attack * ece.akrun);
                    UpdateHp(stolenHp);
                }
            }

            StartCoroutine(YieldAniFinish(enemyAnimator, "Base Layer.emattack", () =>
            {
                GoBack();
            }));
        }
        else
        {
            //普通攻击
            DoAttack(target);
        }
    }

    public void ShowMiss()
    {
        // Reuses the heal popup text for the dodge label at this enemy's position.
        enemyAddHPTxt.text = "闪避";
        enemyAddHPTxt.transform.position = this.transform.position;
        AttackUtils.FlyTo(enemyAddHPTxt);
    }

    public int AddHPN(int val)
    {
        // The slider and ece.hpN are kept equal and capped at the slider max of 100; the return
        // value is always 0.
        if ((enemySliderN.value + val) < enemySliderN.maxValue)
        {
            enemySliderN.value += val;
            ece.hpN += val;
        }
        else
        {
            enemySliderN.value = enemySliderN.maxValue;
            ece.hpN = enemySliderN.maxValue;
        }
        return 0;
    }

    public int SubHPN(int val)
    {
        // Floors at 0: hpN 30 minus 50 gives 0.
        if (enemySliderN.value - val <= 0)
        {
            enemySliderN.value = 0;
            ece.hpN = 0;
        }
        else
        {
            enemySliderN.value -= val;
            ece.hpN = enemySliderN.value;
        }
        return 0;
    }

    public int UpdateHp(int val)
    {
        int sub = 0;
        // The cap is checked against the slider, and the amount actually applied is returned. With
        // the slider at 100 of 120, val 30 applies and returns 20, while the popup still shows
        // +30.
        if (enemySlider.value + val < enemySlider.maxValue)
        {
            enemySlider.value += val;
            sub = val;
            ece.hp += val;
        }
        else
        {
            sub = (int)(enemySlider.maxValue - enemySlider.value);
            enemySlider.value = enemySlider.maxValue;
            ece.hp = enemySlider.maxValue;
        }
        enemyHP.text = ece.hp + " / " + enemySlider.maxValue;
        enemyAddHPTxt.text = "+" + val;
        enemyAddHPTxt.transform.position = this.transform.position;
        AttackUtils.FlyTo(enemyAddHPTxt);
        return sub;
    }

    private void DoAttack(GameObject target)
    {
        MoveTo(target);
        enemyAnimator.Play("eattack", 0);
        playerAnimator.Play("phit", 0, 0);
        //怪物能量增加
        ece.hpN += ece.hpNAdd;
        // The slider clamps to 0–100, but ece.hpN itself can rise past 100; Attack only checks for
        // at least 100.
        enemySliderN.value = ece.hpN;
        // Normal damage includes level and the 0.9–1.1 roll, unlike skill damage.
        int attack = AttackUtils.attackAction(ece, pce);
        int damage = attack;
        bool isBob = false, isZoz = false;
        if (AttackUtils.missExec(pce))
        {
            ps.ShowMiss();
        }
        else
        {
            if (ece.zoz > 0)
            {
                //致命一击
                damage = AttackUtils.zozExec(attack, ece.zoz);
                if (damage > attack)
                {
                    isZoz = true;
                }
            }
            if (!isZoz && ece.bob > 0)
            {
                //暴击
                damage = AttackUtils.bobExec(attack, ece.bob);
                if (damage > attack)
                {
                    isBob = true;
                }
            }
            ps.ReceiveDamage(damage, isBob, isZoz);
        }

        StartCoroutine(YieldAniFinish(enemyAnimator, "Base Layer.eattack", () =>
        {
            GoBack();
        }));        
    }

    //enumerator循环 特定条件下终止
    public IEnumerator YieldAniFinish(Animator ani, string aniName, UnityAction action)
    {
        // Waits one frame, then checks layer 0. Until the named state passes 82% of its normalized
        // time, a fresh copy starts for the next frame, so the callback runs once.
        yield return null;
        AnimatorStateInfo stateInfo = ani.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.IsName(aniName) && stateInfo.normalizedTime >= 0.82)
        {
            //执行回调
            action.Invoke();
        }
        else
        {
            StartCoroutine(YieldAniFinish(ani, aniName, action));
        }
    }

    protected override void MoveTo(GameObject target)
    {
        // Steps toward the target in a single call and stops 70 units short of the distance to the
        // target's local position: from 300 away it moves 230.
        Vector3 targetPos = target.transform.localPosition;
        // The key is the first 8 characters of enemy.name in lower case, so the name needs at
        // least 8 characters.
        targetPos.y = GameData.Instance.SetEnemyLocaY(target.transform.localPosition.y, enemy.name.Substring(0, 8).ToLower());


        //第3个参数是距离,当距离大于多少时不移动了（防止目标物体变换位置，引起游戏逻辑上的bug）
        this.transform.localPosition = Vector3.MoveTowards
            (this.transform.localPosition,
            (targetPos),
            Vector3.Distance(this.transform.localPosition, target.transform.localPosition) - 70
            );
    }

    public override void GoBack()
    {
        // maxDistanceDelta equals the full distance, so the enemy snaps straight back to srcPos.
        transform.position = Vector3.MoveTowards(transform.position, srcPos, Vector3.Distance(transform.position, srcPos));
        ps.isAttack = true;
        // The stored hpN bonus is applied once and cleared; the hpN slider is not refreshed here.
        ece.hpN += GameData.Instance.enemyAddHPN;
        GameData.Instance.enemyAddHPN = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void ReceiveDamage(int damage, bool isbob, bool isZoz)
    {
        // diffKills cuts damage by that fraction, truncated: 50 with 0.2 becomes 40, and the popup
        // shows the reduced amount.
        if (ece.diffKills > 0)
        {
            //减伤
            damage -= (int)(damage * ece.diffKills);
        }
        ece.hp -= damage;
        // Only one popup is shown: zoz takes priority over bob, otherwise the plain one.
        if (isZoz)
        {
            enemyZozTxt.text = "-" + damage + " 致命一击!!";
            enemyZozTxt.transform.position = this.transform.position;
            AttackUtils.FlyTo(enemyZozTxt);
        }
        else if (isbob)
        {
            enemyBobTxt.text = "-" + damage + " 暴击!";
            enemyBobTxt.transform.position = this.transform.position;
            AttackUtils.FlyTo(enemyBobTxt);
        }
        else
        {
            enemyTxt.text = "-" + damage;
            enemyTxt.transform.position = this.transform.position;
            AttackUtils.FlyTo(enemyTxt);
        }
        // The slider is set before hp is clamped to 0; the slider clamps a negative value itself.
        enemySlider.value = ece.hp;
        if (ece.hp < 0)
        {
            ece.hp = 0;
        }
        enemyHP.text = ece.hp + " / " + enemySlider.maxValue;
        if (ece.hp <= 0)
        {
            isDead = true;
        }
    }
}
