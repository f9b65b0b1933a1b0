// Engine stand-in: loads assets from the Resources folder beside the game assembly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LitJson;

namespace UnityEngine
{
    public static class Resources
    {
        static Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static Dictionary<string, Type> types;

        internal static string Folder()
        {
            return Path.Combine(Path.GetDirectoryName(typeof(Engine).Assembly.Location), "Resources");
        }

        public static Object Load(string path)
        {
            Object o;
            // A destroyed asset is read again.
            if (!cache.TryGetValue(path, out o) || o == null)
            {
                o = Read(Path.Combine(Folder(), path));
                cache[path] = o;
            }
            return o;
        }

        /// <summary>
        /// Empty body: nothing is released, whereas Unity unloads the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
        }

        /// <summary>
        /// Unloads nothing and returns an operation already done; Unity's runs asynchronously and
        /// frees assets no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.isDone = true;
            return op;
        }

        static Object Read(string file)
        {
            string name = Path.GetFileName(file);
            if (File.Exists(file + ".prefab"))
            {
                List<Action> links = new List<Action>();
                // Prefabs here are JSON text read with LitJson, not Unity's own prefab format.
                GameObject root = Build(JsonMapper.ToObject(File.ReadAllText(file + ".prefab")), null, links);
                foreach (Action link in links)
                {
                    link();
                }
                return root;
            }
            foreach (string ext in new string[] { ".json", ".txt" })
            {
                if (File.Exists(file + ext))
                {
                    TextAsset t = new TextAsset();
                    t.name = name;
                    t.text = File.ReadAllText(file + ext);
                    return t;
                }
            }
            if (File.Exists(file + ".png"))
            {
                // Only the texture's size is read from the file; no pixel data is loaded, unlike
                // Unity, whose loaded Texture2D holds the image.
                byte[] b = new byte[24];
                using (FileStream s = File.OpenRead(file + ".png"))
                {
                    s.ReadExactly(b, 0, 24);
                }
                Texture2D t = new Texture2D(b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]);
                t.name = name;
                return t;
            }
            if (File.Exists(file + ".wav"))
            {
                // No audio data is read, so the clip is empty, unlike a clip Unity loads.
                AudioClip a = new AudioClip();
                a.name = name;
                return a;
            }
            return null;
        }

        // Builds one prefab object and its children (outside the scene); links resolve object names later.
        static GameObject Build(JsonData d, Transform parent, List<Action> links)
        {
            GameObject go = new GameObject(Has(d, "name") ? (string)d["name"] : "GameObject", false);
            if (parent != null)
            {
                go.transform.SetParentRaw(parent);
            }
            if (Has(d, "position"))
            {
                go.transform.localPosition = (Vector3)Value(typeof(Vector3), d["position"]);
            }
            if (Has(d, "scale"))
            {
                go.transform.localScale = (Vector3)Value(typeof(Vector3), d["scale"]);
            }
            if (Has(d, "components"))
            {
                for (int i = 0; i < d["components"].Count; i++)
                {
                    JsonData cd = d["components"][i];
                    Type type = FindType((string)cd["type"]);
                    if (type == null)
                    {
                        Debug.LogError("Prefab " + go.name + ": no component type " + (string)cd["type"]);
                        continue;
                    }
                    Component c = go.GetComponent(type);
                    if (c == null || c.GetType() != type)
                    {
                        c = go.Add(type);
                    }
                    foreach (string key in cd.Keys)
                    {
                        if (key != "type")
                        {
                            SetField(c, key, cd[key], links);
                        }
                    }
                }
            }
            if (Has(d, "children"))
            {
                for (int i = 0; i < d["children"].Count; i++)
                {
                    Build(d["children"][i], go.transform, links);
                }
            }
            return go;
        }

        static bool Has(JsonData d, string key)
        {
            return d.IsObject && d.ContainsKey(key);
        }

        static Type FindType(string name)
        {
            if (types == null)
            {
                types = new Dictionary<string, Type>();
                foreach (Type t in typeof(Engine).Assembly.GetTypes())
                {
                    if (typeof(Component).IsAssignableFrom(t))
                    {
                        types[t.FullName] = t;
                        if (!types.ContainsKey(t.Name))
                        {
                            types[t.Name] = t;
                        }
                    }
                }
            }
            Type found;
            return types.TryGetValue(name, out found) ? found : null;
        }

        static void SetField(Component c, string key, JsonData value, List<Action> links)
        {
            FieldInfo f = c.GetType().GetField(key);
            if (f == null)
            {
                Debug.LogError("Prefab " + c.name + ": " + c.GetType().Name + " has no field " + key);
                return;
            }
            Type t = f.FieldType;
            Type e = t.IsArray ? t.GetElementType() : t;
            if (typeof(GameObject).IsAssignableFrom(e) || typeof(Component).IsAssignableFrom(e))
            {
                links.Add(() => f.SetValue(c, Link(c.transform, t, value)));
            }
            else
            {
                try
                {
                    f.SetValue(c, Value(t, value));
                }
                catch (Exception ex)
                {
                    Debug.LogError("Prefab " + c.name + ": bad value for " + key + ": " + ex.Message);
                }
            }
        }

        // Turns JSON into a field value: numbers, bools, strings, enums by name, vectors and colours as arrays.
        static object Value(Type t, JsonData v)
        {
            if (t.IsArray)
            {
                Array a = Array.CreateInstance(t.GetElementType(), v.Count);
                for (int i = 0; i < v.Count; i++)
                {
                    a.SetValue(Value(t.GetElementType(), v[i]), i);
                }
                return a;
            }
            if (t == typeof(string))
            {
                return v.IsString ? (string)v : v.ToString();
            }
            if (t == typeof(bool))
            {
                return (bool)v;
            }
            if (t.IsEnum)
            {
                return v.IsString ? Enum.Parse(t, (string)v) : Enum.ToObject(t, (int)Number(v));
            }
            if (t == typeof(Vector2))
            {
                return new Vector2(Part(v, 0, 0), Part(v, 1, 0));
            }
            if (t == typeof(Vector3))
            {
                return new Vector3(Part(v, 0, 0), Part(v, 1, 0), Part(v, 2, 0));
            }
            if (t == typeof(Color))
            {
                return new Color(Part(v, 0, 0), Part(v, 1, 0), Part(v, 2, 0), Part(v, 3, 1));
            }
            return Convert.ChangeType(Number(v), t, System.Globalization.CultureInfo.InvariantCulture);
        }

        static double Number(JsonData v)
        {
            return v.IsInt ? (int)v : v.IsLong ? (long)v : (double)v;
        }

        static float Part(JsonData v, int i, float missing)
        {
            return i < v.Count ? (float)Number(v[i]) : missing;
        }

        // Finds, by name, the objects (or their components) of the same prefab.
        static object Link(Transform any, Type t, JsonData v)
        {
            Transform root = any;
            while (root.parentTransform != null)
            {
                root = root.parentTransform;
            }
            if (!t.IsArray)
            {
                return Named(root, t, (string)v);
            }
            Array a = Array.CreateInstance(t.GetElementType(), v.Count);
            for (int i = 0; i < v.Count; i++)
            {
                a.SetValue(Named(root, t.GetElementType(), (string)v[i]), i);
            }
            return a;
        }

        static object Named(Transform t, Type type, string name)
        {
            if (t.name == name)
            {
                return type == typeof(GameObject) ? (object)t.gameObject : t.gameObject.GetComponent(type);
            }
            foreach (Transform child in t.children)
            {
                object found = Named(child, type, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
