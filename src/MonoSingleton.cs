using UnityEngine;

/// <summary>
/// instance is the scene's object of T, or, where the scene has none, one put on a new GameObject.
/// A destroyed instance compares equal to null, so the next scene's object is found again.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T _instance;

    public static T instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return _instance;
        }
    }
}
