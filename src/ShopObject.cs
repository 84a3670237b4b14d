/*
 * Displays one shop entry. MakeEntry fills in the id, index, image, name and locked state, and
 * Start sets the price text from GameScene's m_coinsNeeded. The button methods pass the stored id
 * to GameScene to unlock or equip the item. Locked entries hide the image, show lockObject and use
 * a white background, while unlocked ones use the same green tint that UpdateUnlocked applies.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopObject : MonoBehaviour
{
    public string id;
    public int index;
    public Image shopObjImage;
    public Text shopObjName;
    public Image shopObjBackground;
    public GameObject lockObject;
    public Text price;

    public void Start()
    {
        UpdatePrice();
    }

    public void UpdatePrice()
    {
        price.text = GameScene.instance.m_coinsNeeded.ToString();
    }

    public void UpdatePrice(string newPrice)
    {
        price.text = newPrice;
    }

    public void Unlock()
    {
        // The result is ignored; the unlocked look is applied only through UpdateUnlocked.
        if (GameScene.instance && GameScene.instance.UnlockItem(id))
        {
        }
    }

    public void UpdateUnlocked()
    {
        shopObjImage.gameObject.SetActive(true);
        lockObject.SetActive(false);
        shopObjBackground.color = new Color(0.25f,1.0f,0.75f);
    }

    public void ChangeSkin()
    {
        if(GameScene.instance)
        {
            GameScene.instance.ChangeSkin(id,true);
        }
    }

    public void MakeEntry(string newId, int newIndex, Sprite newImg, bool locked, string name)
    {
        id = newId;
        index = newIndex;
        shopObjImage.sprite = newImg;
        lockObject.SetActive(locked);
        shopObjName.text = name;
        shopObjImage.gameObject.SetActive(!locked);
        if (locked)
        {
            shopObjBackground.color = Color.white;
        }
        else
        {
            shopObjBackground.color = new Color(0.25f, 1.0f, 0.75f);
        }
    }
}
