// A stand-in for the Unity engine: Resources.Load and LoadAll over the Resources folder beside
// the program. ScriptableObject assets and prefabs are JSON files, art is placeholder PNG (a PNG
// larger than one 32x32 cell is a sheet cut into 32x32 sprites "<texture>_<n>" in reading
// order), text is .txt, sound is .wav. One asset is one instance.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        private const int Cell = 32;
        private static readonly Dictionary<string, object> cache = new Dictionary<string, object>();
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        internal static void ClearCache()
        {
            cache.Clear();
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type type)
        {
            path = Clean(path);
            string file = FindFile(path, type);
            if (file == null)
                return null;
            foreach (Object o in LoadFile(file, path))
                if (type.IsInstanceOfType(o))
                    return o;
            return null;
        }

        /// <summary>Everything of type T in a file at path, or in the folder at path and below.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            path = Clean(path);
            List<T> found = new List<T>();
            string file = FindFile(path, typeof(T));
            if (file != null)
            {
                found.AddRange(LoadFile(file, path).OfType<T>());
                return found.ToArray();
            }
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir))
                return found.ToArray();
            foreach (string f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
            {
                string rel = Path.GetRelativePath(Root, f).Replace('\\', '/');
                string assetPath = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
                if (Path.GetExtension(f) == ".json" && typeof(T) != typeof(TextAsset) && !JsonHolds(f, typeof(T)))
                    continue;
                found.AddRange(LoadFile(f, assetPath).OfType<T>());
            }
            return found.ToArray();
        }

        private static string Clean(string path)
        {
            return path.Replace('\\', '/').Trim('/');
        }

        private static string FindFile(string path, Type type)
        {
            string[] extensions;
            if (typeof(Sprite).IsAssignableFrom(type) || typeof(Texture2D).IsAssignableFrom(type))
                extensions = new[] { ".png" };
            else if (type == typeof(TextAsset))
                extensions = new[] { ".txt", ".json", ".csv" };
            else if (type == typeof(AudioClip))
                extensions = new[] { ".wav" };
            else
                extensions = new[] { ".json", ".png", ".txt", ".wav" };
            foreach (string ext in extensions)
            {
                string f = Path.Combine(Root, path + ext);
                if (File.Exists(f))
                    return f;
            }
            return null;
        }

        private static bool JsonHolds(string file, Type type)
        {
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file));
            JsonElement root = doc.RootElement;
            if (IsPrefab(root))
                return type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || type == typeof(Object);
            return root.TryGetProperty("$type", out JsonElement t) && type.IsAssignableFrom(ResolveType(t.GetString()));
        }

        private static bool IsPrefab(JsonElement root)
        {
            return root.TryGetProperty("components", out _) || (root.TryGetProperty("$type", out JsonElement t) && t.GetString() == "GameObject");
        }

        /// <summary>The objects one file holds: a texture and its sprites, a text, a clip, an asset
        /// or a prefab with its components.</summary>
        private static IEnumerable<Object> LoadFile(string file, string assetPath)
        {
            if (cache.TryGetValue(file, out object cached))
                return (IEnumerable<Object>)cached;
            string assetName = Path.GetFileNameWithoutExtension(file);
            List<Object> objects = new List<Object>();
            cache[file] = objects;
            switch (Path.GetExtension(file))
            {
                case ".png":
                    LoadTexture(file, assetName, objects);
                    break;
                case ".wav":
                    objects.Add(new AudioClip { name = assetName });
                    break;
                case ".json":
                    LoadJson(file, assetName, objects);
                    break;
                default:
                    objects.Add(new TextAsset(File.ReadAllText(file)) { name = assetName });
                    break;
            }
            return objects;
        }

        private static void LoadTexture(string file, string assetName, List<Object> objects)
        {
            byte[] head = new byte[24];
            using (FileStream fs = File.OpenRead(file))
                fs.ReadExactly(head, 0, 24);
            int width = (head[16] << 24) | (head[17] << 16) | (head[18] << 8) | head[19];
            int height = (head[20] << 24) | (head[21] << 16) | (head[22] << 8) | head[23];
            // Only a name is set on the Texture2D and on each Sprite, and no pixels are decoded;
            // Unity's also carry pixel data and size. Width and height come big-endian from the
            // IHDR chunk at byte offsets 16 and 20.
            objects.Add(new Texture2D { name = assetName });
            if (width <= Cell && height <= Cell)
            {
                objects.Add(new Sprite { name = assetName });
                return;
            }
            // Integer division drops partial cells: a 100x70 sheet gives 3 columns and 2 rows, so
            // six sprites, _0 to _5, with the strips on the right and at the bottom left out.
            for (int n = 0; n < (height / Cell) * (width / Cell); n++)
                objects.Add(new Sprite { name = assetName + "_" + n });
        }

        private static void LoadJson(string file, string assetName, List<Object> objects)
        {
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
            JsonElement root = doc.RootElement;
            if (IsPrefab(root))
            {
                Dictionary<GameObject, JsonElement> json = new Dictionary<GameObject, JsonElement>();
                GameObject go = BuildObject(root, null, json);
                go.name = assetName;
                objects.Add(go);
                foreach (KeyValuePair<GameObject, JsonElement> pair in json)
                    FillComponents(pair.Key, pair.Value, go);
                objects.AddRange(go.components);
                return;
            }
            Type type = ResolveType(root.GetProperty("$type").GetString());
            // No Awake or OnEnable runs on an asset made here; Unity calls OnEnable when a
            // ScriptableObject asset is loaded.
            ScriptableObject asset = (ScriptableObject)Activator.CreateInstance(type, true);
            asset.name = assetName;
            objects.Add(asset);
            Fill(asset, root, null);
        }

        /// <summary>Makes the objects and components of a prefab; fields are set once all exist.</summary>
        private static GameObject BuildObject(JsonElement e, Transform parent, Dictionary<GameObject, JsonElement> json)
        {
            string objectName = e.TryGetProperty("name", out JsonElement n) ? n.GetString() : "GameObject";
            GameObject go = new GameObject(objectName, false);
            json[go] = e;
            if (e.TryGetProperty("active", out JsonElement a))
                go.active = a.GetBoolean();
            if (parent != null)
                go.transform.SetParentRaw(parent);
            if (e.TryGetProperty("components", out JsonElement comps))
            {
                foreach (JsonElement c in comps.EnumerateArray())
                {
                    Type t = ResolveType(c.GetProperty("$type").GetString());
                    if (t == typeof(RectTransform))
                        go.UseRectTransform();
                    else
                        go.AddComponentInternal(t);
                }
            }
            if (e.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement c in children.EnumerateArray())
                    BuildObject(c, go.transform, json);
            return go;
        }

        private static void FillComponents(GameObject go, JsonElement e, GameObject prefabRoot)
        {
            if (e.TryGetProperty("position", out JsonElement p))
                go.transform.localPosition = (Vector3)ReadValue(p, typeof(Vector3), prefabRoot);
            if (!e.TryGetProperty("components", out JsonElement comps))
                return;
            Dictionary<Type, int> seen = new Dictionary<Type, int>();
            foreach (JsonElement c in comps.EnumerateArray())
            {
                Type t = ResolveType(c.GetProperty("$type").GetString());
                seen[t] = seen.TryGetValue(t, out int k) ? k + 1 : 0;
                Component target = go.components.Where(x => x.GetType() == t).ElementAt(seen[t]);
                Fill(target, c, prefabRoot);
                if (target is Behaviour b && c.TryGetProperty("enabled", out JsonElement en))
                    b.isEnabled = en.GetBoolean();
            }
        }

        /// <summary>Sets the serialized fields named in e; the others get Unity's defaults.</summary>
        private static void Fill(object target, JsonElement e, GameObject prefabRoot)
        {
            foreach (FieldInfo f in Cloner.SerializedFields(target.GetType()))
            {
                if (e.TryGetProperty(f.Name, out JsonElement v))
                    f.SetValue(target, ReadValue(v, f.FieldType, prefabRoot));
                else if (f.GetValue(target) == null && !typeof(Object).IsAssignableFrom(f.FieldType))
                    f.SetValue(target, Empty(f.FieldType, 0));
            }
        }

        private static object Empty(Type t, int depth)
        {
            if (t == typeof(string))
                return "";
            if (t.IsArray)
                return Array.CreateInstance(t.GetElementType(), 0);
            if (depth > 7)
                return null;
            object o = Cloner.New(t);
            if (!(o is IList))
                foreach (FieldInfo f in Cloner.SerializedFields(t))
                    if (f.GetValue(o) == null && !typeof(Object).IsAssignableFrom(f.FieldType))
                        f.SetValue(o, Empty(f.FieldType, depth + 1));
            return o;
        }

        private static object ReadValue(JsonElement v, Type type, GameObject prefabRoot)
        {
            if (v.ValueKind == JsonValueKind.Null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string))
                return v.GetString();
            if (type == typeof(bool))
                return v.GetBoolean();
            if (type.IsEnum)
                return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString()) : Enum.ToObject(type, v.GetInt32());
            if (type.IsPrimitive)
                return Convert.ChangeType(v.GetDouble(), type);
            if (typeof(Object).IsAssignableFrom(type))
                return Reference(v.GetString(), type, prefabRoot);
            if (type.IsArray)
            {
                Type et = type.GetElementType();
                Array arr = Array.CreateInstance(et, v.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in v.EnumerateArray())
                    arr.SetValue(ReadValue(item, et, prefabRoot), i++);
                return arr;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement item in v.EnumerateArray())
                    list.Add(ReadValue(item, et, prefabRoot));
                return list;
            }
            object o = Cloner.New(type);
            Fill(o, v, prefabRoot);
            return o;
        }

        /// <summary>"#Child/Path" (with "|Type" for a component) points inside the prefab; any
        /// other string is a Resources path, "path:spriteName" one sprite of a sheet.</summary>
        private static Object Reference(string s, Type type, GameObject prefabRoot)
        {
            if (s.StartsWith("#"))
            {
                string[] parts = s.Substring(1).Split('|');
                GameObject go = prefabRoot;
                foreach (string step in parts[0].Split('/', StringSplitOptions.RemoveEmptyEntries))
                    go = go.transform.Find(step).gameObject;
                Type want = parts.Length > 1 ? ResolveType(parts[1]) : type;
                if (want == typeof(GameObject) || want == typeof(Object))
                    return go;
                return go.GetComponent(want);
            }
            int colon = s.IndexOf(':');
            if (colon >= 0)
                return LoadAll<Sprite>(s.Substring(0, colon)).FirstOrDefault(x => x.name == s.Substring(colon + 1));
            Object found = Load(s, type);
            if (found == null)
                Debug.LogError("Resources: no " + type.Name + " at '" + s + "'");
            return found;
        }

        internal static Type ResolveType(string typeName)
        {
            if (types.TryGetValue(typeName, out Type t))
                return t;
            // The program's own libraries may not be loaded yet when the first prefab is read.
            HashSet<string> loaded = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name));
            foreach (string dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                if (!loaded.Contains(Path.GetFileNameWithoutExtension(dll)))
                    try { Assembly.LoadFrom(dll); } catch (BadImageFormatException) { }
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                t = asm.GetType(typeName) ?? asm.GetType("UnityEngine." + typeName) ?? asm.GetType("UnityEngine.UI." + typeName)
                    ?? asm.GetType("UnityEngine.Tilemaps." + typeName) ?? asm.GetType("UnityEngine.EventSystems." + typeName);
                if (t != null)
                    break;
            }
            if (t == null)
                throw new TypeLoadException("Resources: unknown type " + typeName);
            types[typeName] = t;
            return t;
        }
    }
}
