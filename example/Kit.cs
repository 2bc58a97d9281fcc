/*
 * What a scene file gives the engine, written as code: objects, components with their field values,
 * prefabs, and blank placeholders for the art. Fill sets every reference a scene leaves unset:
 * an engine-typed field gets a blank child object (or a blank sprite or clip), and a reference to a
 * game component gets the scene's one instance of that type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
    public static class Kit
    {
        static readonly List<GameObject> made = new List<GameObject>();
        static readonly Assembly game = typeof(LVL).Assembly;

        /// <summary>A scene object, under parent when given.</summary>
        public static GameObject Obj(string name, GameObject parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent.transform, false);
            if (!active) go.SetActive(false);
            made.Add(go);
            return go;
        }

        /// <summary>A prefab: a template that Instantiate copies.</summary>
        public static GameObject Prefab(string name)
        {
            var go = Engine.Prefab(name);
            made.Add(go);
            return go;
        }

        /// <summary>Adds a component and sets its fields: name, value, name, value...</summary>
        public static T Add<T>(GameObject go, params object[] fields) where T : Component
        {
            T c = go.GetComponent<T>() ?? go.AddComponent<T>();
            for (int i = 0; i < fields.Length; i += 2) Set(c, (string)fields[i], fields[i + 1]);
            return c;
        }

        /// <summary>Sets a field, private ones too, found up the class chain.</summary>
        public static void Set(object target, string name, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (f == null) continue;
                if (value is Array a && f.FieldType.IsArray && a.GetType() != f.FieldType)
                {
                    var typed = Array.CreateInstance(f.FieldType.GetElementType(), a.Length);
                    Array.Copy(a, typed, a.Length);
                    value = typed;
                }
                f.SetValue(target, value);
                return;
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        /// <summary>A blank sprite standing for missing art.</summary>
        public static Sprite Blank(string name)
        {
            var s = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero, 100);
            s.name = name;
            return s;
        }

        /// <summary>Fills the unset references of everything made since the last Fill, then forgets it.</summary>
        public static void Fill()
        {
            for (int i = 0; i < made.Count; i++)
                foreach (var c in made[i].GetComponents<Component>().Where(c => c is MonoBehaviour))
                    FillFields(c, c.gameObject);
            made.Clear();
        }

        static void FillFields(object target, GameObject owner)
        {
            for (Type t = target.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    object v = f.GetValue(target);
                    if (typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType))
                    {
                        if ((UnityEngine.Object)v == null) f.SetValue(target, Make(f.FieldType, f.Name, owner));
                    }
                    else if (v is IList list && !(v is string))
                    {
                        Type e = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments().FirstOrDefault();
                        for (int i = 0; e != null && i < list.Count; i++)
                        {
                            if (typeof(UnityEngine.Object).IsAssignableFrom(e) && (UnityEngine.Object)list[i] == null)
                                list[i] = Make(e, f.Name + i, owner);
                            else if (list[i] != null && e.IsClass && e.Assembly == game)
                                FillFields(list[i], owner);
                        }
                    }
                    else if (v != null && f.FieldType.IsClass && f.FieldType.Assembly == game)
                    {
                        FillFields(v, owner);
                    }
                }
            }
        }

        static object Make(Type type, string name, GameObject owner)
        {
            if (type == typeof(Sprite)) return Blank(name);
            if (type == typeof(AudioClip)) return AudioClip.Create(name, 1f);
            if (type == typeof(Texture2D)) return new Texture2D(1, 1);
            if (type.Assembly == game)
            {
                // The scene being built (not another one still loaded beside it) and the persistent objects.
                var scenes = new HashSet<string>(made.Select(Engine.SceneOf).Where(s => s != null)) { "DontDestroyOnLoad" };
                var all = Engine.Live.Where(g => scenes.Contains(Engine.SceneOf(g))).Concat(made).Distinct()
                    .Select(g => g.GetComponent(type)).Where(c => c != null).ToList();
                return all.Count == 1 ? all[0] : null;
            }
            if (type == typeof(Camera) && Camera.main != null) return Camera.main;
            if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject)) return null;
            var go = new GameObject(name);
            go.transform.SetParent(owner.transform, false);
            if (type == typeof(GameObject)) return go;
            if (type == typeof(Transform) || type == typeof(RectTransform)) return go.transform;
            if (type == typeof(TMPro.TMP_Text)) type = typeof(TMPro.TextMeshProUGUI);
            return go.GetComponent(type) ?? go.AddComponent(type);
        }
    }

    /// <summary>A point of the screen: `mouse` and `drag` over its object move the pointer (Input.mousePosition) there.</summary>
    public class ScreenPoint : MonoBehaviour
    {
        public Vector2 at;
    }
}
