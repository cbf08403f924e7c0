using UnityEngine;

/// <summary>
/// The data of one gun, set on its prefab: its index in the save, name, damage, hit points, price
/// in money and the gold prices of its five skins.
/// </summary>
public class Gun_Controller : MonoBehaviour
{
    public int ID;
    public string gName;
    public float dmg;
    public float hp;
    public int price;
    public int[] skinPrices = new int[5];
}
