// Stand-in for Unity's Resources and assets: prefabs from `<path>.json` (the prefab format of
// shared/DESIGN.md), text assets and audio clips (nothing is played aloud) from the Resources
// folder beside the binaries; Camera, AudioSource and ParticleSystem hold their values only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object
    {
    }

    public class PhysicMaterial : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// In this stub, isPlaying stays true until Stop, even for a clip that does not loop. In
        /// Unity it turns false when such a clip ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main
        {
            get
            {
                return Host.Roots.ToList().SelectMany(r => r.GetComponentsInChildren<Camera>())
                    .FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
            }
        }

        /// <summary>
        /// This handles perspective only, with the full screen as the viewport. Unlike Unity, it
        /// has no orthographic mode and does not use the camera's viewport rect.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            var f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return new Vector3(Screen.width / 2f + p.x * f / p.z, Screen.height / 2f + p.y * f / p.z, p.z);
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> Loaded = new Dictionary<string, Object>();

        public static string Folder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type type)
        {
            Object asset;
            var key = type.Name + ":" + path;
            if (Loaded.TryGetValue(key, out asset))
                return asset;
            var extensions = type == typeof(GameObject) ? new[] { ".json" }
                : type == typeof(AudioClip) ? new[] { ".wav", ".ogg", ".mp3" }
                : new[] { ".txt", ".json", ".csv", ".bytes" };
            var file = extensions.Select(e => Path.Combine(Folder, path + e)).FirstOrDefault(File.Exists);
            if (file == null)
                return null;
            var name = Path.GetFileNameWithoutExtension(file);
            if (type == typeof(GameObject))
                asset = new GameObject(name, false) { _prefabNode = JsonDocument.Parse(File.ReadAllText(file)).RootElement };
            else if (type == typeof(AudioClip))
                asset = new AudioClip { name = name };
            else
                asset = new TextAsset { name = name, text = File.ReadAllText(file) };
            Loaded[key] = asset;
            return asset;
        }
    }

    /// <summary>Builds a GameObject tree from a prefab node, then binds fields and wakes it.</summary>
    internal static class Prefabs
    {
        private const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public static GameObject Build(JsonElement node)
        {
            var bindings = new List<Action>();
            var go = BuildNode(node, null, bindings);
            foreach (var bind in bindings)
                bind();
            if (go.activeInHierarchy)
                Host.ActivationChanged(go, false);
            return go;
        }

        private static GameObject BuildNode(JsonElement node, GameObject root, List<Action> bindings)
        {
            JsonElement value;
            var name = node.GetProperty("name").GetString();
            GameObject go;
            if (node.TryGetProperty("prefab", out value))
            {
                var prefab = Resources.Load<GameObject>(value.GetString());
                if (prefab == null)
                    throw new FileNotFoundException("No prefab " + value.GetString());
                go = BuildNode(prefab._prefabNode.Value, null, bindings);
                go.name = name;
            }
            else
            {
                go = new GameObject(name);
                root = root ?? go;
                if (node.TryGetProperty("components", out value))
                {
                    foreach (var entry in value.EnumerateObject())
                    {
                        var type = FindType(entry.Name);
                        var component = type == typeof(Transform) ? go.transform : go.AddComponentUnawoken(type);
                        var fields = entry.Value;
                        var bindRoot = root;
                        bindings.Add(() => Bind(component, fields, bindRoot));
                    }
                }
                if (node.TryGetProperty("children", out value))
                    foreach (var child in value.EnumerateArray())
                        BuildNode(child, root, bindings).transform.SetParent(go.transform, false);
            }
            if (node.TryGetProperty("active", out value))
                go._activeSelf = value.GetBoolean();
            return go;
        }

        private static Type FindType(string fullName)
        {
            var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName)).FirstOrDefault(t => t != null);
            if (type == null)
                throw new TypeLoadException("No component type " + fullName);
            return type;
        }

        private static void Bind(Component component, JsonElement fields, GameObject root)
        {
            foreach (var entry in fields.EnumerateObject())
            {
                var field = FindField(component.GetType(), entry.Name);
                var property = field == null ? component.GetType().GetProperty(entry.Name, Members) : null;
                if (field == null && property == null)
                    throw new MissingMemberException(component.GetType().FullName, entry.Name);
                var value = Convert(entry.Value, field != null ? field.FieldType : property.PropertyType, root);
                if (field != null)
                    field.SetValue(component, value);
                else
                    property.SetValue(component, value);
            }
        }

        private static FieldInfo FindField(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                var field = type.GetField(name, Members | BindingFlags.DeclaredOnly);
                if (field != null)
                    return field;
            }
            return null;
        }

        private static object Convert(JsonElement value, Type type, GameObject root)
        {
            if (type == typeof(string))
                return value.GetString();
            if (type == typeof(bool))
                return value.GetBoolean();
            if (type.IsEnum)
                return value.ValueKind == JsonValueKind.String ? Enum.Parse(type, value.GetString()) : Enum.ToObject(type, value.GetInt32());
            if (type.IsPrimitive)
                return System.Convert.ChangeType(value.GetDouble(), type);
            if (type == typeof(Color))
                return new Color(Float(value, "r"), Float(value, "g"), Float(value, "b"), value.TryGetProperty("a", out _) ? Float(value, "a") : 1);
            if (type == typeof(Vector3) || type == typeof(Vector2))
            {
                var v = new Vector3(Float(value, "x"), Float(value, "y"), Float(value, "z"));
                return type == typeof(Vector3) ? (object)v : (Vector2)v;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in value.EnumerateArray())
                    list.Add(Convert(item, type.GetGenericArguments()[0], root));
                return list;
            }
            var path = value.GetString();
            if (path.StartsWith("res:"))
                return Resources.Load(path.Substring(4), type);
            var target = path == "." || path == string.Empty ? root.transform : root.transform.Find(path);
            if (target == null)
                throw new ArgumentException("No object " + path + " in " + root.name);
            return type == typeof(GameObject) ? (object)target.gameObject : target.GetComponent(type);
        }

        private static float Float(JsonElement value, string name)
        {
            JsonElement v;
            return value.TryGetProperty(name, out v) ? v.GetSingle() : 0;
        }
    }
}
