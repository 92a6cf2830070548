/*
 * Runs one turn-based battle between the tagged Player object and an enemy spawned from Resources
 * each time this component is enabled. OnEnable picks the enemy by name, builds ComboEntity stats
 * for both sides and hands them to PlayerScript and EnemyScript through OnStart. Update waits one
 * second, lets the enemy act and then the player, coordinating through the isAttack flags on both
 * scripts, and finally shows a fail or success panel. Timed effects in the two static SkillAction
 * lists are applied at each round start and counted down at each round end, and can stun a side
 * through enemyPause or playerPause.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainScript : MonoBehaviour {
	/// <summary>
	/// Pending timed effects for each side. They are public and static, and OnEnable replaces both
	/// with empty lists at the start of each battle, so nothing carries over between battles.
	/// </summary>
	public static List<SkillAction> playSkillActions;
	public static List<SkillAction> enemySkillActions;
	public Text time;
	/// <summary>
	/// Set when the countdown finishes; it gates the enemy's turn so that turn starts once per
	/// round.
	/// </summary>
	private bool enemyFlag;
	/// <summary>
	/// enemyPause and playerPause are set by isPause effects at round start and cleared when that
	/// effect is processed at round end, so a stun skips that side's turn for one round.
	/// </summary>
	public bool enemyPause = false;
	public bool playerPause = false;
	public Transform SuccessPanel, SuccessPanel1;
	public Transform FailedPanel;
	public Text CurrTxt;
	/// <summary>
	/// totalTime counts whole seconds before the enemy may act, and intervalTime the fraction of
	/// the current second; both start at 1, giving a one-second wait each round.
	/// </summary>
	private float totalTime = 1;
	private float intervalTime = 1;
	/// <summary>
	/// Makes the end-of-battle handling in Update run only once.
	/// </summary>
	private bool isEnd = false;
	private GameObject p;
	private GameObject e;
	public Slider enemySlider;
	public Slider enemySliderN;
	public Slider playerSliderN;
	public Text et;
	public Text enemyTxt;
	public Text enemyBobTxt;
	public Text enemySkillTxt;
	public Text enemyAddHPTxt;
	public Text enemyZozTxt;
	public static int roundCount = 1;

	private PlayerScript ps;
	private EnemyScript es;
	private ComboEntity ece;
	private ComboEntity pce;
	public PlayerDataEntity pdata;
	public GameObject   attackPanel;
	public GameObject   playerPauseImage;
	public GameObject   enemyPauseImage;
	/// <summary>
	/// The player's local position from the first battle; a zero vector means it is not yet
	/// recorded.
	/// </summary>
	private Vector3 playerPos;
	public Text playInfoTxt;

	public Text enemyInfoTxt;

	private void OnEnable () {
		Debug.Log("Enable");
		// On a later enable the player may have been hidden by a loss, so it is shown again.
		if (p != null) {
			p.SetActive(true);
		}
		// Resetting the round count and emptying both effect lists keeps a previous battle's
		// effects from applying to this one.
		roundCount    = 1;
		playSkillActions = new List<SkillAction>();
		enemySkillActions = new List<SkillAction>();
		string enemyName = GameData.Instance.currEnemy;
		GameObject enemyObj = Resources.Load<GameObject>("Prefabs/Enemys/" + enemyName);
		CurrTxt.gameObject.SetActive(false);
		var enemyData = Resources.Load<EnemyData>("Prefabs/EnemyData/" + enemyName);
		// Stats are edited on the value returned by clone(), not on the loaded asset itself.
		enemyData = enemyData.clone();
		GameData.Instance.EditEnemyLevelData(enemyData);
		// Enemy types 1 and 2 replace the default enemy with the entry at adEnemyIndex in
		// currADEnemyData, differing only in which GameData edit they apply; both record the data
		// in currADEnemyDatas and show a counter such as 2 / 5 for index 1 of five.
		if (GameData.Instance.currEnemyType == 1) {
			enemyName = GameData.Instance.currADEnemyData[GameData.Instance.adEnemyIndex];
			enemyObj  = Resources.Load<GameObject>("Prefabs/Enemys/" + enemyName);
			enemyData = Resources.Load<EnemyData>("Prefabs/EnemyData/" + enemyName);
			enemyData = enemyData.clone();
			GameData.Instance.EditADEnemyData(enemyData);
			GameData.Instance.currADEnemyDatas.Add(enemyData);
			CurrTxt.gameObject.SetActive(true);
			CurrTxt.text = (GameData.Instance.adEnemyIndex + 1) + " / " + GameData.Instance.currADEnemyData.Count;
		}
		if (GameData.Instance.currEnemyType == 2) {
			enemyName = GameData.Instance.currADEnemyData[GameData.Instance.adEnemyIndex];
			enemyObj  = Resources.Load<GameObject>("Prefabs/Enemys/" + enemyName);
			enemyData = Resources.Load<EnemyData>("Prefabs/EnemyData/" + enemyName);
			enemyData = enemyData.clone();
			GameData.Instance.EditEnemyData(enemyData);
			GameData.Instance.currADEnemyDatas.Add(enemyData);
			CurrTxt.gameObject.SetActive(true);
			CurrTxt.text = (GameData.Instance.adEnemyIndex + 1) + " / " + GameData.Instance.currADEnemyData.Count;
		}
		
		e = Instantiate (enemyObj);
		p = GameObject.FindGameObjectWithTag("Player");
		// On later battles the player is moved back to the recorded start position; the first
		// battle records it after OnStart below.
		if (playerPos != new Vector3(0,0,0)) {
			p.transform.localPosition = playerPos;
		}
		
		e.transform.SetParent(attackPanel.transform);
		e.tag = "Enemy";
		var localPosition = e.transform.localPosition;
		localPosition.z = 0;
		// Mirrors the player horizontally: a player at local x -300 puts the enemy at x 300, with
		// y supplied by GameData for this enemy name and z flattened to 0.
		localPosition.y = GameData.Instance.SetEnemyLocaY(p.transform.localPosition.y, enemyName);
		localPosition.x = - p.transform.localPosition.x;
		e.transform.localPosition = localPosition;
		e.transform.localScale = e.transform.lossyScale;


		ps = p.GetComponent<PlayerScript>();
		es = e.GetComponent<EnemyScript>();
		// The effect handlers below change these two ComboEntity objects directly.
		ece = AttackUtils.ConventPlayEntity (enemyData);
		pdata = GameData.Instance.GetPlayerData();
		pce = AttackUtils.ConventPlayEntity(pdata);
				
		// OnStart must run after ps, es and both entities are set, since it passes them on;
		// PlayerScript finds the enemy by tag, which is why the tag is set above.
		OnStart (p, e,ece,pce);
		if (playerPos == new Vector3(0,0,0)) {
			playerPos = p.transform.localPosition;
		}
		time.text = "第" + roundCount + "回合";
		playInfoTxt.text = pdata.objName + "  Lv." + pdata.level;
		enemyInfoTxt.text = enemyData.objName + "  Lv." + enemyData.level;
		es.isDead = false;
		ps.isDead = false;
		enemyFlag = false;
		// The enemy always takes the first turn: es.isAttack starts true and ps.isAttack false,
		// and the one-second countdown restarts.
		es.isAttack = true;
		ps.isAttack = false;
		totalTime    = 1;
		intervalTime = 1;
		isEnd        = false;
	}
	
	

	void Start () {
		Debug.Log("Start");
	}

	void OnStart (GameObject p, GameObject e, ComboEntity ece, ComboEntity pce) {
		ps.SetPersons (p, e,ece,pce);
		es.SetPersons (e, p, enemySlider, et, enemyTxt, enemySliderN,ece,pce,enemyBobTxt,enemySkillTxt,enemyAddHPTxt,enemyZozTxt);
	}
	
	
	void Update () {
		if (!es.isDead && !ps.isDead) {
			// Countdown phase. intervalTime keeps its overshoot when it wraps, so with frame
			// deltas of 0.4 s it goes 1, 0.6, 0.2, -0.2 and then 0.8, while totalTime drops from 1
			// to 0.
			if (totalTime > 0 && !enemyFlag) {
				intervalTime -= Time.deltaTime;
				if (intervalTime <= 0) {
					intervalTime += 1;
					totalTime    -= 1;
					
					time.text = "第" + roundCount + "回合";
					// When the countdown reaches 0 the round starts: the enemy is armed and both
					// sides' effects are applied before anyone acts.
					if (totalTime <= 0) {
						enemyFlag   = true;
						es.isAttack = true;
						ExecuteBufferPlayerAction(true);
						ExecuteBufferEnemyAction(true);
					}
				}
			}

			// Enemy phase, entered once per round; totalTime is exactly 0 here because it only
			// moves in whole steps of 1.
			if (enemyFlag && es.isAttack && !ps.isAttack && totalTime == 0) {
				enemyFlag = false;
				if (!enemyPause) {
					es.Attack();
					enemyPauseImage.SetActive(false);
				}
				else {
					Debug.Log($"怪物被晕眩{roundCount}");
					ps.isAttack = true;
					enemyPauseImage.SetActive(true);
				}

				es.isAttack = false;
			}

			// Player phase. Afterwards the round is closed: the countdown is rearmed, both flags
			// cleared, end-of-round effects counted down and roundCount advanced.
			if (ps.isAttack && !es.isAttack && !ps.isDead) {
				if (!playerPause) {
					ps.Attack();
					playerPauseImage.SetActive(false);
				}
				else {
					Debug.Log($"玩家被晕眩{roundCount}");
					playerPauseImage.SetActive(true);
					es.isAttack      = true;
				}

				totalTime    = 1;
				enemyFlag    = false;
				ps.isAttack  = false;
				es.isAttack  = false;
				ExecuteBufferPlayerAction(false);
				ExecuteBufferEnemyAction(false);
				roundCount++;
			}
		}
		else {
			// If both sides are dead, the loss branch wins because ps.isDead is checked first.
			if (!isEnd) {
				isEnd = true;
				if (ps.isDead) {
					p.SetActive(false);
					GameData.Instance.SetDesEnemy(e);
					FailedPanel.gameObject.SetActive(true);
				}
				else if (es.isDead) {
					Destroy(e);
					// For enemy types 1 and 2 the final enemy shows SuccessPanel and earlier ones
					// SuccessPanel1; index 2 of a three-enemy list gives 3 == 3 and so
					// SuccessPanel.
					if (GameData.Instance.currEnemyType >= 1) {
						if (GameData.Instance.adEnemyIndex+1 == GameData.Instance.currADEnemyData.Count) {
							SuccessPanel.gameObject.SetActive(true);
						}
						else {
							SuccessPanel1.gameObject.SetActive(true);
						}
					}
					else {
						SuccessPanel.gameObject.SetActive(true);
					}
				}
			}
		}
	}

	
	/// <summary>
	/// Applies or winds down the player's timed effects on pce. With roundStart true every effect
	/// is applied and marked active; with false each active effect counts down and is undone on its
	/// last round. Ended effects are removed afterwards.
	/// </summary>
	private void ExecuteBufferPlayerAction(bool roundStart) {
		foreach (var b in playSkillActions) {
			if (roundStart) {
				// roundVal doubles as an applied marker: a nonzero value means the change was made
				// in an earlier round, so it is not stacked again.
				switch (b.attr) {
					case "hp":
						if (b.roundVal != 0) {
						} else {
							if(b.fixedNumber > 0f) {
								b.roundVal += b.fixedNumber;
							}
							if(b.finxedPerc > 0f) {
								b.roundVal += pce.hp * b.finxedPerc;
							}
							if(b.isAdd) {
								pce.hp += b.roundVal;
							} else {
								pce.hp -= b.roundVal;
							}
						}
						break;
					case "ak":
						if (b.roundVal != 0) {
						} else {
							// roundVal is the fixed amount plus a fraction of the current stat:
							// fixedNumber 10 and finxedPerc 0.1 with ak 200 give 30, raising ak to
							// 230 for an adding effect.
							if(b.fixedNumber > 0f) {
								b.roundVal += b.fixedNumber;
							}
							if(b.finxedPerc > 0f) {
								b.roundVal += pce.ak * b.finxedPerc;
							}
							if(b.isAdd) {
								pce.ak += b.roundVal;
							} else {
								pce.ak -= b.roundVal;
							}
						}
						break;
					case "bk":
						if (b.roundVal != 0) {
						} else {
							if(b.fixedNumber > 0f) {
								b.roundVal += b.fixedNumber;
							}
							if(b.finxedPerc > 0f) {
								b.roundVal += pce.bk * b.finxedPerc;
							}
							if(b.isAdd) {
								pce.bk += b.roundVal;
							} else {
								pce.bk -= b.roundVal;
							}
						}
						break;
					case "hpN":
						if (b.roundVal != 0) {
						} else {
							if(b.fixedNumber > 0f) {
								b.roundVal += b.fixedNumber;
							}
							if(b.finxedPerc > 0f) {
								b.roundVal += pce.hpN * b.finxedPerc;
							}
							if(b.isAdd) {
								pce.hpN += b.roundVal;
							} else {
								pce.hpN -= b.roundVal;
							}
						}
						break;
					case "akrun":
						if (b.roundVal == 0) {
							if(b.fixedNumber > 0f) {
								b.roundVal += b.fixedNumber;
							}
							if(b.finxedPerc > 0f) {
								// For akrun the percentage is added as it is, not scaled by the
								// current value, so finxedPerc 0.05 adds 0.05.
								b.roundVal += b.finxedPerc;
							}
							if(b.isAdd) {
								pce.akrun += b.roundVal;
							} else {
								pce.akrun -= b.roundVal;
							}
						}
						break;
				}
				b.isAct = true;

				// A stun effect sets playerPause whatever its attr, even for attr values no case
				// handles.
				if (b.isPause) {
					playerPause = true;
				}
			} else {
				// Effects added since the last round start have not been applied yet, so they are
				// skipped here.
				if (!b.isAct) continue;
				
				switch (b.attr) {
					case "hp":
						// exeRound counts remaining rounds: an effect with exeRound 3 is
						// decremented at two round ends and undone at the third, by the opposite
						// of the change it made.
						if (b.exeRound == 1) {
							if (b.isAdd) {
								pce.hp -= b.roundVal;
							}
							else {
								pce.hp += b.roundVal;
							}

							b.isEnd    = true;
							b.roundVal = 0;
						}
						else {
							b.exeRound -= 1;
						}
						break;
					case "ak":
						if (b.exeRound == 1) {
							if (b.isAdd) {
								pce.ak -= b.roundVal;
							}
							else {
								pce.ak += b.roundVal;
							}

							b.isEnd    = true;
							b.roundVal = 0;
						}
						else {
							b.exeRound -= 1;
						}
						break;
					case "bk":
						if (b.exeRound == 1) {
							if (b.isAdd) {
								pce.bk -= b.roundVal;
							}
							else {
								pce.bk += b.roundVal;
							}

							b.isEnd    = true;
							b.roundVal = 0;
						}
						else {
							b.exeRound -= 1;
						}

						break;
					case "hpN":
						// hpN changes are not reversed when the effect ends; only roundVal is
						// cleared and the effect marked ended.
						if (b.exeRound != 1) {
							b.exeRound -= 1;
						} else {
							b.isEnd    = true;
							b.roundVal = 0;
						}

						break;
					case "akrun":
						if (b.exeRound == 1) {
							if (b.isAdd) {
								pce.akrun -= b.roundVal;
							} else {
								pce.akrun += b.roundVal;
							}

							b.isEnd    = true;
							b.roundVal = 0;
						}
						else {
							b.exeRound -= 1;
						}

						break;
				}

				// A stun ends at the first round end after it took hold, whatever exeRound says.
				if (b.isPause) {
					playerPause = false;
					b.isEnd = true;
				}
			}
		}

		// Iterating backwards keeps the remaining indices valid while ended effects are removed.
		for (var i = playSkillActions.Count - 1; i >= 0; i--) {
			if (playSkillActions[i].isEnd) {
				playSkillActions.Remove (playSkillActions [i]);
			}
		}
	}
	
	/// <summary>
	/// Same scheme as ExecuteBufferPlayerAction, applied to ece with enemyPause as the stun flag.
	/// </summary>
	private void ExecuteBufferEnemyAction(bool roundStart) {
		foreach (var b in enemySkillActions) {
			if (roundStart) {
				switch (b.attr) {
					case "hp":
						if (b.roundVal != 0) {
						} else {
							if(b.fixedNumber > 0f) {
								b.roundVal += b.fixedNumber;
							}
							if(b.finxedPerc > 0f) {
								b.roundVal += ece.hp * b.finxedPerc;
							}
							if(b.isAdd) {
								ece.hp += b.roundVal;
							} else {
								ece.hp -= b.roundVal;
							}
						}
						break;
					case "ak":
						if (b.roundVal != 0) {
						} else {
							if(b.fixedNumber > 0f) {
								b.roundVal += b.fixedNumber;
							}
							if(b.finxedPerc > 0f) {
								b.roundVal += ece.ak * b.finxedPerc;
							}
							if(b.isAdd) {
								ece.ak += b.roundVal;
							} else {
								ece.ak -= b.roundVal;
							}
						}
						break;
					case "bk":
						if (b.roundVal != 0) {
						} else {
							if(b.fixedNumber > 0f) {
								b.roundVal += b.fixedNumber;
							}
							if(b.finxedPerc > 0f) {
								b.roundVal += ece.bk * b.finxedPerc;
							}
							if(b.isAdd) {
								ece.bk += b.roundVal;
							} else {
								ece.bk -= b.roundVal;
							}
						}
						break;
					case "hpN":
						if (b.roundVal != 0) {
						} else {
							if(b.fixedNumber > 0f) {
								b.roundVal += b.fixedNumber;
							}
							if(b.finxedPerc > 0f) {
								b.roundVal += ece.hpN * b.finxedPerc;
							}
							if(b.isAdd) {
								ece.hpN += b.roundVal;
							} else {
								ece.hpN -= b.roundVal;
							}
						}
						break;
					case "akrun":
						if (b.roundVal == 0) {
							if(b.fixedNumber > 0f) {
								b.roundVal += b.fixedNumber;
							}
							if(b.finxedPerc > 0f) {
								b.roundVal += b.finxedPerc;
							}
							if(b.isAdd) {
								ece.akrun += b.roundVal;
							} else {
								ece.akrun -= b.roundVal;
							}
						}
						break;
				}
				b.isAct = true;

				if (b.isPause) {
					enemyPause = true;
				}
			} else {
				if (!b.isAct) continue;
				
				switch (b.attr) {
					case "hp":
						if (b.exeRound == 1) {
							if (b.isAdd) {
								ece.hp -= b.roundVal;
							}
							else {
								ece.hp += b.roundVal;
							}

							b.isEnd    = true;
							b.roundVal = 0;
						}
						else {
							b.exeRound -= 1;
						}
						break;
					case "ak":
						if (b.exeRound == 1) {
							if (b.isAdd) {
								ece.ak -= b.roundVal;
							}
							else {
								ece.ak += b.roundVal;
							}

							b.isEnd    = true;
							b.roundVal = 0;
						}
						else {
							b.exeRound -= 1;
						}
						break;
					case "bk":
						if (b.exeRound == 1) {
							if (b.isAdd) {
								ece.bk -= b.roundVal;
							}
							else {
								ece.bk += b.roundVal;
							}

							b.isEnd    = true;
							b.roundVal = 0;
						}
						else {
							b.exeRound -= 1;
						}

						break;
					case "hpN":
						if (b.exeRound != 1) {
							b.exeRound -= 1;
						} else {
							b.isEnd    = true;
							b.roundVal = 0;
						}

						break;
					case "akrun":
						if (b.exeRound == 1) {
							if (b.isAdd) {
								ece.akrun -= b.roundVal;
							} else {
								ece.akrun += b.roundVal;
							}

							b.isEnd    = true;
							b.roundVal = 0;
						}
						else {
							b.exeRound -= 1;
						}

						break;
				}

				if (b.isPause) {
					b.isEnd = true;
					enemyPause = false;
				}
			}
		}

		for (var i = enemySkillActions.Count - 1; i >= 0; i--) {
			if (enemySkillActions[i].isEnd) {
				enemySkillActions.Remove (enemySkillActions [i]);
			}
		}
	}
}
