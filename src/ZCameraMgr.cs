/*
 * Jiggles the main camera by a random offset each frame around the position it had when a shake
 * began, until a deadline passes, then puts it back there. Calling DoShake during a shake only
 * pushes the deadline out, so the rest position is captured once per shake.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Shakes the main camera for a moment, then puts it back where it was.
/// </summary>
public class ZCameraMgr : MonoBehaviour
{
    public static ZCameraMgr instance;

    public float m_shakeTime = 0.2f;
    public float m_shakeAmount = 0.1f;

    private Vector3 m_restPosition;
    private float m_shakeUntil;
    private bool m_shaking;

    void Awake()
    {
        instance = this;
    }

    public void DoShake()
    {
        m_shakeUntil = Time.time + m_shakeTime;

        // A second coroutine would capture the already jiggled position as rest and leave the
        // camera displaced afterwards.
        if (!m_shaking)
        {
            m_shaking = true;
            m_restPosition = Camera.main.transform.position;
            StartCoroutine(ShakeRoutine());
        }
    }

    IEnumerator ShakeRoutine()
    {
        Transform camera = Camera.main.transform;

        while (Time.time < m_shakeUntil)
        {
            camera.position = m_restPosition + new Vector3(Random.Range(-m_shakeAmount, m_shakeAmount), Random.Range(-m_shakeAmount, m_shakeAmount), 0);
            yield return null;
        }

        camera.position = m_restPosition;
        m_shaking = false;
    }
}
