// Scene fields: gives a behaviour's unset public fields placeholder objects named after their field path,
// and shows what the scene's scripts refer to. Arrays get nine; nested [Serializable] groups are filled too.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Fields
{
    const int ArrayLength = 9;

    // New GameObjects stay inactive until the builder turns on those the scene starts with; widgets are on.
    public static void Fill(object owner, string prefix = "")
    {
        foreach (var (field, path) in Walk(owner, prefix))
        {
            var type = field.FieldType;
            var value = field.GetValue(owner);
            if (type.IsArray && Placeholder(type.GetElementType()))
            {
                if (value != null && ((Array)value).Length > 0) continue;
                var items = Array.CreateInstance(type.GetElementType(), ArrayLength);
                for (int i = 0; i < ArrayLength; i++) items.SetValue(Make(type.GetElementType(), path + "[" + i + "]"), i);
                field.SetValue(owner, items);
            }
            else if (Placeholder(type))
            {
                if ((Object)value == null) field.SetValue(owner, Make(type, path));
            }
            else if (Group(type))
            {
                if (value == null) field.SetValue(owner, value = Activator.CreateInstance(type));
                Fill(value, path + ".");
            }
        }
    }

    static IEnumerable<(FieldInfo, string)> Walk(object owner, string prefix)
    {
        return owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
            .Where(f => !f.IsDefined(typeof(HideInInspector)))
            .Select(f => (f, prefix + f.Name));
    }

    static bool Placeholder(Type type) { return typeof(Object).IsAssignableFrom(type) && !typeof(ScriptableObject).IsAssignableFrom(type); }

    static bool Group(Type type) { return type.IsClass && type.Namespace == null && type.IsDefined(typeof(SerializableAttribute)); }

    static Object Make(Type type, string name)
    {
        if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
        {
            var asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        var go = new GameObject(name);
        if (type != typeof(GameObject)) return type == typeof(Transform) ? go.transform : go.AddComponent(type);
        go.SetActive(false);
        return go;
    }

    // Each active object that the scene's scripts refer to, with its text, picture, material or fill.
    public static void Show()
    {
        var seen = new HashSet<GameObject>();
        foreach (var behaviour in Host.Objects.Where(o => o.activeInHierarchy).SelectMany(Host.Components).OfType<MonoBehaviour>().ToList())
            Show(behaviour, behaviour.name, "", seen);
        // The health bars, which the scripts find by name, once they have a fill to tell: "Jeep0/Canvas/Epower".
        foreach (var bar in Host.Objects.Where(o => o.activeInHierarchy && !seen.Contains(o)).Select(o => o.GetComponent<Image>()).Where(i => i != null && i.fillAmount < 1f))
            Console.WriteLine(bar.transform.parent.parent.name + "/" + bar.transform.parent.name + "/" + bar.name + "  fill " + bar.fillAmount.ToString("0.00"));
        // What the engine draws over the screen by itself: a fade.
        foreach (var fade in Host.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<GUITexture>()).Where(t => t != null))
            Console.WriteLine(fade.name + "  fade alpha " + fade.color.a.ToString("0.00"));
    }

    static void Show(object owner, string ownerName, string prefix, HashSet<GameObject> seen)
    {
        foreach (var (field, path) in Walk(owner, prefix))
        {
            var value = field.GetValue(owner);
            if (value is Array items)
            {
                for (int i = 0; i < items.Length; i++) Line(items.GetValue(i) as Object, ownerName, path + "[" + i + "]", seen);
            }
            else if (value is Object obj) Line(obj, ownerName, path, seen);
            else if (value != null && Group(field.FieldType)) Show(value, ownerName, path + ".", seen);
        }
    }

    // A panel named after its field (an array's item by the array) is shown while it is on; any other object when
    // it has something to tell. An image with its colour's alpha at 0 is not seen. A layer is told where it is the
    // cameras' (a map patch's), not the physics' (a racer's, on its collider).
    static void Line(Object obj, string ownerName, string path, HashSet<GameObject> seen)
    {
        var go = obj as GameObject ?? (obj as Component)?.gameObject;
        if (go == null || !go.activeInHierarchy || seen.Contains(go)) return;
        var parts = new List<string> { ownerName + "." + path };
        if (go.GetComponent<Text>() is Text text && text.text != "") parts.Add("\"" + text.text + "\"");
        if (go.GetComponent<InputField>() is InputField input && input.text != "") parts.Add("typed \"" + input.text + "\"");
        if (go.GetComponent<Image>() is Image image)
        {
            if (image.color.a <= 0f) return;
            if (image.sprite != null) parts.Add("sprite " + image.sprite.name);
            if (image.fillAmount < 1f) parts.Add("fill " + image.fillAmount.ToString("0.00"));
        }
        if (go.GetComponent<Renderer>() is Renderer renderer && renderer.material != null) parts.Add("material " + renderer.material.name);
        if (go.GetComponent<Scrollbar>() is Scrollbar scrollbar) parts.Add("value " + scrollbar.value.ToString("0.00"));
        if (go.layer != 0 && go.GetComponent<Collider>() == null) parts.Add("layer " + go.layer);
        if (parts.Count == 1 && !(obj is GameObject && (go.name == path || go.name == path.Split('[')[0]))) return;
        seen.Add(go);
        Console.WriteLine(string.Join("  ", parts));
    }
}
