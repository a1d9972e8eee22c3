// Stand-in for Unity's Object and ScriptableObject (the engine is not here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object compares equal to null, as in Unity.
        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }


        /// <summary>
        /// Marks the root of the target's hierarchy, so passing a child keeps its whole tree; Unity
        /// applies DontDestroyOnLoad only to root objects and warns when given a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            GameObject root = go.transform.root.gameObject;
            root.keep = true;
            root.sceneName = "DontDestroyOnLoad";
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        // The first component or object of that type on an active object (inactive ones are skipped, as in Unity).
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.Live())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) return go;
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        // As Unity's deserializer leaves them: serialized strings, arrays, lists and UnityEvents are never null.
        internal static void FillSerialized(object o)
        {
            const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly;
            for (Type t = o.GetType(); t != null && t.Namespace != "UnityEngine"; t = t.BaseType)
                foreach (var f in t.GetFields(flags))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))) continue;
                    // Fields typed as other serializable classes stay null here, whereas Unity's
                    // deserializer creates an instance for them.
                    Type ft = f.FieldType;
                    if (f.GetValue(o) != null || ft.IsAbstract) continue;
                    if (ft == typeof(string)) f.SetValue(o, "");
                    else if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft == typeof(Events.UnityEvent) || (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)))
                        f.SetValue(o, Activator.CreateInstance(ft));
                }
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Fills serialized fields but calls no Awake or OnEnable, both of which Unity's
        /// CreateInstance calls.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T o = (T)Activator.CreateInstance(typeof(T), true);
            FillSerialized(o);
            return o;
        }
    }
}
