// Stand-in for Unity's asset database and serializer. Assets are read from JSON files (each an array
// of {"type", "name", field: value}): each ScriptableObject is created, the fields Unity serializes are
// filled, references to other assets or placeholders are resolved by name, name is set, then OnEnable
// runs. Set fills a serialized field of a scene object as a scene file would; Instantiate copies the
// same fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Assets
    {
        static readonly Dictionary<string, Object> byName = new Dictionary<string, Object>();

        /// <summary>Makes an asset, such as a prefab, known by its name.</summary>
        public static void Add(Object asset) => byName[asset.name] = asset;

        public static T Get<T>(string name) where T : Object => (T)byName[name];

        /// <summary>Loads every *.json file of the folder.</summary>
        public static void Load(string folder)
        {
            var loaded = new List<(Object asset, JsonElement data)>();
            var types = Types();
            foreach (var file in Directory.GetFiles(folder, "*.json").OrderBy(f => f, StringComparer.Ordinal))
            {
                foreach (var data in JsonDocument.Parse(File.ReadAllText(file)).RootElement.EnumerateArray())
                {
                    var name = data.GetProperty("type").GetString();
                    var type = types.FirstOrDefault(t => t.FullName == name) ?? types.First(t => t.Name == name && typeof(Object).IsAssignableFrom(t));
                    var asset = type == typeof(Texture2D)
                        ? new Texture2D(data.GetProperty("width").GetInt32(), data.GetProperty("height").GetInt32())
                        : (Object)Activator.CreateInstance(type, true);
                    asset.name = data.GetProperty("name").GetString();
                    Add(asset);
                    loaded.Add((asset, data));
                }
            }
            foreach (var (asset, data) in loaded)
            {
                Serializer.Fill(asset, data, byName);
            }
            foreach (var (asset, _) in loaded.Where(a => a.asset is ScriptableObject))
            {
                Engine.Call(asset, "OnEnable");
            }
        }

        public static void Set(Object target, string field, object value) =>
            Serializer.Fields(target.GetType()).Single(f => f.Name == field).SetValue(target, value);

        /// <summary>The types of the game's assembly and the stand-ins, read once a load.</summary>
        static Type[] Types()
        {
            try
            {
                Assembly.Load("Assembly-CSharp");
            }
            catch (IOException)
            {
            }
            return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).ToArray();
        }
    }

    /// <summary>Unity's rules: public or [SerializeField] instance fields, base classes' private ones
    /// included, not static, readonly or [NonSerialized], of a type Unity can store.</summary>
    internal static class Serializer
    {
        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Storable(f.FieldType))
                    {
                        yield return f;
                    }
                }
            }
        }

        static bool Storable(Type t)
        {
            if (t.IsArray)
            {
                return Storable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Storable(t.GetGenericArguments()[0]);
            }
            // Nested collections such as List<List<int>> or arrays of arrays pass this check,
            // though Unity's serializer does not store them.
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t);
        }

        /// <summary>Serialized lists left null start empty.</summary>
        internal static void InitLists(object target)
        {
            // Only null lists are replaced here. Unity's serializer also gives a null array an
            // empty one and a null field of a serializable class a fresh instance; here those stay
            // null, as does a class field read from a JSON null.
            foreach (var f in Fields(target.GetType()))
            {
                if (f.GetValue(target) == null && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    f.SetValue(target, Activator.CreateInstance(f.FieldType));
                }
            }
        }

        internal static void Fill(object target, JsonElement data, Dictionary<string, Object> assets)
        {
            foreach (var f in Fields(target.GetType()))
            {
                if (data.TryGetProperty(f.Name, out var value))
                {
                    f.SetValue(target, Read(f.FieldType, value, assets));
                }
            }
            InitLists(target);
        }

        static object Read(Type t, JsonElement v, Dictionary<string, Object> assets)
        {
            if (v.ValueKind == JsonValueKind.Null)
            {
                return t.IsValueType ? Activator.CreateInstance(t) : null;
            }
            if (t.IsEnum)
            {
                return v.ValueKind == JsonValueKind.Number ? Enum.ToObject(t, v.GetInt32()) : Enum.Parse(t, v.GetString());
            }
            if (t == typeof(string) || t.IsPrimitive)
            {
                return v.Deserialize(t);
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                var name = v.GetString();
                if (!assets.TryGetValue(name, out var asset) || !t.IsInstanceOfType(asset))
                {
                    throw new InvalidDataException($"Missing {t.Name} asset '{name}'");
                }
                return asset;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var item in v.EnumerateArray())
                {
                    list.Add(Read(t.GetGenericArguments()[0], item, assets));
                }
                return list;
            }
            var value = Activator.CreateInstance(t, true);
            Fill(value, v, assets);
            return value;
        }

        /// <summary>Copies the serialized fields for Instantiate; references found in the map point into
        /// the copy, lists and serializable classes are copied, assets are shared.</summary>
        internal static void Copy(Object source, Object target, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(source.GetType()))
            {
                f.SetValue(target, Clone(f.GetValue(source), map));
            }
        }

        static object Clone(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out var inCopy) ? inCopy : o;
                case string _:
                    return value;
                case IList list:
                    var copy = (IList)(value is Array a ? Array.CreateInstance(a.GetType().GetElementType(), a.Length) : Activator.CreateInstance(value.GetType()));
                    for (var i = 0; i < list.Count; i++)
                    {
                        var item = Clone(list[i], map);
                        if (value is Array)
                        {
                            copy[i] = item;
                        }
                        else
                        {
                            copy.Add(item);
                        }
                    }
                    return copy;
                default:
                    if (value.GetType().IsPrimitive || value.GetType().IsEnum)
                    {
                        return value;
                    }
                    var clone = Activator.CreateInstance(value.GetType(), true);
                    foreach (var f in Fields(value.GetType()))
                    {
                        f.SetValue(clone, Clone(f.GetValue(value), map));
                    }
                    return clone;
            }
        }
    }
}
