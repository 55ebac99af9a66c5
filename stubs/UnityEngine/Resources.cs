// Stand-in for Unity's Resources and TextAsset: assets are files under <app folder>/Resources; prefabs are *.prefab.json files read with System.Text.Json, art is a blank named placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private string content;

        public TextAsset(string text)
        {
            content = text;
        }

        public string text
        {
            get { return content; }
        }
    }

    /// <summary>
    /// Loads Resources/&lt;path&gt;: a GameObject (or a component of its root) from &lt;path&gt;.prefab.json,
    /// a TextAsset from &lt;path&gt;.txt, any other asset type as a blank placeholder named after the
    /// file when some &lt;path&gt;.* exists; otherwise null. Each asset is loaded once.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();
        private static Dictionary<string, Type> componentTypes;
        private static int typesFromAssemblies;

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        /// <summary>
        /// Unlike Unity, which reads assets built into the player, this stub loads loose files from
        /// a Resources folder beside the program. A prefab comes from `&lt;path&gt;.prefab.json`. A
        /// TextAsset comes only from `&lt;path&gt;.txt`, while Unity also imports extensions such
        /// as .json, .bytes and .csv as text assets. Any other asset type, such as a sprite, comes
        /// back as an empty new instance that carries only the file name, where Unity would load
        /// the real art.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = Load<GameObject>(path);
                return prefab != null ? prefab.GetComponent(type) : null;
            }
            Object asset;
            if (loaded.TryGetValue((path, type), out asset))
            {
                return asset;
            }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (type.IsAssignableFrom(typeof(GameObject)) && File.Exists(file + ".prefab.json"))
            {
                asset = LoadPrefab(file + ".prefab.json");
            }
            else if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file + ".txt"))
            {
                asset = new TextAsset(File.ReadAllText(file + ".txt"));
            }
            else if (type != typeof(GameObject) && type != typeof(TextAsset) && Directory.Exists(Path.GetDirectoryName(file))
                && Directory.GetFiles(Path.GetDirectoryName(file), Path.GetFileName(file) + ".*").Length > 0)
            {
                asset = (Object)Activator.CreateInstance(type);
            }
            else
            {
                return null;
            }
            if (!(asset is GameObject))
            {
                asset.name = Path.GetFileName(path);
            }
            loaded[(path, type)] = asset;
            return asset;
        }

        /// <summary>
        /// Not part of Unity's Resources API: it empties the cache, so the next Load reads the
        /// files again and builds new objects.
        /// </summary>
        internal static void Clear()
        {
            loaded.Clear();
        }

        /// <summary>
        /// Builds the prefab as an inactive asset (not in the scene, no messages), then binds the
        /// fields once all its objects exist.
        /// </summary>
        private static GameObject LoadPrefab(string file)
        {
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                List<Action> binds = new List<Action>();
                GameObject root = BuildNode(doc.RootElement, null, null, binds);
                foreach (Action bind in binds)
                {
                    bind();
                }
                return root;
            }
        }

        private static GameObject BuildNode(JsonElement node, Transform parent, GameObject root, List<Action> binds)
        {
            JsonElement value;
            GameObject go = new GameObject(node.TryGetProperty("name", out value) ? value.GetString() : "GameObject", false);
            if (parent == null)
            {
                go.isAsset = true;
                root = go;
            }
            else
            {
                go.transform.Link(parent);
            }
            if (node.TryGetProperty("active", out value))
            {
                go.SetActiveQuiet(value.GetBoolean());
            }
            if (node.TryGetProperty("tag", out value))
            {
                go.tag = value.GetString();
            }
            if (node.TryGetProperty("layer", out value))
            {
                go.layer = value.ValueKind == JsonValueKind.String ? LayerMask.NameToLayer(value.GetString()) : value.GetInt32();
            }
            if (node.TryGetProperty("position", out value))
            {
                go.transform.localPosition = (Vector3)ToValue(value, typeof(Vector3), root);
            }
            if (node.TryGetProperty("euler", out value))
            {
                go.transform.localEulerAngles = (Vector3)ToValue(value, typeof(Vector3), root);
            }
            if (node.TryGetProperty("scale", out value))
            {
                go.transform.localScale = (Vector3)ToValue(value, typeof(Vector3), root);
            }
            if (node.TryGetProperty("components", out value))
            {
                foreach (JsonElement entry in value.EnumerateArray())
                {
                    Type type = FindComponentType(entry.GetProperty("type").GetString());
                    Component c = typeof(Transform).IsAssignableFrom(type) ? go.transform : go.AddComponent(type);
                    JsonElement fields;
                    if (entry.TryGetProperty("fields", out fields))
                    {
                        GameObject prefabRoot = root;
                        binds.Add(() => SetFields(c, fields, prefabRoot));
                    }
                }
            }
            if (node.TryGetProperty("children", out value))
            {
                foreach (JsonElement child in value.EnumerateArray())
                {
                    BuildNode(child, go.transform, root, binds);
                }
            }
            return go;
        }

        /// <summary>
        /// Sets each named field (or settable property, private ones too) of target.
        /// </summary>
        private static void SetFields(object target, JsonElement fields, GameObject root)
        {
            foreach (JsonProperty p in fields.EnumerateObject())
            {
                MemberInfo member = FindMember(target.GetType(), p.Name);
                if (member is FieldInfo f)
                {
                    f.SetValue(target, ToValue(p.Value, f.FieldType, root));
                }
                else if (member is PropertyInfo prop)
                {
                    prop.SetValue(target, ToValue(p.Value, prop.PropertyType, root));
                }
                else
                {
                    // Unity silently drops serialized data for a field that no longer exists, but
                    // this stub throws, so a prefab JSON naming an unknown or read-only member
                    // fails to load.
                    throw new InvalidOperationException(target.GetType().Name + " has no field " + p.Name);
                }
            }
        }

        private static MemberInfo FindMember(Type type, string name)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, flags);
                if (f != null)
                {
                    return f;
                }
                PropertyInfo p = t.GetProperty(name, flags);
                if (p != null && p.CanWrite)
                {
                    return p;
                }
            }
            return null;
        }

        /// <summary>
        /// Turns a JSON value into a value of type t: numbers, strings, booleans, enums (name or
        /// number), arrays (for arrays, lists, vectors and colors), objects (for [Serializable]
        /// classes), paths inside the prefab ("." is the root) or "@Resources/path" for objects and
        /// components, and names for blank art placeholders.
        /// </summary>
        private static object ToValue(JsonElement v, Type t, GameObject root)
        {
            if (v.ValueKind == JsonValueKind.Null)
            {
                return null;
            }
            if (t == typeof(string))
            {
                return v.GetString();
            }
            if (t == typeof(bool))
            {
                return v.GetBoolean();
            }
            if (t.IsEnum)
            {
                return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt64());
            }
            if (t.IsPrimitive)
            {
                return Convert.ChangeType(v.GetDouble(), t);
            }
            if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color) || t == typeof(Quaternion))
            {
                float[] n = new float[v.GetArrayLength()];
                for (int i = 0; i < n.Length; i++)
                {
                    n[i] = v[i].GetSingle();
                }
                if (t == typeof(Vector2))
                {
                    return new Vector2(n[0], n[1]);
                }
                if (t == typeof(Vector3))
                {
                    return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0f);
                }
                if (t == typeof(Color))
                {
                    return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f);
                }
                return n.Length == 4 ? new Quaternion(n[0], n[1], n[2], n[3]) : Quaternion.Euler(n[0], n[1], n[2]);
            }
            if (t.IsArray)
            {
                Array array = Array.CreateInstance(t.GetElementType(), v.GetArrayLength());
                for (int i = 0; i < array.Length; i++)
                {
                    array.SetValue(ToValue(v[i], t.GetElementType(), root), i);
                }
                return array;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (JsonElement item in v.EnumerateArray())
                {
                    list.Add(ToValue(item, t.GetGenericArguments()[0], root));
                }
                return list;
            }
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                string path = v.GetString();
                GameObject go;
                if (path.StartsWith("@"))
                {
                    go = Load<GameObject>(path.Substring(1));
                }
                else
                {
                    Transform found = path == "." ? root.transform : root.transform.Find(path);
                    go = found != null ? found.gameObject : null;
                }
                Object result = go == null || t == typeof(GameObject) ? go : go.GetComponent(t);
                if (result == null)
                {
                    // Where Unity would leave an unresolved reference as null, this stub throws
                    // when a path or `@Resources` reference finds no object or no component of the
                    // field's type.
                    throw new InvalidOperationException("prefab " + root.name + ": no " + t.Name + " at " + path);
                }
                return result;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                // A placeholder for art such as a sprite: a blank instance whose name is the JSON
                // string, not loaded image data as in Unity.
                Object art = (Object)Activator.CreateInstance(t);
                art.name = v.GetString();
                return art;
            }
            if (v.ValueKind == JsonValueKind.Object)
            {
                object made = Activator.CreateInstance(t, true);
                SetFields(made, v, root);
                return made;
            }
            throw new InvalidOperationException("prefab " + root.name + ": cannot read " + v + " as " + t.Name);
        }

        /// <summary>
        /// A component type by full name, else by short name, from the loaded assemblies that use the
        /// engine (the game's Assembly-CSharp is loaded first).
        /// </summary>
        private static Type FindComponentType(string name)
        {
            if (componentTypes == null)
            {
                try
                {
                    Assembly.Load("Assembly-CSharp");
                }
                catch (FileNotFoundException)
                {
                }
            }
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            if (componentTypes == null || typesFromAssemblies != assemblies.Length)
            {
                componentTypes = new Dictionary<string, Type>();
                typesFromAssemblies = assemblies.Length;
                Assembly engine = typeof(Component).Assembly;
                foreach (Assembly asm in assemblies)
                {
                    if (asm != engine && Array.Find(asm.GetReferencedAssemblies(), a => a.Name == engine.GetName().Name) == null)
                    {
                        continue;
                    }
                    foreach (Type type in asm.GetTypes())
                    {
                        if (typeof(Component).IsAssignableFrom(type))
                        {
                            componentTypes[type.FullName] = type;
                            componentTypes.TryAdd(type.Name, type);
                        }
                    }
                }
            }
            Type found;
            if (!componentTypes.TryGetValue(name, out found))
            {
                // Unity keeps an object whose script is missing and only warns, but this stub
                // throws for a component type name it cannot find.
                throw new InvalidOperationException("no component type " + name);
            }
            return found;
        }
    }
}
