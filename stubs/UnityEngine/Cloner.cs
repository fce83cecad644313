// Stand-in for the Unity engine: Instantiate. Copies an object's hierarchy with its components and
// their serialized fields (public or [SerializeField], of types Unity serializes); references to
// objects and components inside the copied hierarchy point into the copy, others stay as they were.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            return Clone(original, position, rotation, parent, false);
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent, bool keepName)
        {
            Component srcComponent = original as Component;
            GameObject src = srcComponent != null ? srcComponent.gameObject : original as GameObject;
            if (src == null) return original.CloneAsset();

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            List<GameObject> made = new List<GameObject>();
            GameObject root = CopyTree(src, map, pairs, made);
            foreach (KeyValuePair<Component, Component> p in pairs) CopyComponent(p.Key, p.Value, map);

            root.m_Name = keepName ? src.m_Name : src.m_Name + "(Clone)";
            Transform rt = root.m_Transform;
            if ((object)parent != null) rt.SetParent(parent, false);
            if (position.HasValue)
            {
                rt.position = position.Value;
                rt.rotation = rotation ?? Quaternion.identity;
            }
            else if ((object)parent == null && !src.m_IsAsset)
            {
                rt.localPosition = src.m_Transform.position;
                rt.localRotation = src.m_Transform.rotation;
            }
            foreach (GameObject go in made) go.m_Building = false;
            Engine.RefreshLife(root);
            return srcComponent != null ? (Object)map[srcComponent] : root;
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs, List<GameObject> made)
        {
            GameObject dst = new GameObject(src.m_Name, false);
            made.Add(dst);
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.isStatic = src.isStatic;
            dst.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = dst;
            map[src.m_Transform] = dst.m_Transform;
            dst.m_Transform.localPosition = src.m_Transform.localPosition;
            dst.m_Transform.localRotation = src.m_Transform.localRotation;
            dst.m_Transform.localScale = src.m_Transform.localScale;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component d = Engine.CreateComponent(c.GetType());
                dst.AttachComponent(d);
                Engine.ComponentAdded(d);
                map[c] = d;
                pairs.Add(new KeyValuePair<Component, Component>(c, d));
            }
            foreach (Transform child in src.m_Transform.m_Children)
            {
                if (child.m_Destroyed) continue;
                GameObject cd = CopyTree(child.m_GameObject, map, pairs, made);
                cd.m_Transform.m_Parent = dst.m_Transform;
                dst.m_Transform.m_Children.Add(cd.m_Transform);
            }
            return dst;
        }

        static bool IsEngine(Type t) { return t.Assembly == typeof(Object).Assembly; }

        static void CopyComponent(Component src, Component dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour) && t != typeof(Transform) && t != null; t = t.BaseType)
            {
                bool engine = IsEngine(t);
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                    if (!engine && (!(f.IsPublic || HasAttribute(f, "SerializeField")) || !Serializable(f.FieldType))) continue;
                    f.SetValue(dst, Map(f.GetValue(src), map, engine));
                }
            }
            if (src is Behaviour) ((Behaviour)dst).m_Enabled = ((Behaviour)src).m_Enabled;
            dst.EngineCloned(src, map);
        }

        internal static bool HasAttribute(MemberInfo m, string name)
        {
            foreach (object a in m.GetCustomAttributes(true))
                if (a.GetType().Name == name || a.GetType().Name == name + "Attribute") return true;
            return false;
        }

        // The field types Unity serializes.
        internal static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsPointer) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsGenericType) return false;
            if (t.IsValueType && IsEngine(t)) return true;
            return t.IsSerializable;
        }

        static object Map(object v, Dictionary<object, object> map, bool engine)
        {
            if (v == null) return null;
            Object o = v as Object;
            if (o != null)
            {
                object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType || v is Delegate) return v;
            object done;
            // Copies are remembered by reference, so a plain class instance shared by two fields
            // stays shared in the copy and cycles end. Unity's serializer instead writes each
            // field's instance separately, so shared plain instances become separate copies there.
            if (map.TryGetValue(v, out done)) return done;
            if (t.IsArray)
            {
                Array a = (Array)v;
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = copy;
                for (int i = 0; i < a.Length; i++) copy.SetValue(Map(a.GetValue(i), map, engine), i);
                return copy;
            }
            if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(List<>) || (engine && v is IList)))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                map[v] = copy;
                foreach (object e in (IList)v) copy.Add(Map(e, map, engine));
                return copy;
            }
            if (engine && v is IDictionary)
            {
                IDictionary copy = (IDictionary)Activator.CreateInstance(t);
                map[v] = copy;
                foreach (DictionaryEntry e in (IDictionary)v) copy[e.Key] = Map(e.Value, map, engine);
                return copy;
            }
            if (!t.IsSerializable) return v;
            object obj = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            map[v] = obj;
            for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                foreach (FieldInfo f in bt.GetFields(Fields))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                    if (!engine && (!(f.IsPublic || HasAttribute(f, "SerializeField")) || !Serializable(f.FieldType))) continue;
                    f.SetValue(obj, Map(f.GetValue(v), map, engine));
                }
            return obj;
        }
    }
}
