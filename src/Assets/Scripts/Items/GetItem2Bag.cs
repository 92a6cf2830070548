/*
 * Adds the item with the set ID and level to the player's bag through GameData.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetItem2Bag : MonoBehaviour
{
    public int itemID;
    public int itemlevel;
    public void GetItem()
    {
        GameData.Instance.GetItem2Bag(itemID,itemlevel);
    }

}
