using UnityEngine;

/// <summary>
/// Gives the scene's one T, creating a GameObject named after T with the component when there is none.
/// </summary>
public static class ZSingleton<T> where T : MonoBehaviour
{
    static T s_instance;

    public static T Instance
    {
        get
        {
            if (!s_instance)
                s_instance = Object.FindObjectOfType<T>();

            if (!s_instance)
                s_instance = new GameObject(typeof(T).Name).AddComponent<T>();

            return s_instance;
        }
    }
}
