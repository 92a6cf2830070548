/*
 * One timed skill effect. MainScript's effect handlers read attr, isAdd, fixedNumber, finxedPerc,
 * exeRound and isPause, and keep per-effect state in roundVal (nonzero once applied), isAct and
 * isEnd.
 */
using UnityEngine;
using System;

[Serializable]
public class SkillAction {
		public int ID { get; set; }
		public string info { get; set; }
		
		
		public bool isAttack { get; set; }
		
		public float addHPPerc;
		
		public bool isMi { get; set; }
		
		public bool isAdd { get; set; }
		
		public string attr { get; set; }
		
		public int round { get; set; }
		
		public int exeRound { get; set; }
		
		public  int count { get; set; }
		
		public float fixedNumber { get; set; }
		
		public  float finxedPerc { get; set; }
		
		public float damageCoe { get; set; }
		
		public float roundVal { get; set; }
		
		public bool isEnd { get; set; }
		
		public float noBK;
		
		public int addHPN;
		
		public int subHPN;

		public bool isAct { get; set; }
		
		public bool isPause;
		
	}
