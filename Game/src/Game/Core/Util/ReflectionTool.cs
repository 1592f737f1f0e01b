/*
 * Reads fields of a type through reflection. One path returns the values of static fields whose
 * declared type is exactly T; the other pairs fields with each matching custom attribute. Both go
 * through GetFields, which applies the caller's binding flags and an optional filter.
 */
namespace Game.Core.Util
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;

    using Game.Form;

    /// <summary>
    /// Pairs a field with one attribute instance found on it.
    /// </summary>
    public sealed class FieldAttributeInfo
    {
        public FieldAttributeInfo(FieldInfo field, System.Attribute attr)
        {
            Field = field;
            Attr = attr;
        }

        public FieldInfo Field { get; private set; }
        public System.Attribute Attr { get; private set; }
    }

    public static class ReflectionUtil
    {
        public static T[] GetPublicConstOrStaticReadOnlyFieldValues<T>(Type sourceClass)
        {
            // FlattenHierarchy also includes public static fields declared on base classes; the
            // filter keeps consts (IsLiteral) and readonly fields (IsInitOnly).
            BindingFlags flags = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;
            return GetFieldValues<T>(sourceClass, flags, fi => fi.IsLiteral || fi.IsInitOnly);
        }

        public static T[] GetFieldValues<T>(Type sourceClass, BindingFlags flags, Func<FieldInfo, bool> filter = null)
        {
            // The type test is exact, so fields declared as a subclass or interface of T are left
            // out.
            FieldInfo[] tmp = GetFields(sourceClass, flags, fi => fi.FieldType == typeof(T) && (filter == null || filter(fi)));
            T[] values = new T[tmp.Length];
            for (int i = 0; i < values.Length; i++)
            {
                // GetValue is called with a null target, so the flags must select static fields
                // only.
                values[i] = (T)tmp[i].GetValue(null);
            }
            return values;
        }

		public static FieldAttributeInfo[] GetFieldAttributes<T>(Type sourceClass, BindingFlags flags, Func<FieldInfo, bool> filter = null) where T : System.Attribute
        {
            List<FieldAttributeInfo> attrInfoList = new List<FieldAttributeInfo>();

            FieldInfo[] tmp = GetFields(sourceClass, flags, fi => (filter == null || filter(fi)));
            foreach (FieldInfo fi in tmp)
            {
                // Inherited attributes count, and a field with two matching attributes yields two
                // entries.
                foreach (System.Attribute attr in fi.GetCustomAttributes(typeof(T), true))
                {
                    attrInfoList.Add(new FieldAttributeInfo(fi, attr));
                }
            }
            return attrInfoList.ToArray();
        }

        private static FieldInfo[] GetFields(Type sourceClass, BindingFlags flags, Func<FieldInfo, bool> filter = null)
        {
            List<FieldInfo> filtered = new List<FieldInfo>();
            FieldInfo[] all = sourceClass.GetFields(flags);
            foreach (FieldInfo fi in all)
            {
                if (filter == null || filter(fi))
                {
                    filtered.Add(fi);
                }
            }
            return filtered.ToArray();
        }
    }
}
