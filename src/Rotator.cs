/*
 * Swings the object's Z rotation between 30 and -30 degrees, one eased second each way, with each
 * tween's completion starting the other so the swing never stops.
 */
using UnityEngine;

public class Rotator : MonoBehaviour {
	// Use this for initialization
	void Start () {
        RotateTo();
    }
	
    void RotateTo()
    {
        LeanTween.rotateZ(gameObject, 30, 1.0f).setOnComplete(RotateFrom).setEase(LeanTweenType.easeInOutCubic);
    }

    void RotateFrom()
    {
        LeanTween.rotateZ(gameObject, -30, 1.0f).setOnComplete(RotateTo).setEase(LeanTweenType.easeInOutCubic);
    }
}
