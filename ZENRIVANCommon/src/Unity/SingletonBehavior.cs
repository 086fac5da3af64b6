// Stands in for the maker's ZENRIVAN.Common library (absent): written from the callers in 006 and 007.
using UnityEngine;

namespace ZENRIVAN.Common.Unity
{
    /// <summary>
    /// One live behaviour of type T: the one in the scene, else one made on its own kept object.
    /// </summary>
    public class SingletonBehavior<T> : MonoBehaviour where T : SingletonBehavior<T>
    {
        static readonly object InstanceLock = new object();
        static T _instance;

        public static T Instance
        {
            get
            {
                lock (InstanceLock)
                {
                    // A destroyed instance compares equal to null, so it is replaced.
                    if (_instance == null)
                        _instance = FindObjectOfType<T>();
                    if (_instance == null)
                    {
                        var gameObject = new GameObject(typeof(T).Name);
                        DontDestroyOnLoad(gameObject);
                        _instance = gameObject.AddComponent<T>();
                    }
                    return _instance;
                }
            }
        }
    }
}
