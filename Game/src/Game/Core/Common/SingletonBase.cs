using UnityEngine;

namespace Game.Core.Common
{
    /// <summary>
    /// One shared component of type T. Instance finds a T already in the scenes first (a scene can
    /// author it with its serialized fields, as the init scene does for SceneGlobal); only when none
    /// exists it makes a new GameObject, kept across scene loads, holding a fresh T.
    /// </summary>
    public class SingletonBase<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                // A destroyed instance compares equal to null, so it is looked up again.
                if (_instance == null)
                {
                    _instance = FindObjectOfType(typeof(T)) as T;
                    if (_instance == null)
                    {
                        GameObject go = new GameObject(typeof(T).Name);
                        DontDestroyOnLoad(go);
                        _instance = go.AddComponent<T>();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Makes sure the singleton exists without using it.
        /// </summary>
        public static void Touch()
        {
            T instance = Instance;
        }

        /// <summary>
        /// The component U on the singleton's GameObject, added there when missing.
        /// </summary>
        public static U Instances<U>() where U : Component
        {
            GameObject go = Instance.gameObject;
            U component = go.GetComponent<U>();
            if (component == null)
            {
                component = go.AddComponent<U>();
            }
            return component;
        }
    }
}
