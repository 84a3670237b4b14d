using UnityEngine;

/// <summary>
/// A can skin sold in the shop, with the stats that it gives the can.
/// </summary>
[System.Serializable]
public class ShakeSkin
{
    public string id;
    public string name;
    public Sprite image;
    public bool locked;
    public bool isACan = true;
    public ShakeStats stats = new ShakeStats();
}
