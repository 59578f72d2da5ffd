using UnityEngine;

/// <summary>
/// One live instance of T, read through Me. Until a subclass sets Me, or after that object is
/// destroyed, Me finds the instance in the scene.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T me;

    public static T Me
    {
        get
        {
            if (me == null)
            {
                me = Object.FindObjectOfType<T>();
            }
            return me;
        }
        protected set
        {
            me = value;
        }
    }
}

/// <summary>
/// As Singleton, but creates a GameObject holding T when none exists and keeps it across scenes.
/// </summary>
public class SingletonAuto<T> : Singleton<T> where T : MonoBehaviour
{
    public static new T Me
    {
        get
        {
            if (Singleton<T>.Me == null)
            {
                Singleton<T>.Me = new GameObject(typeof(T).Name).AddComponent<T>();
                DontDestroyOnLoad(Singleton<T>.Me.gameObject);
            }
            return Singleton<T>.Me;
        }
    }
}
