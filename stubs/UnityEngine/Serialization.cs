// Stand-in for Unity's serialization: JsonUtility, Instantiate's copy of serialized fields, and the blank
// values that a placeholder object's serialized fields get (DESIGN: "blank placeholders").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            return ToNode(obj).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });
        }
        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type)
        {
            object o = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : Activator.CreateInstance(type, true);
            FromJsonOverwrite(json, o);
            return o;
        }
        public static void FromJsonOverwrite(string json, object target)
        {
            using (JsonDocument d = JsonDocument.Parse(json)) Fill(d.RootElement, target);
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                        && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        list.Add(f);
            return list;
        }

        private static void Fill(JsonElement e, object target)
        {
            if (e.ValueKind != JsonValueKind.Object) return;
            foreach (FieldInfo f in SerializedFields(target.GetType()))
                if (e.TryGetProperty(f.Name, out JsonElement v)) f.SetValue(target, Convert(v, f.FieldType));
        }

        internal static object Convert(JsonElement v, Type type)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (type == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (type == typeof(bool)) return v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.Number && v.GetDouble() != 0);
            if (type.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString()) : Enum.ToObject(type, v.GetInt32());
            if (type.IsPrimitive || type == typeof(decimal))
                return System.Convert.ChangeType(v.ValueKind == JsonValueKind.String ? (object)v.GetString() : v.GetDouble(), type,
                    System.Globalization.CultureInfo.InvariantCulture);
            if (type.IsArray)
            {
                Type et = type.GetElementType();
                var items = v.EnumerateArray().Select(x => Convert(x, et)).ToArray();
                Array a = Array.CreateInstance(et, items.Length);
                for (int i = 0; i < items.Length; i++) a.SetValue(items[i], i);
                return a;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement x in v.EnumerateArray()) list.Add(Convert(x, type.GetGenericArguments()[0]));
                return list;
            }
            if (typeof(Object).IsAssignableFrom(type)) return null;
            object o = Activator.CreateInstance(type, true);
            if (type.IsValueType && type.Namespace == "UnityEngine")
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                    if (v.TryGetProperty(f.Name, out JsonElement fv)) f.SetValue(o, Convert(fv, f.FieldType));
                return o;
            }
            Fill(v, o);
            return o;
        }

        private static JsonNode ToNode(object o)
        {
            if (o == null) return null;
            Type t = o.GetType();
            if (o is string s) return JsonValue.Create(s);
            if (o is bool b) return JsonValue.Create(b);
            if (t.IsEnum) return JsonValue.Create(System.Convert.ToInt32(o));
            if (t.IsPrimitive) return JsonValue.Create(System.Convert.ToDouble(o));
            if (o is IList list)
            {
                var arr = new JsonArray();
                foreach (object x in list) arr.Add(ToNode(x));
                return arr;
            }
            if (o is Object uo) return new JsonObject { ["instanceID"] = uo.GetInstanceID() };
            var obj = new JsonObject();
            IEnumerable<FieldInfo> fields = t.IsValueType && t.Namespace == "UnityEngine"
                ? t.GetFields(BindingFlags.Instance | BindingFlags.Public) : SerializedFields(t);
            foreach (FieldInfo f in fields) obj[f.Name] = ToNode(f.GetValue(o));
            return obj;
        }
    }

    internal static class Placeholders
    {
        /// <summary>Gives a component's null serialized fields the blank values a scene would have held.</summary>
        internal static void FillFields(Component c)
        {
            foreach (FieldInfo f in JsonUtility.SerializedFields(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
                else if (t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !Engine.IsScriptType(t)))
                {
                    if (t.IsInterface) continue;
                    Transform child = c.transform.Find(f.Name);
                    if (t == typeof(GameObject)) f.SetValue(c, child.gameObject);
                    else if (typeof(Transform).IsAssignableFrom(t)) f.SetValue(c, t.IsInstanceOfType(child) ? child : null);
                    else if (!t.IsAbstract) f.SetValue(c, child.gameObject.GetComponent(t));
                    else
                    {
                        Type concrete = ConcreteFor(t);
                        if (concrete != null) f.SetValue(c, child.gameObject.GetComponent(concrete) ?? Engine.AddComponent(child.gameObject, concrete, true));
                    }
                }
                else if (typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && !Engine.IsScriptType(t)
                    && !typeof(Component).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    var blank = (Object)Activator.CreateInstance(t);
                    blank.name = f.Name;
                    f.SetValue(c, blank);
                }
                else if (!Engine.IsScriptType(t) || typeof(Object).IsAssignableFrom(t)) continue;
                else if (t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null)
                    f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        private static Type ConcreteFor(Type abstractType)
        {
            return abstractType.Assembly.GetTypes().FirstOrDefault(x => abstractType.IsAssignableFrom(x) && !x.IsAbstract);
        }
    }

    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is Component comp)
            {
                var go = (GameObject)Clone(comp.gameObject, parent, worldPositionStays);
                int index = comp.gameObject.components.IndexOf(comp);
                return go.components[index];
            }
            if (original is GameObject source)
            {
                var map = new Dictionary<object, object>();
                GameObject copy = CopyTree(source, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map, Engine.IsScriptType(from.GetType()));
                if (parent != null) copy.transform.SetParent(parent, worldPositionStays);
                else Engine.roots.Add(copy);
                Engine.ActivateTree(copy);
                return copy;
            }
            var other = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, other, new Dictionary<object, object>(), false);
            other.name = original.name + "(Clone)";
            return other;
        }

        private static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name, false, source.transform.GetType())
            {
                tag = source.tag, layer = source.layer, placeholder = source.placeholder, activeSelfFlag = source.activeSelfFlag
            };
            map[source] = go;
            map[source.transform] = go.transform;
            CopyFields(source.transform, go.transform, map, false);
            foreach (Component c in source.components.Skip(1))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.owner = go;
                if (c is Behaviour b) ((Behaviour)nc).enabledFlag = b.enabledFlag;
                go.components.Add(nc);
                if (nc is MonoBehaviour mb) Engine.behaviours.Add(mb);
                map[c] = nc;
            }
            foreach (Transform child in source.transform.children.ToArray())
            {
                if (child.destroyed) continue;
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform.parentTransform = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        private static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        private static void CopyFields(object from, object to, Dictionary<object, object> map, bool scriptRules)
        {
            IEnumerable<FieldInfo> fields;
            if (scriptRules) fields = JsonUtility.SerializedFields(from.GetType());
            else
            {
                var list = new List<FieldInfo>();
                for (Type t = from.GetType(); t != null && !engineBases.Contains(t) && t != typeof(object); t = t.BaseType)
                    list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => !f.IsNotSerialized && !f.IsInitOnly && !(from is Transform && f.Name == "parentTransform")));
                fields = list;
            }
            foreach (FieldInfo f in fields) f.SetValue(to, Copy(f.GetValue(from), map, scriptRules));
        }

        private static object Copy(object value, Dictionary<object, object> map, bool scriptRules)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out object mapped)) return mapped;
            Type t = value.GetType();
            if (value is Object || value is Delegate || t.IsPrimitive || t.IsEnum || value is string || t.IsValueType) return value;
            if (value is Array arr)
            {
                Array a = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) a.SetValue(Copy(arr.GetValue(i), map, scriptRules), i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (object x in (IList)value) list.Add(Copy(x, map, scriptRules));
                return list;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && t.IsClass && !(value is IEnumerable) && t.GetConstructor(Type.EmptyTypes) != null)
            {
                object o = Activator.CreateInstance(t);
                CopyFields(value, o, map, Engine.IsScriptType(t));
                return o;
            }
            return value;
        }
    }
}
