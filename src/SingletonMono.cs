/*
 * Gives each subclass T one shared instance: on first access Instance takes one from the scene or
 * creates a GameObject for it, and Awake keeps the first registered instance alive across scene
 * loads while destroying later ones.
 */
using UnityEngine;

public class SingletonMono<T> : MonoBehaviour where T : SingletonMono<T>
{
    static T m_instance;

    public static T Instance
    {
        get
        {
            if (m_instance == null)
            {
                var instances = FindObjectsOfType<T>();
                if (instances.Length > 0)
                {
                    m_instance = instances[0];

                    // Keeps the first object found and destroys the whole GameObjects of the rest,
                    // including any other components on them.
                    if (instances.Length > 1)
                    {
                        Debug.LogWarningFormat(
                            "[{0}]: More then one instance of the singleton found in scene. Destroying extra instances.",
                            typeof(T).Name
                        );
                        for (int i = 1; i < instances.Length; i++)
                        {
                            Destroy(instances[i].gameObject);
                        }
                    }
                }
                else
                {
                    // The new GameObject is named after T; AddComponent runs Awake at once, which
                    // registers it before the assignment below.
                    var go = new GameObject(typeof(T).Name);
                    m_instance = go.AddComponent<T>();
                }
            }

            return m_instance;
        }
    }

    /// <summary>
    /// Subclasses that override Awake must call base.Awake, or they skip registration and the
    /// duplicate check.
    /// </summary>
    protected virtual void Awake()
    {
        if (m_instance == null)
        {
            m_instance = this as T;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
