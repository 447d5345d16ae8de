// Stand-in for the copying behind UnityEngine's Object.Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Copies an object's whole hierarchy. Every instance field of each component is copied;
    /// references to objects inside the hierarchy (also in arrays, lists, dictionaries,
    /// [Serializable] classes and delegate targets, so UnityEvent listeners too) point at the
    /// copy's counterparts; other references are shared. Awake/OnEnable come after the copy.
    /// </summary>
    internal static class Cloner
    {
        private static readonly Type[] EngineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject ?? (original as Component)?._gameObject;
            if (source == null)
            {
                var asset = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, asset, map);
                asset.name = original.name + "(Clone)";
                return asset;
            }
            EngineHost.BeginDefer();
            try
            {
                GameObject root = CopyTree(source, map);
                foreach (KeyValuePair<object, object> pair in map.ToArray())
                {
                    if (pair.Key is Behaviour b)
                        ((Behaviour)pair.Value)._enabled = b._enabled;
                    if (pair.Key is Component c && !(c is Transform))
                        CopyFields(c, pair.Value, map);
                }
                root.name = source.name + "(Clone)";
                Transform copy = root.transform, from = source.transform;
                bool local = parent != null && !worldPositionStays;
                copy.localPosition = local ? from.localPosition : from.position;
                copy.localRotation = local ? from.localRotation : from.rotation;
                if (parent != null)
                    copy.SetParent(parent, worldPositionStays);
                if (position.HasValue)
                {
                    copy.position = position.Value;
                    copy.rotation = rotation.Value;
                }
            }
            finally
            {
                EngineHost.EndDefer();
            }
            return (Object)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { _activeSelf = source._activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source._components)
            {
                if (!(c is Transform))
                    map[c] = copy.Attach(c.GetType());
            }
            foreach (Transform child in source.transform._children)
            {
                Transform childCopy = CopyTree(child._gameObject, map).transform;
                childCopy.SetParent(copy.transform, false);
                childCopy.localPosition = child.localPosition;
                childCopy.localRotation = child.localRotation;
                childCopy.localScale = child.localScale;
            }
            copy.transform.localScale = source.transform.localScale;
            return copy;
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object) && t != typeof(ValueType) && Array.IndexOf(EngineBases, t) < 0; t = t.BaseType)
            {
                // Private and [NonSerialized] fields are copied too. Unity's Instantiate copies
                // only serialized fields and leaves the others as the new object's constructor
                // sets them.
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    field.SetValue(to, Map(field.GetValue(from), map));
            }
        }

        private static object Map(object value, Dictionary<object, object> map)
        {
            if (value == null)
                return null;
            if (map.TryGetValue(value, out object mapped))
                return mapped;
            Type type = value.GetType();
            if (value is Object || type.IsPrimitive || type.IsEnum || value is string)
                return value;
            if (value is Delegate d)
                return MapDelegate(d, map);
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                map[value] = copy;
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Map(array.GetValue(i), map), i);
                return copy;
            }
            Type generic = type.IsGenericType ? type.GetGenericTypeDefinition() : null;
            if (generic == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                map[value] = copy;
                foreach (object item in (IList)value)
                    copy.Add(Map(item, map));
                return copy;
            }
            // Unity does not serialize dictionaries, so its copy keeps whatever the new object's
            // constructor put there; this stub copies the entries.
            if (generic == typeof(Dictionary<,>))
            {
                var copy = (IDictionary)Activator.CreateInstance(type);
                map[value] = copy;
                foreach (DictionaryEntry entry in (IDictionary)value)
                    copy[Map(entry.Key, map)] = Map(entry.Value, map);
                return copy;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(type.Namespace ?? "").StartsWith("System"))
            {
                object copy = type.IsValueType ? Activator.CreateInstance(type) : RuntimeHelpers.GetUninitializedObject(type);
                if (!type.IsValueType)
                    map[value] = copy;
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }

        private static Delegate MapDelegate(Delegate d, Dictionary<object, object> map)
        {
            Delegate[] calls = d.GetInvocationList();
            if (calls.Length > 1)
                return Delegate.Combine(Array.ConvertAll(calls, call => MapDelegate(call, map)));
            // Unity does not carry plain delegates or listeners added at run time into the copy.
            // This stub keeps them and points any whose target was copied at that copy.
            return d.Target is Object && map.TryGetValue(d.Target, out object target) ? Delegate.CreateDelegate(d.GetType(), target, d.Method) : d;
        }
    }
}
