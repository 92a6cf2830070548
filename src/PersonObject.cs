/*
 * Abstract battle participant base; PlayerScript implements its move, attack, return and damage
 * members.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

public abstract class PersonObject : BaseObject {
    protected abstract void MoveTo (GameObject target);
    public abstract void Attack ();
    public abstract void GoBack ();

    public abstract void ReceiveDamage (int hitdamage, bool isBob, bool isZoz);
  }
