/*
 * Drives the player's side of a battle. SetPersons binds the enemy and sets up the HP bar and a 0
 * to 100 gauge held in pce.hpN; Attack makes a skill attack when the gauge is full and a plain
 * attack otherwise. Both paths roll a miss on the enemy, then zozExec and, only if that did not
 * raise the damage, bobExec, before EnemyScript.ReceiveDamage. Once the attack animation is nearly
 * done, GoBack returns the player and sets es.isAttack, handing the turn over. ReceiveDamage
 * lowers pce.hp and raises isDead, which MainScript polls.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PlayerScript : PersonObject {
	public bool isAttack;
	public bool isDead;
	public Vector3 srcPos;
	public GameObject target;
	private Animator playerAnimator, enemyAnimator;
	private EnemyScript es;
	public Slider playerSlider,playerSliderN;
	public Text playerHP,playerHPN,playTxt,playBobTxt,playZozTxt,playSkillTxt,playAddHpTxt,playReAddHpTxt;
	private ComboEntity ece, pce;


	/// <summary>
	/// Must run before Attack, since it sets target, es and both entities. The HP bar maximum is
	/// the hp at this moment, and it later clamps all healing.
	/// </summary>
	public void SetPersons (GameObject t0, GameObject t1, ComboEntity ece, ComboEntity pce) {
		target             = t1;
		enemyAnimator      = target.GetComponent<Animator> ();
		srcPos             = transform.position;
		es                 = GameObject.FindGameObjectWithTag ("Enemy").GetComponent<EnemyScript> ();
		this.ece           = ece;
		this.pce           = pce;
		playerSliderN.maxValue = 100f;
		pce.hpN            = pce.initHPN;
		// The gauge starts at initHPN, or full when fullHPN is positive and
		// AttackUtils.random(fullHPN) returns true.
		if (pce.fullHPN > 0 && AttackUtils.random (pce.fullHPN)) pce.hpN = 100f;
		playerHPN.text     = pce.hpN.ToString ();
		playerSliderN.value = pce.hpN;
		playerSlider.maxValue = this.pce.hp;
		playerSlider.value  = this.pce.hp;
		playerHP.text      = this.pce.hp + " / " + playerSlider.maxValue;
	}

	
	
	void Start () {
		playerAnimator = GetComponent<Animator> ();
	}

	public override void Attack () {
		// Regeneration comes before acting: retHp flat plus retHps of the maximum, so 20 and 0.05
		// with a maximum of 1000 heal 70.
		if (pce.retHp > 0f || pce.retHps > 0f) {
			UpdateReHp((int)(pce.retHp + playerSlider.maxValue * pce.retHps));
		}
		
		// The helper's gauge is only reset here; it grows by its hpNAdd after each plain attack.
		if (pce.helpEntity != null && pce.helpEntity.hpN >= 100) {
			Debug.Log("玩家的助战释放技能");
			pce.helpEntity.hpN = 0;
		}
		if (pce.hpN >= 100f) {
			
			DoMAttack (target);

			pce.hpN                = pce.initHPN;
			playerHPN.text       = pce.hpN.ToString ();
			playerSliderN.value = pce.hpN;
		}
		else {
			DoAttack (target);
			if (pce.helpEntity != null) {
				pce.helpEntity.hpN += pce.helpEntity.hpNAdd;
			}
		}
	}
	
	private void DoMAttack(GameObject target) {
		var mse = AttackUtils.getCurrSkillEntity (pce);
		// If no current skill is returned nothing plays and GoBack is never scheduled, so this
		// turn does not set es.isAttack.
		if (mse != null) {
			playerAnimator.Play ("pmattack", 0);
			enemyAnimator.Play ("ehit", 0, 0f);
			playSkillTxt.text    = mse.skillName;
			AttackUtils.ShowSkillTo (playSkillTxt);
			var damage = AttackUtils.playerMAttackAction (mse, pce, ece, this, es);
			var hitdamage = damage;
			var isBob = false;
			var isZoz = false;
			if (AttackUtils.missExec(ece)) {
				es.ShowMiss();
			} else {
				if (pce.zoz > 0f) {
					hitdamage = AttackUtils.zozExec (damage, pce.zoz);
					if (hitdamage > damage) {
						isZoz = true;
					}
				}

				if (!isZoz && pce.bob > 0f) {
					hitdamage = AttackUtils.bobExec (damage, pce.bob);
					if (hitdamage > damage) {
						isBob = true;
					}
				}
				es.ReceiveDamage (hitdamage, isBob, isZoz);
			}

			StartCoroutine (YieldAniFinish (playerAnimator, "Base Layer.pmattack", () => {
				GoBack ();
			}));
		}
	}

	public int UpdateReHp(int val) {
		var d = 0;
		// Heals up to the bar's maximum and returns the amount actually applied: at 950 of 1000, a
		// heal of 80 returns 50 and sets hp to 1000, though the popup still shows +80.
		if (playerSlider.value + val <= playerSlider.maxValue) {
			playerSlider.value += val;
			d                  =  val;
			pce.hp             += val;
		}
		else {
			d                  =  (int)(playerSlider.maxValue - playerSlider.value);
			playerSlider.value = playerSlider.maxValue;
			pce.hp             = playerSlider.maxValue;
		}
		playerHP.text = pce.hp + " / " + playerSlider.maxValue;
			
		playReAddHpTxt.text      = "+" + val;
		playReAddHpTxt.transform.position = transform.position;
		AttackUtils.FlyTo (playReAddHpTxt);
		return d;
	}

	public int UpdateHp (int val) {
		var dificHp = 0;
		if (playerSlider.value + val <= playerSlider.maxValue) {
			playerSlider.value += val;
			dificHp            =  val;
			pce.hp             += val;
		}
		else {
			dificHp            =  (int)(playerSlider.maxValue - playerSlider.value);
			playerSlider.value = playerSlider.maxValue;
			pce.hp             = playerSlider.maxValue;
		}

		playerHP.text = pce.hp + " / " + playerSlider.maxValue;

		playAddHpTxt.text      = "+" + val;
		playAddHpTxt.transform.position = transform.position;
		AttackUtils.FlyTo (playAddHpTxt);

		return dificHp;
	}

	public int AddHPN (int val) {
		// The gauge is clamped to the slider maximum of 100; AddHPN and SubHPN both return 0
		// whatever happens.
		if (playerSliderN.value + val < playerSliderN.maxValue) {
			playerSliderN.value += val;
			pce.hpN             += val;
			playerHPN.text       = pce.hpN.ToString ();
		}
		else {
			playerSliderN.value = playerSliderN.maxValue;
			pce.hpN               = playerSliderN.maxValue;
			playerHPN.text        = pce.hpN.ToString();
		}

		return 0;
	}

	public int SubHPN (int val) {
		if (playerSliderN.value - val <= 0) {
			playerSliderN.value = 0;
			pce.hpN               = 0;
			playerHPN.text        = pce.hpN.ToString();
		}
		else {
			playerSliderN.value -= val;
			pce.hpN             = playerSliderN.value;
			playerHPN.text      = pce.hpN.ToString();
		}

		return 0;
	}

	public void ShowMiss() {
		playAddHpTxt.text = "闪避";
		playAddHpTxt.transform.position = transform.position;
		AttackUtils.FlyTo (playAddHpTxt);
	}

	private void DoAttack (GameObject target) {
		MoveTo (target);

		playerAnimator.Play ("pattack", 0);
		enemyAnimator.Play ("ehit", 0, 0f);
		// Each plain attack adds hpNAdd to the gauge directly, without the clamp AddHPN applies.
		pce.hpN += pce.hpNAdd;
		playerSliderN.value = pce.hpN;
		playerHPN.text      = pce.hpN.ToString ();
		var damage   = AttackUtils.attackAction (pce, ece);
		var hitdamage = damage;
		var isBob   = false;
		var isZoz   = false;
		
		if (AttackUtils.missExec(ece)) {
			es.ShowMiss();
		} else {
			if (pce.zoz > 0f) {
				hitdamage = AttackUtils.zozExec (damage, pce.zoz);
				if (hitdamage > damage) {
					isZoz = true;
				}
			}

			if (!isZoz && pce.bob > 0f) {
				hitdamage = AttackUtils.bobExec (damage, pce.bob);
				if (hitdamage > damage) {
					isBob = true;
				}
			}

			es.ReceiveDamage (hitdamage, isBob, isZoz);

			// Life steal, only on a hit: akrun 0.1 on a 200 hit heals 20 through UpdateHp.
			if (pce.akrun > 0f) {
				var add = (int)(hitdamage * pce.akrun);
				UpdateHp (add);
			}
		}

		StartCoroutine (YieldAniFinish (playerAnimator, "Base Layer.pattack", () => {
			GoBack ();
		}));
	}

	/// <summary>
	/// Checks once per frame whether aniName is playing and at least 90% done, starting a new
	/// coroutine for each further check instead of looping.
	/// </summary>
	public IEnumerator YieldAniFinish (Animator ani, string aniName, UnityEngine.Events.UnityAction action) {
		yield return null;
		var state = ani.GetCurrentAnimatorStateInfo (0);
		if (state.IsName (aniName) && state.normalizedTime >= 0.9f) {
			action.Invoke ();
		}
		else {
			StartCoroutine (YieldAniFinish (ani, aniName, action));
		}
	}

	public override void GoBack () {
		// Moving by the full distance puts the player exactly at srcPos in one step.
		transform.position = Vector3.MoveTowards (transform.position, srcPos, Vector3.Distance (transform.position, srcPos));
		es.isAttack        = true;
		// Any gauge bonus stored in GameData.playerAddHPN is applied and then consumed.
		AddHPN (GameData.Instance.playerAddHPN);
		GameData.Instance.playerAddHPN = 0;
	}

	void Update () {
		
	}

	protected override void MoveTo (GameObject target) {
		Vector3 temp = target.transform.localPosition;
		// The y value comes from GameData using the first eight characters of the target's name in
		// lower case; Substring throws if the name is shorter than eight.
		temp.y = GameData.Instance.SetEnemyLocaY1(target.transform.localPosition.y, target.name.Substring (0, 8).ToLower ());
		
		// Stops 70 units short of the distance to the target's actual position.
		transform.localPosition = Vector3.MoveTowards (transform.localPosition, temp, Vector3.Distance (transform.localPosition, target.transform.localPosition) - 70f);
	}

	public override void ReceiveDamage (int damage, bool isBob, bool isZoz) {
		if (pce.diffKills > 0) {
			// diffKills removes a fraction of incoming damage: 100 with 0.2 becomes 80.
			damage -= (int) (damage * pce.diffKills);
		}
		
		pce.hp -= damage;
		if (isZoz) {
			playZozTxt.text      = "-" + damage + " 致命一击!!";
			playZozTxt.transform.position = transform.position;
			AttackUtils.FlyTo (playZozTxt);
		} else if (isBob) {
			playBobTxt.text      = "-" + damage + " 暴击!";
			playBobTxt.transform.position = transform.position;
			AttackUtils.FlyTo (playBobTxt);
		} else {
			playTxt.text      = "-" + damage;
			playTxt.transform.position = transform.position;
			AttackUtils.FlyTo (playTxt);
		}

		// The slider takes hp before it is floored at 0; isDead is set once hp reaches 0.
		playerSlider.value = pce.hp;
		if (pce.hp < 0) {
			pce.hp = 0;
		}
		playerHP.text = pce.hp + " / " + playerSlider.maxValue;
		if (pce.hp <= 0) {
			isDead = true;
		}
	}
}
