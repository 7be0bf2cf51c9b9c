// Stand-in for the Unity engine (Resources, TextAsset, Sprite, AudioClip, LayerMask): assets are
// read from the Resources/ folder beside the program. `.txt` files give TextAssets and `.prefab`
// files (the plain format of shared/DESIGN.md) prefab assets; the art and sound are not in the
// project, so a Sprite or AudioClip is a blank placeholder named after its path (a clip lasts one
// second). Layer names come from ProjectSettings/TagManager.asset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// The placeholder lasts one second, like the Spine stand-in's animations.
        /// </summary>
        public float length
        {
            get { return 1f; }
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> Loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type type)
        {
            var key = type.Name + ":" + path;
            Object asset;
            if (Loaded.TryGetValue(key, out asset)) return asset;

            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (type == typeof(Sprite) || type == typeof(AudioClip))
            {
                asset = (Object) Activator.CreateInstance(type);
                asset.name = path;
            }
            else if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file + ".txt"))
            {
                asset = new TextAsset {name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt")};
            }
            else if (type.IsAssignableFrom(typeof(GameObject)) && File.Exists(file + ".prefab"))
            {
                asset = Prefab.Build(File.ReadAllLines(file + ".prefab"));
            }

            if (asset != null) Loaded[key] = asset;
            return asset;
        }
    }

    /// <summary>
    /// Builds a prefab asset: `Name: Type, Type` a line, two spaces of indent a level, a leading
    /// '!' for an object that starts inactive; then each null public field holding an object or a
    /// component is set to the descendant named like the field.
    /// </summary>
    internal static class Prefab
    {
        internal static GameObject Build(string[] lines)
        {
            var path = new List<GameObject>();
            World.BuildingAssets = true;
            try
            {
                foreach (var line in lines.Where(l => l.Trim().Length > 0))
                {
                    var depth = (line.Length - line.TrimStart(' ').Length) / 2;
                    var parts = line.Trim().Split(new[] {':'}, 2);
                    var name = parts[0].Trim();
                    var types = parts.Length > 1
                        ? parts[1].Split(',').Select(t => t.Trim()).Where(t => t.Length > 0).Select(FindType).ToArray()
                        : new Type[0];
                    var go = new GameObject(name.TrimStart('!'), types);
                    if (name.StartsWith("!")) go.SetActiveQuietly(false);
                    if (depth > 0) go.transform.SetParent(path[depth - 1].transform, false);
                    path.RemoveRange(depth, path.Count - depth);
                    path.Add(go);
                }
            }
            finally
            {
                World.BuildingAssets = false;
            }

            var root = path[0];
            foreach (var component in World.Tree(root).SelectMany(g => g.Components).ToArray()) Bind(component, root);
            return root;
        }

        private static Type FindType(string name)
        {
            var type = typeof(Object).Assembly.GetTypes().FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
            if (type == null) throw new ArgumentException("prefab: no component type " + name);
            return type;
        }

        private static void Bind(Component component, GameObject root)
        {
            foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                var isObject = field.FieldType == typeof(GameObject);
                if (!isObject && !typeof(Component).IsAssignableFrom(field.FieldType)) continue;
                if ((Object) field.GetValue(component) != null) continue;
                var found = World.Tree(component.gameObject).Skip(1).FirstOrDefault(g => g.name == field.Name);
                if (found == null) continue;
                field.SetValue(component, isObject ? (object) found : found.GetComponent(field.FieldType));
            }
        }
    }

    public struct LayerMask
    {
        private static string[] _layers;

        /// <summary>
        /// The bit mask of the named layers.
        /// </summary>
        public static int GetMask(params string[] layerNames)
        {
            return layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (mask, l) => mask | (1 << l));
        }

        public static int NameToLayer(string layerName)
        {
            if (_layers == null)
            {
                var file = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset");
                _layers = File.ReadAllLines(file)
                    .SkipWhile(l => l.Trim() != "layers:").Skip(1)
                    .TakeWhile(l => l.TrimStart().StartsWith("-"))
                    .Select(l => l.Trim().TrimStart('-').Trim())
                    .ToArray();
            }

            return Array.IndexOf(_layers, layerName);
        }
    }
}
