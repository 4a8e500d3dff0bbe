using UnityEngine;

/// <summary>
/// One instance per T, cached; looked up again with FindObjectOfType when none or destroyed.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _instance;

    public static T Instance
    {
        get
        {
            // Unity's == : a destroyed instance (unloaded scene) counts as null.
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
            }
            return _instance;
        }
    }

    public virtual void Awake()
    {
        _instance = this as T;
    }
}
