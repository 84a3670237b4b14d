/*
 * Holds per-level inspector settings: container sprite, time limit, shake cap, safe-shake band and
 * shake threshold.
 */
using UnityEngine;

public class LevelData : MonoBehaviour
{
    public Sprite containerSprite;
    public float time = 60.0f;
    public float maxShakes = 50.0f;

    public float safeShakeMin;
    public float safeShakeMax;
    public float shakeThreshold = 1.0f;
}
