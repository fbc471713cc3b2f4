// Stand-in base for the six ad scripts: no ad network exists here, so no ad ever shows.
using UnityEngine;

/// <summary>
/// One instance of each ad script, kept across scenes; later copies are destroyed.
/// </summary>
public abstract class AdStandIn<T> : MonoBehaviour where T : AdStandIn<T>
{
    public static T instance;

    void Awake()
    {
        MakeSingleton();
    }

    void MakeSingleton()
    {
        if (instance == null)
        {
            instance = (T)this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
