using System;
using UnityEngine;

namespace Game.Core.Extension
{
    public static class GameObjectExtension
    {
        /// <summary>
        /// The T on the GameObject, added when it has none.
        /// </summary>
        public static T GetAddComponent<T>(this GameObject go) where T : Component
        {
            T component = go.GetComponent<T>();
            if (component == null)
            {
                component = go.AddComponent<T>();
            }
            return component;
        }

        /// <summary>
        /// The T on the component's GameObject, added when it has none.
        /// </summary>
        public static T GetAddComponent<T>(this Component component) where T : Component
        {
            return component.gameObject.GetAddComponent<T>();
        }

        public static Component GetAddComponent(this GameObject go, Type type)
        {
            Component component = go.GetComponent(type);
            if (component == null)
            {
                component = go.AddComponent(type);
            }
            return component;
        }
    }
}
