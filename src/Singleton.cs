/*
 * Lazy per-type singleton: Instance returns the cached component, otherwise finds one in the
 * scene, otherwise creates a new GameObject carrying it.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Component
{
    protected static T _instance;
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    GameObject obj = new GameObject();
                    _instance = obj.AddComponent<T>();
                }
            }
            return _instance;
        }
    }
    protected virtual void Awake()
    {
        if (!Application.isPlaying)
            return;
        // In play mode each Awake overwrites the cached instance, so the latest object to wake
        // wins.
        _instance = this as T;
    }
}
