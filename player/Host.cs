// What the host does for a user: clicks, toggles, sliders, typing, input, physics messages and the object listing.
// UI and widget types are reached through their public members, so the host depends on no library.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
    public static void Click(GameObject go)
    {
        if (!go.activeInHierarchy) { Console.WriteLine("! " + go.name + " is not active"); return; }
        var handlers = go.GetComponents<Component>().Where(c => c.GetType().GetInterface("IPointerClickHandler") != null).ToArray();
        if (handlers.Length == 0)
        {
            // NGUI delivers a click as the OnClick message.
            go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            return;
        }
        foreach (Component c in handlers)
        {
            MethodInfo m = c.GetType().GetInterface("IPointerClickHandler").GetMethods()[0];
            object data = Activator.CreateInstance(m.GetParameters()[0].ParameterType, new object[] { null });
            m.Invoke(c, new[] { data });
        }
    }

    /// <summary>Sets the first of the named properties that a component on the object has, as a user's change would.</summary>
    public static void Set(GameObject go, object value, params string[] properties)
    {
        foreach (string p in properties)
            foreach (Component c in go.GetComponents<Component>())
            {
                PropertyInfo pi = c.GetType().GetProperty(p, BindingFlags.Public | BindingFlags.Instance);
                if (pi == null || !pi.CanWrite || pi.PropertyType != value.GetType()) continue;
                pi.SetValue(c, value);
                return;
            }
        Console.WriteLine("! " + go.name + " has no " + string.Join("/", properties));
    }

    /// <summary>Types into an input field (uGUI InputField.text, or NGUI UIInput.value), raising its change event.</summary>
    public static void Type(GameObject go, string text)
    {
        foreach (Component c in go.GetComponents<Component>())
        {
            PropertyInfo pi = c.GetType().GetProperty("value");
            if (pi == null || pi.PropertyType != typeof(string))
                pi = c.GetType().GetMember("onValueChanged").Length > 0 ? c.GetType().GetProperty("text") : null;
            if (pi == null || pi.PropertyType != typeof(string) || !pi.CanWrite) continue;
            pi.SetValue(c, text);
            return;
        }
        Console.WriteLine("! " + go.name + " has no input field");
    }

    public static void Key(KeyCode key) { Engine.QueueKey(key); }
    public static void Touch(float x, float y) { Engine.QueuePointer(new[] { new Vector2(x, y) }); }
    public static void Swipe(float x1, float y1, float x2, float y2) { Engine.QueuePointer(Path(x1, y1, x2, y2)); }
    /// <summary>Drags the object with finger 0 from (x1, y1) to (x2, y2), as the event system would.</summary>
    public static void Drag(GameObject go, float x1, float y1, float x2, float y2) { Engine.QueueDrag(go, Path(x1, y1, x2, y2)); }
    private static Vector2[] Path(float x1, float y1, float x2, float y2)
    {
        const int steps = 6;
        var path = new Vector2[steps + 1];
        for (int i = 0; i <= steps; i++) path[i] = Vector2.Lerp(new Vector2(x1, y1), new Vector2(x2, y2), i / (float)steps);
        return path;
    }

    /// <summary>The trigger message that physics sends to both objects when OTHER touches TARGET.</summary>
    public static void Trigger(GameObject target, GameObject other, string phase)
    {
        string message = phase == "stay" ? "OnTriggerStay" : phase == "exit" ? "OnTriggerExit" : "OnTriggerEnter";
        target.SendMessage(message, ColliderOf(other), SendMessageOptions.DontRequireReceiver);
        other.SendMessage(message, ColliderOf(target), SendMessageOptions.DontRequireReceiver);
    }

    public static void Collide(GameObject target, GameObject other)
    {
        target.SendMessage("OnCollisionEnter", new Collision(ColliderOf(other)), SendMessageOptions.DontRequireReceiver);
        other.SendMessage("OnCollisionEnter", new Collision(ColliderOf(target)), SendMessageOptions.DontRequireReceiver);
    }

    private static Collider ColliderOf(GameObject go)
    {
        return go.GetComponents<Collider>().FirstOrDefault() ?? go.AddComponent<BoxCollider>();
    }

    /// <summary>
    /// Runs a chain of members from a type, such as "GameControl.GetInstance.Init", with the words after it as the
    /// last method's arguments, each turned into its parameter's type: the calls that a start-up branch makes, for a
    /// run that begins behind it.
    /// </summary>
    public static void Call(string chain, string[] args)
    {
        const BindingFlags flags = BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.FlattenHierarchy;
        string[] parts = chain.Split('.');
        int first = parts.Length - 1;
        Type type = null;
        while (first > 0 && (type = TypeNamed(string.Join(".", parts, 0, first))) == null) first--;
        if (type == null) { Console.WriteLine("! no type in " + chain); return; }
        object target = null;
        for (int i = first; i < parts.Length; i++)
        {
            Type t = target == null ? type : target.GetType();
            string[] words = i == parts.Length - 1 ? args : new string[0];
            PropertyInfo p = t.GetProperty(parts[i], flags);
            FieldInfo f = t.GetField(parts[i], flags);
            MethodInfo m = t.GetMethods(flags).FirstOrDefault(x => x.Name == parts[i] && x.GetParameters().Length == words.Length);
            if (p == null && f == null && m == null) { Console.WriteLine("! " + t.Name + " has no " + parts[i]); return; }
            try { target = p != null ? p.GetValue(target) : f != null ? f.GetValue(target)
                    : m.Invoke(target, m.GetParameters().Select((a, k) => Word(words[k], a.ParameterType)).ToArray()); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw(); }
        }
    }

    /// <summary>A word as a value of the type: "null" for a reference, an enum's name, a number, a bool or the word itself.</summary>
    private static object Word(string word, Type type)
    {
        if (word == "null" && !type.IsValueType) return null;
        if (type.IsEnum) return Enum.Parse(type, word, true);
        return Convert.ChangeType(word, type, System.Globalization.CultureInfo.InvariantCulture);
    }

    private static Type TypeNamed(string name)
    {
        Engine.LoadAssemblies();
        return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
            .FirstOrDefault(t => t.FullName == name || (t.Name == name && !t.IsNested));
    }

    public static void Show(GameObject from)
    {
        if (from != null) Print(from.transform, 0);
        else foreach (GameObject root in Engine.Roots) Print(root.transform, 0);
    }

    private static void Print(Transform t, int depth)
    {
        string line = new string(' ', depth * 2) + t.name + (t.gameObject.activeSelf ? "" : " (inactive)");
        foreach (Component c in t.GetComponents<Component>())
            foreach (string p in new[] { "text", "value", "isOn" })
            {
                PropertyInfo pi = c.GetType().GetProperty(p, BindingFlags.Public | BindingFlags.Instance);
                if (pi == null || pi.GetIndexParameters().Length > 0 || c is Transform) continue;
                object v = pi.GetValue(c);
                if (v is string || v is float || v is bool || v is int) line += " " + c.GetType().Name + "." + p + "=" + Format(v);
            }
        // Where an object stands in the world, when it stands apart from its parent.
        Vector3 at = t.position;
        if (t.localPosition != Vector3.zero) line += " at (" + Format(at.x) + ", " + Format(at.y) + ", " + Format(at.z) + ")";
        Console.WriteLine(line);
        foreach (Transform child in t) Print(child, depth + 1);
    }

    private static string Format(object v)
    {
        if (v is float f) return f.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture);
        return v is string ? "\"" + v + "\"" : v.ToString();
    }
}
