/*
 * Serializable holder for one GameObject reference, set by its constructor.
 */
using System;
using UnityEngine;

[Serializable]
public class GuideUIList
{
    public GameObject go;
    public GuideUIList(GameObject go)
    {
        this.go = go;
    }
}
