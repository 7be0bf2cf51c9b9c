using UnityEngine;

namespace Inherits
{    
    /// <summary>
    /// _instance is set only by the Instance getter, so a T placed in a scene is never returned.
    /// The created object survives scene loads.
    /// </summary>
    public abstract class SingletonObject<T> : MonoBehaviour 
        where T: MonoBehaviour
    {
        private static T _instance;
         
        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Awake runs on activation, after _instance is set, so an Awake that reaches
                    // Instance gets this object instead of making another.
                    var singleton = new GameObject("(singleton) " + typeof(T));
                    singleton.SetActive(false);
                    _instance = singleton.AddComponent<T>();
                    DontDestroyOnLoad(_instance);
                    singleton.SetActive(true);
                }
        
                return _instance;
            }
        }
    }
}
