/*
 * Inspector-filled player objects, stat objects and prices, grouped in three slots by default.
 */
using UnityEngine;

[System.Serializable]
public class playerSetting
{
    public GameObject[] player;
    public GameObject[] stats;
    public int[] prices;
}

public class InAppPlyersData : MonoBehaviour
{
    public playerSetting[] playerData = new playerSetting[3];
}
