/*
 * Generic base that gives a class T a single instance kept across scene loads. Instance finds the
 * object by search if it is read before any Awake has registered one. Awake keeps the first
 * instance and destroys the GameObject of any later copy.
 */
using UnityEngine;

public class SingletonTemplate<T> : MonoBehaviour where T : Object {
    private static T m_Instance;
    public static T Instance {
        get {
            if (m_Instance == null) {
                m_Instance = FindObjectOfType<T>();
                DontDestroyOnLoad(m_Instance);
            }

            return m_Instance;
        }
    }
    void Awake() {
        InitSingleton();
    }

    protected void InitSingleton() {
        if (m_Instance == null) {
            // T is meant to be the deriving class itself. Otherwise the cast yields null and
            // nothing gets registered.
            m_Instance = this as T;
            DontDestroyOnLoad(this);
        } else {
            if (this != m_Instance) {
                Destroy(this.gameObject);
            }
        }
    }

}
