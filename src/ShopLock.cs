/*
 * Lock overlay that asks GameScene to unlock its id and hides itself only when that succeeds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopLock : MonoBehaviour {

    public string id = "DEFAULT_CAN";
    public SkinButton correspondingSkin;

    public void Unlock()
    {
        if (GameScene.instance && GameScene.instance.UnlockItem(id))
        {
            this.gameObject.SetActive(false);
        }
    }
}
