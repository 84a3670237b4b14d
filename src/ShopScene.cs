using UnityEngine;

public enum SHOP_TYPE
{
    IAP
}

/// <summary>
/// The legacy shop panel that GameScene slides in and out.
/// </summary>
public class ShopScene : MonoBehaviour
{
    public static ShopScene instance;

    private SHOP_TYPE m_shopType;

    void Awake()
    {
        instance = this;
    }

    public void ChangeMode(SHOP_TYPE type)
    {
        m_shopType = type;
    }

    public SHOP_TYPE GetShopType()
    {
        return m_shopType;
    }

    /// <summary>
    /// Shows the panel; after a purchase it tells whether a character or a ball was bought.
    /// </summary>
    public void SetupScene(bool afterPurchase, bool characterBought)
    {
        gameObject.SetActive(true);

        if (afterPurchase)
            Debug.Log(characterBought ? "Shop: character bought" : "Shop: ball bought");
    }

    public void Back()
    {
        gameObject.SetActive(false);
    }
}
