// Engine stand-in: a scene object holding a transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool inScene;
        internal bool keep;
        internal int order;
        Transform trans;

        public GameObject() : this("New Game Object", true)
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool scene)
        {
            this.name = name;
            order = Engine.nextOrder++;
            trans = new Transform();
            trans.gameObject = this;
            components.Add(trans);
            if (scene)
            {
                inScene = true;
                Engine.objects.Add(this);
            }
        }

        public Transform transform
        {
            get { return trans; }
        }

        public bool active
        {
            get { return activeSelfFlag; }
            set { activeSelfFlag = value; }
        }

        public bool activeSelf
        {
            get { return activeSelfFlag; }
            internal set { activeSelfFlag = value; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = trans; t != null; t = t.parentTransform)
                {
                    if (!t.gameObject.activeSelfFlag)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = Add(type);
            MonoBehaviour mb = c as MonoBehaviour;
            // Awake runs here even when the object is inactive; Unity defers it until the object
            // is first activated.
            if (mb != null && inScene)
            {
                Engine.Call(mb, "Awake");
            }
            return c;
        }

        // Adds without Awake (prefab building uses it directly).
        internal Component Add(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(req.type) == null)
                {
                    AddComponent(req.type);
                }
            }
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            foreach (System.Reflection.FieldInfo f in type.GetFields())
            {
                if (f.IsStatic || f.IsInitOnly || f.GetValue(c) != null)
                {
                    continue;
                }
                if (f.FieldType == typeof(string))
                {
                    f.SetValue(c, "");
                }
                else if (f.FieldType.IsArray)
                {
                    f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                }
            }
            Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && inScene)
            {
                Engine.behaviours.Add(mb);
            }
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            if (activeInHierarchy)
            {
                Collect(found);
            }
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            if (!activeSelfFlag)
            {
                return;
            }
            foreach (Component c in components)
            {
                if (c is T)
                {
                    found.Add((T)(object)c);
                }
            }
            foreach (Transform child in trans.children)
            {
                child.gameObject.Collect(found);
            }
        }

        /// <summary>
        /// Only the whole name matches; Unity also reads a name with slashes as a path.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects)
            {
                if (!go.destroyed && go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }
}
