/*
 * Button handler that asks GameScene, if present, to switch to this skin id.
 */
using UnityEngine;

public class SkinButton : MonoBehaviour {

    public string id = "DEFAULT_CAN";

    public void ChangeSkin()
    {
        if (GameScene.instance)
        {
            GameScene.instance.ChangeSkin(id,true);
        }
    }
}
