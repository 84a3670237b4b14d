/*
 * Passes its stored index, with true, to GameScene's FinishUnlockItem when triggered.
 */
using UnityEngine;

public class Unlocker : MonoBehaviour {

    public string id;
    public int index;

    public void Unlock()
    {
        if (GameScene.instance)
        {
            GameScene.instance.FinishUnlockItem(index,true);
        }
    }
}
