using UnityEngine;

namespace Inherits
{    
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
                    _instance = new GameObject("(singleton) " + typeof(T)).AddComponent<T>();
                    DontDestroyOnLoad(_instance);
                }
        
                return _instance;
            }
        }
    }
}
