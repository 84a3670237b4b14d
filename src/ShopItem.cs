/// <summary>
/// An entry of GameScene's legacy shop list; it holds nothing yet.
/// </summary>
[System.Serializable]
public class ShopItem
{
}
