/*
 * MonoBehaviour that holds an NPC's numeric ID and display name.
 */
using UnityEngine;

//NPC商店相关数据
public class NPC : MonoBehaviour {

	//npcID
	public int npcID
	{
		get;
		set;
	}

	//NPC的名称
	public string npcName
	{
		get;
		set;
	}
}
