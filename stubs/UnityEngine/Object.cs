// Engine stand-in: base of everything the engine owns; destroyed objects compare equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a);
            bool bn = IsNull(b);
            if (an || bn)
            {
                return an && bn;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static Object Instantiate(Object original)
        {
            return Clone(original, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, true, position, rotation);
        }

        static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go == null && comp == null)
            {
                return (Object)original.MemberwiseClone();
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject src = go != null ? go : comp.gameObject;
            GameObject copy = Copy(src, map);
            copy.name = src.name + "(Clone)";
            copy.transform.localPosition = place ? position : src.transform.position;
            copy.transform.localRotation = place ? rotation : src.transform.rotation;
            List<MonoBehaviour> made = new List<MonoBehaviour>();
            foreach (Object o in map.Values)
            {
                if (o is Component && !(o is Transform))
                {
                    Remap((Component)o, map);
                    if (o is MonoBehaviour)
                    {
                        made.Add((MonoBehaviour)o);
                    }
                }
            }
            foreach (MonoBehaviour mb in made)
            {
                Engine.Call(mb, "Awake");
            }
            return map[original];
        }

        // Copies one object with its components and children; map records original -> copy.
        static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name);
            go.activeSelf = src.activeSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                // MemberwiseClone copies every field, private and non-serialized ones too, where
                // Unity's Instantiate copies only serialized fields and leaves the rest at their
                // initial values.
                Component n = (Component)c.MemberwiseClone();
                n.gameObject = go;
                Renderer r = n as Renderer;
                if (r != null && r.mat != null)
                {
                    r.mat = (Material)r.mat.MemberwiseClone();
                }
                map[c] = n;
                go.Attach(n);
            }
            foreach (Transform child in src.transform.children)
            {
                Copy(child.gameObject, map).transform.SetParentRaw(go.transform);
            }
            return go;
        }

        static Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        // Points fields of a copied component at the copies; arrays and lists get their own copy.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(c.GetType()))
            {
                object v = f.GetValue(c);
                Object o = v as Object;
                Array a = v as Array;
                if (o != null)
                {
                    Object n;
                    if (map.TryGetValue(o, out n))
                    {
                        f.SetValue(c, n);
                    }
                }
                else if (a != null)
                {
                    a = (Array)a.Clone();
                    for (int i = 0; i < a.Length; i++)
                    {
                        Object e = a.GetValue(i) as Object;
                        Object n;
                        if (e != null && map.TryGetValue(e, out n))
                        {
                            a.SetValue(n, i);
                        }
                    }
                    f.SetValue(c, a);
                }
                else if (v != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
                {
                    // Only the list is new: its elements are shared and Object references in it
                    // are not pointed at the copies, whereas Unity rebuilds serialized lists and
                    // remaps such references.
                    f.SetValue(c, Activator.CreateInstance(v.GetType(), v));
                }
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                mb.started = false;
                mb.startCall = null;
                mb.updateCall = null;
            }
        }

        static FieldInfo[] Fields(Type t)
        {
            FieldInfo[] fs;
            if (!fieldCache.TryGetValue(t, out fs))
            {
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type b = t; b != typeof(Component) && b != null; b = b.BaseType)
                {
                    list.AddRange(b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
                }
                fs = list.ToArray();
                fieldCache[t] = fs;
            }
            return fs;
        }

        public static void Destroy(Object o)
        {
            if (!IsNull(o))
            {
                Engine.destroyQueue.Add(o);
            }
        }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o is Component ? ((Component)o).gameObject : o as GameObject;
            if (go != null)
            {
                go.keep = true;
            }
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Engine.objects)
            {
                if (go.destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                    }
                }
            }
            return found.ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>
        /// Gives only the name, while Unity's Object.ToString adds the type in parentheses after
        /// it.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }
}
