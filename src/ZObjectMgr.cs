using UnityEngine;

/// <summary>
/// Holds the level's objects as its children, so that a new level can put them all away.
/// </summary>
public class ZObjectMgr : MonoBehaviour
{
    public void ResetAll()
    {
        foreach (Transform child in transform)
            child.gameObject.SetActive(false);
    }
}
