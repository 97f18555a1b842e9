// Shared pieces for the scene builders: objects, texts, curves, sounds, and blank placeholders for unset references.
using System;
using System.Reflection;
using TMPro;
using UnityEngine;

public static class Make
{
    public const string PlaceholderPrefix = "(placeholder) ";

    public static GameObject Object(string name, Transform parent = null, float x = 0f, float y = 0f)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    public static T Object<T>(string name, Transform parent = null, float x = 0f, float y = 0f) where T : Component =>
        Object(name, parent, x, y).AddComponent<T>();

    public static TextMeshProUGUI Text(string name, Transform parent, string text, float x = 0f, float y = 0f)
    {
        TextMeshProUGUI tmp = Object<TextMeshProUGUI>(name, parent, x, y);
        tmp.text = text;
        return tmp;
    }

    // A text the game translates: its LabelLocalization shows the translation of id.
    public static LabelLocalization Label(string name, Transform parent, string id, float x = 0f, float y = 0f)
    {
        LabelLocalization label = Text(name, parent, id, x, y).gameObject.AddComponent<LabelLocalization>();
        label.id = id;
        return label;
    }

    // A label without a text of its own on the object: the game translates its ids soon after the start.
    public static void Strings(Component owner, params string[] ids)
    {
        LabelLocalization label = owner.gameObject.AddComponent<LabelLocalization>();
        label.multipleStrings = ids;
        label.delayFirstCustomStart = 0.05f;
    }

    // A menu item's scaler: the item grows a little while selected.
    public static MenuScaler Scaler(GameObject go)
    {
        MenuScaler scaler = go.AddComponent<MenuScaler>();
        scaler.selectedCurve = scaler.yCurveSelected = Curve(1f, 1.2f);
        scaler.nonSelectedCurve = scaler.yCurveNonSelected = Curve(1.2f, 1f);
        return scaler;
    }

    // Goes from one value to the other over time 0..1 in a straight line.
    public static AnimationCurve Curve(float from, float to) =>
        new AnimationCurve(new Keyframe(0f, from, to - from, to - from), new Keyframe(1f, to, to - from, to - from));

    // A blank sound: one blank clip at full volume.
    public static AudioFiles Sound(string name)
    {
        AudioFiles sound = ScriptableObject.CreateInstance<AudioFiles>();
        sound.name = name;
        sound.audioClip = new[] { new AudioClip { name = name } };
        return sound;
    }

    // Each scene has its own main camera; SoundEffectManager follows it.
    public static Camera Camera()
    {
        Camera cam = Object<Camera>("Main Camera", null, 0f, 0f);
        cam.transform.localPosition = new Vector3(0f, 0f, -10f);
        cam.gameObject.tag = "MainCamera";
        return cam;
    }

    // Fills every still-unset serialized reference of these scripts whose type is an engine type
    // (GameObject, Transform, Image, Text, Sprite, Font, AudioSource ...) or AudioFiles with a blank
    // one, kept under the script's object. The game's own scripts and assets are left for the builder.
    public static void Placeholders(params Component[] scripts)
    {
        foreach (Component script in scripts)
            for (Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && f.GetValue(script) == null)
                    {
                        UnityEngine.Object blank = Blank(f.FieldType, PlaceholderPrefix + f.Name, script.transform);
                        if (blank != null) f.SetValue(script, blank);
                    }
    }

    static UnityEngine.Object Blank(Type type, string name, Transform owner)
    {
        if (type == typeof(AudioFiles)) return Sound(name);
        if (!typeof(UnityEngine.Object).IsAssignableFrom(type) || type.Assembly != typeof(GameObject).Assembly || type.IsAbstract
            || typeof(MonoBehaviour).IsAssignableFrom(type)) return null;
        if (type == typeof(GameObject)) return Object(name, owner);
        if (type == typeof(Transform)) return Object(name, owner).transform;
        if (typeof(Component).IsAssignableFrom(type)) return Object(name, owner).AddComponent(type);
        if (typeof(ScriptableObject).IsAssignableFrom(type)) return ScriptableObject.CreateInstance(type);
        if (type.GetConstructor(Type.EmptyTypes) == null) return null;
        UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
        asset.name = name;
        return asset;
    }
}
