// Engine stand-in (plain): Resources (Assets/Resources under the project's root), the plain prefab and
// scene format of DESIGN.md, and Instantiate's copy of a whole object tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static string root;
        /// <summary>
        /// Only files with these extensions are ever found, so asset kinds that Unity also loads
        /// from Resources, such as materials or .asset files, give null in this stub.
        /// </summary>
        static readonly string[] exts = { ".prefab", ".json", ".txt", ".bytes", ".wav", ".mp3", ".ogg", ".png" };

        /// <summary>The folder that holds Assets/Resources: the working directory or the nearest one above it or the program.</summary>
        public static string ProjectRoot => root ??= FindRoot(Directory.GetCurrentDirectory()) ?? FindRoot(AppContext.BaseDirectory)
            ?? throw new DirectoryNotFoundException("no Assets/Resources above " + Directory.GetCurrentDirectory());

        static string FindRoot(string dir)
        {
            for (var d = new DirectoryInfo(dir); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "Assets", "Resources"))) return d.FullName;
            return null;
        }

        static string Folder => Path.Combine(ProjectRoot, "Assets", "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            Object asset = LoadMain(path);
            if (asset == null) return null;
            if (type.IsInstanceOfType(asset)) return asset;
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return null;
        }

        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
        public static Object[] LoadAll(string path, Type type)
        {
            string dir = Resolve(Folder, path);
            if (dir == null || !Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Where(f => exts.Contains(Path.GetExtension(f).ToLowerInvariant()))
                .Select(f => Path.GetRelativePath(Folder, f).Replace('\\', '/'))
                .Select(f => Load(f.Substring(0, f.Length - Path.GetExtension(f).Length), type))
                .Where(o => o != null).Distinct().ToArray();
        }

        static Object LoadMain(string path)
        {
            if (cache.TryGetValue(path, out var hit)) return hit;
            string file = null;
            string dir = Resolve(Folder, Path.GetDirectoryName(path));
            if (dir != null && Directory.Exists(dir))
            {
                string name = Path.GetFileName(path);
                file = exts.Select(e => Directory.GetFiles(dir).FirstOrDefault(f =>
                    string.Equals(Path.GetFileName(f), name + e, StringComparison.OrdinalIgnoreCase))).FirstOrDefault(f => f != null);
            }
            Object asset = null;
            if (file != null)
            {
                string name = Path.GetFileNameWithoutExtension(file);
                switch (Path.GetExtension(file).ToLowerInvariant())
                {
                    case ".prefab": asset = Loader.LoadPrefab(File.ReadAllText(file), path); break;
                    // Sounds and images give an AudioClip or a Sprite that carries only the file's
                    // name, because the file itself is never read, whereas Unity loads the audio
                    // samples or the texture.
                    case ".wav": case ".mp3": case ".ogg": asset = new AudioClip { name = name }; break;
                    case ".png": asset = new Sprite { name = name }; break;
                    // A .bytes file is decoded as text here like .txt and .json, so bytes that are
                    // not valid text come out changed, whereas Unity hands a .bytes file's raw
                    // contents to TextAsset.bytes.
                    default: asset = new TextAsset(File.ReadAllText(file)) { name = name }; break;
                }
            }
            return cache[path] = asset;
        }

        /// <summary>Finds a folder below dir, matching each part's case loosely as Unity's asset database does.</summary>
        static string Resolve(string dir, string rel)
        {
            if (string.IsNullOrEmpty(rel)) return dir;
            foreach (var part in rel.Replace('\\', '/').Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                if (!Directory.Exists(dir)) return null;
                dir = Directory.GetDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase));
                if (dir == null) return null;
            }
            return dir;
        }
    }

    /// <summary>Builds game objects from the plain JSON format: a prefab is one object, a scene an array of roots.</summary>
    public static class Loader
    {
        static readonly Dictionary<(Type, string), Object> placeholders = new Dictionary<(Type, string), Object>();

        class Ctx
        {
            public List<GameObject> roots = new List<GameObject>();
            public List<(object target, JsonElement e)> fields = new List<(object, JsonElement)>();
            public string file;
        }

        internal static GameObject LoadPrefab(string json, string file)
        {
            var ctx = new Ctx { file = file };
            using var doc = JsonDocument.Parse(json);
            var root = Build(doc.RootElement, null, false, ctx);
            ctx.roots.Add(root);
            SetFields(ctx);
            return root;
        }

        public static List<GameObject> LoadScene(string json)
        {
            var ctx = new Ctx { file = "scene" };
            using var doc = JsonDocument.Parse(json);
            foreach (var e in doc.RootElement.EnumerateArray()) ctx.roots.Add(Build(e, null, true, ctx));
            SetFields(ctx);
            return ctx.roots;
        }

        static GameObject Build(JsonElement e, Transform parent, bool inScene, Ctx ctx)
        {
            var comps = e.TryGetProperty("components", out var cs) ? cs.EnumerateArray().ToList() : new List<JsonElement>();
            bool rect = comps.Any(c => c.GetProperty("type").GetString() == "UnityEngine.RectTransform");
            var go = new GameObject(e.TryGetProperty("name", out var n) ? n.GetString() : "GameObject", rect, inScene);
            if (e.TryGetProperty("active", out var a)) go.activeSelfField = a.GetBoolean();
            if (e.TryGetProperty("layer", out var l)) go.layer = l.GetInt32();
            if (e.TryGetProperty("tag", out var tg)) go.tag = tg.GetString();
            var t = go.transform;
            if (parent != null) t.SetParentQuiet(parent);
            if (e.TryGetProperty("position", out var p)) t.localPosition = (Vector3)Convert(p, typeof(Vector3), ctx);
            if (e.TryGetProperty("rotation", out var r)) t.localRotation = (Quaternion)Convert(r, typeof(Quaternion), ctx);
            if (e.TryGetProperty("scale", out var s)) t.localScale = (Vector3)Convert(s, typeof(Vector3), ctx);
            foreach (var c in comps)
            {
                string typeName = c.GetProperty("type").GetString();
                Component comp;
                if (typeName == "UnityEngine.RectTransform" || typeName == "UnityEngine.Transform") comp = t;
                else
                {
                    Type type = FindType(typeName) ?? throw new InvalidDataException(ctx.file + ": no component type " + typeName);
                    comp = (Component)Activator.CreateInstance(type, true);
                    go.AddRaw(comp);
                }
                ctx.fields.Add((comp, c));
            }
            if (e.TryGetProperty("children", out var ch))
                foreach (var c in ch.EnumerateArray()) Build(c, t, inScene, ctx);
            return go;
        }

        static void SetFields(Ctx ctx)
        {
            foreach (var (target, e) in ctx.fields) SetMembers(target, e, ctx);
        }

        static void SetMembers(object target, JsonElement e, Ctx ctx)
        {
            foreach (var prop in e.EnumerateObject())
            {
                if (prop.Name == "type") continue;
                var (mtype, set) = Member(target.GetType(), prop.Name)
                    ?? throw new InvalidDataException(ctx.file + ": " + target.GetType().Name + " has no member " + prop.Name);
                set(target, Convert(prop.Value, mtype, ctx));
            }
        }

        static (Type, Action<object, object>)? Member(Type type, string name)
        {
            const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null; t = t.BaseType)
            {
                var fi = t.GetField(name, f);
                if (fi != null) return (fi.FieldType, fi.SetValue);
                var pi = t.GetProperty(name, f);
                if (pi != null && pi.CanWrite) return (pi.PropertyType, pi.SetValue);
            }
            return null;
        }

        static object Convert(JsonElement v, Type t, Ctx ctx)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            Type u = Nullable.GetUnderlyingType(t);
            if (u != null) t = u;
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (t == typeof(bool)) return v.GetBoolean();
            if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt32());
            if (t.IsPrimitive || t == typeof(decimal)) return System.Convert.ChangeType(v.GetDouble(), t);
            if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Quaternion) || t == typeof(Color))
            {
                float[] a = v.EnumerateArray().Select(x => x.GetSingle()).ToArray();
                float at(int i, float d) => i < a.Length ? a[i] : d;
                if (t == typeof(Vector2)) return new Vector2(at(0, 0), at(1, 0));
                if (t == typeof(Vector3)) return new Vector3(at(0, 0), at(1, 0), at(2, 0));
                if (t == typeof(Quaternion)) return Quaternion.Euler(at(0, 0), at(1, 0), at(2, 0));
                return new Color(at(0, 0), at(1, 0), at(2, 0), at(3, 1));
            }
            if (typeof(Object).IsAssignableFrom(t)) return Reference(v.GetString(), t, ctx);
            if (t.IsArray)
            {
                var items = v.EnumerateArray().Select(x => Convert(x, t.GetElementType(), ctx)).ToArray();
                var arr = Array.CreateInstance(t.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) arr.SetValue(items[i], i);
                return arr;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var x in v.EnumerateArray()) list.Add(Convert(x, t.GetGenericArguments()[0], ctx));
                return list;
            }
            if (t.IsGenericType && t.FullName.StartsWith("System.ValueTuple"))
            {
                var args = t.GetGenericArguments();
                var items = v.EnumerateArray().Select((x, i) => Convert(x, args[i], ctx)).ToArray();
                return Activator.CreateInstance(t, items);
            }
            var obj = Activator.CreateInstance(t, true);
            SetMembers(obj, v, ctx);
            return obj;
        }

        static Object Reference(string path, Type t, Ctx ctx)
        {
            if (path.StartsWith("@"))
                return Resources.Load(path.Substring(1), t) ?? throw new InvalidDataException(ctx.file + ": no asset " + path + " of type " + t.Name);
            if (!typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject) && t != typeof(Object))
            {
                // Assets of other types that are named without @ become one empty object per type
                // and name, carrying only that name, whereas a Unity scene or prefab reference
                // points at the real asset.
                if (!placeholders.TryGetValue((t, path), out var ph))
                {
                    ph = (Object)Activator.CreateInstance(t, true);
                    ph.name = path;
                    placeholders[(t, path)] = ph;
                }
                return ph;
            }
            string[] parts = path.Split('/');
            var root = ctx.roots.FirstOrDefault(r => r.name == parts[0]);
            Transform tr = root == null ? null : parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts.Skip(1)));
            if (tr == null) throw new InvalidDataException(ctx.file + ": no object at " + path);
            if (t == typeof(GameObject) || t == typeof(Object)) return tr.gameObject;
            return tr.GetComponent(t) ?? throw new InvalidDataException(ctx.file + ": no " + t.Name + " on " + path);
        }

        static List<Assembly> assemblies;

        /// <summary>The assemblies of this program's load context and those they reference, but the framework's.</summary>
        static List<Assembly> Assemblies()
        {
            if (assemblies != null) return assemblies;
            var alc = AssemblyLoadContext.GetLoadContext(typeof(Loader).Assembly);
            var list = alc.Assemblies.ToList();
            for (int i = 0; i < list.Count; i++)
                foreach (var r in list[i].GetReferencedAssemblies())
                    if (!r.Name.StartsWith("System") && !r.Name.StartsWith("Microsoft") && r.Name != "netstandard" && list.All(a => a.GetName().Name != r.Name))
                        list.Add(alc.LoadFromAssemblyName(r));
            return assemblies = list;
        }

        /// <summary>A class by its full name, looked up in the assemblies of this program's load context.</summary>
        public static Type FindType(string name)
        {
            var asms = Assemblies();
            foreach (var n in new[] { name, "UnityEngine." + name, "UnityEngine.UI." + name })
                foreach (var asm in asms)
                {
                    var t = asm.GetType(n);
                    if (t != null) return t;
                }
            return null;
        }
    }

    /// <summary>Instantiate: copies a whole game object tree with the fields Unity serializes, re-pointing
    /// references inside the tree to the copies. Runtime listeners of UI events are not copied.</summary>
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldStays, (Vector3 pos, Quaternion rot)? at)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                var copy = original.Copy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(src, map);
            foreach (var pair in map)
                if (pair.Key is Component c) CopyFields(c, pair.Value, map, c.GetType(), 0);
            clone.name = src.name + "(Clone)";
            var t = clone.transform;
            if (at != null) { t.localPosition = at.Value.pos; t.localRotation = at.Value.rot; }
            else if (src.transform.parent != null) { t.localPosition = src.transform.position; t.localRotation = src.transform.rotation; }
            if (parent != null)
            {
                if (worldStays) t.SetParent(parent, true); else t.SetParentQuiet(parent);
            }
            if (clone.activeInHierarchy) Engine.Activate(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform, true)
            {
                activeSelfField = src.activeSelfField, layer = src.layer, tag = src.tag
            };
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.AddRaw(nc);
                map[c] = nc;
            }
            foreach (var child in src.transform.children)
                CloneTree(child.gameObject, map).transform.SetParentQuiet(go.transform);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, Type type, int depth)
        {
            bool engine = type.Namespace != null && type.Namespace.StartsWith("UnityEngine");
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    bool eng = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                    if (!eng && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (t == typeof(Transform) && f.Name == "_parent") continue;
                    if (Copy(f.GetValue(from), f.FieldType, map, depth, out var v)) f.SetValue(to, v);
                }
        }

        static bool Copy(object v, Type declared, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = null;
            // Values nested more than 7 levels down keep whatever the clone's constructor gave
            // them, whereas Unity's serializer copies down to a depth of 10.
            if (depth > 7) return false;
            // UnityEvent fields are skipped whole, so the clone keeps the event its own
            // constructor made and loses even the listeners set in the Inspector, which Unity's
            // Instantiate copies.
            if (typeof(Events.UnityEventBase).IsAssignableFrom(declared)) return false;
            if (typeof(Delegate).IsAssignableFrom(declared)) return false;
            if (v == null) return true;
            if (v is Object o) { result = map.TryGetValue(o, out var m) ? m : o; return true; }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) { result = v; return true; }
            if (t.IsArray)
            {
                var src = (Array)v;
                var arr = Array.CreateInstance(t.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++)
                    if (Copy(src.GetValue(i), t.GetElementType(), map, depth + 1, out var x)) arr.SetValue(x, i);
                result = arr;
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var item in (IList)v)
                    if (Copy(item, t.GetGenericArguments()[0], map, depth + 1, out var x)) list.Add(x);
                result = list;
                return true;
            }
            if (t.GetCustomAttribute<SerializableAttribute>() != null && !t.IsGenericType && t.Namespace?.StartsWith("System") != true)
            {
                var obj = Activator.CreateInstance(t, true);
                CopyFields(v, obj, map, t, depth + 1);
                result = obj;
                return true;
            }
            return false;
        }
    }
}
