// Stand-in for Unity's Object (the engine is not on this machine): names, fake-null after Destroy, Instantiate as a deep copy, Destroy, DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_Destroyed;
		string m_Name = "";
		internal static int s_NextId;
		internal int m_Id = ++s_NextId;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && m_Destroyed; }
		public override int GetHashCode() { return m_Id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original) { return Cloner.Clone(original); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!IsNull(obj)) Engine.ScheduleDestroy(obj, t);
		}
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
		/// <summary>
		/// Given a child object, this marks its root here, so the whole hierarchy is kept. Unity
		/// applies DontDestroyOnLoad only to root objects and logs a warning for others.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
		}
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.Objects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) return go;
				foreach (Component c in go.m_Components)
					if (!c.m_Destroyed && type.IsInstanceOfType(c) && (!(c is Behaviour) || ((Behaviour)c).enabled)) return c;
			}
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
	}

	// Instantiate: copies a GameObject hierarchy with its components; references inside the copy point to the copies.
	static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly EngineAssembly = typeof(Object).Assembly;

		public static Object Clone(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Component comp = original as Component;
			GameObject source = original as GameObject ?? (comp != null ? comp.gameObject : null);
			if (source == null)
			{
				Object copy = original is Material ? new Material((Material)original)
					: (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.m_Id = ++Object.s_NextId;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CloneObject(source, map, pairs);
			foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
			foreach (var p in pairs) p.Value.OnCloned();
			root.name = source.name + "(Clone)";
			root.transform.localPosition = source.transform.position;
			root.transform.localRotation = source.transform.rotation;
			UnityEngine.Engine.Created(root);
			return comp != null ? map[comp] : root;
		}

		static GameObject CloneObject(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject dst = new GameObject(src.name, true);
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.m_ActiveSelf = src.m_ActiveSelf;
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.m_LocalPosition = src.transform.m_LocalPosition;
			dst.transform.m_LocalRotation = src.transform.m_LocalRotation;
			dst.transform.m_LocalScale = src.transform.m_LocalScale;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_GameObject = dst;
				dst.m_Components.Add(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in src.transform.m_Children)
			{
				if (child.m_Destroyed) continue;
				GameObject cc = CloneObject(child.gameObject, map, pairs);
				cc.transform.m_Parent = dst.transform;
				dst.transform.m_Children.Add(cc.transform);
			}
			return dst;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				if (t == typeof(Object) || t == typeof(Component) || t == typeof(MonoBehaviour) || t == typeof(Transform)) continue;
				bool engine = t.Assembly == EngineAssembly;
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsInitOnly || f.IsLiteral) continue;
					if (!engine && !(f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false)) && !f.IsDefined(typeof(SerializeField), true)) continue;
					object v;
					if (Remap(f.GetValue(src), map, engine, 0, out v)) f.SetValue(dst, v);
				}
			}
		}

		static bool Remap(object value, Dictionary<Object, Object> map, bool engine, int depth, out object result)
		{
			result = value;
			if (value == null || value is string || value.GetType().IsValueType) return true;
			Object o = value as Object;
			if (o != null)
			{
				Object m;
				if (map.TryGetValue(o, out m)) result = m;
				return true;
			}
			if (depth > 7) return false;
			Array a = value as Array;
			if (a != null && a.Rank == 1)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { object e; if (Remap(a.GetValue(i), map, engine, depth + 1, out e)) n.SetValue(e, i); }
				result = n;
				return true;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) { object e; Remap(item, map, engine, depth + 1, out e); n.Add(e); }
				result = n;
				return true;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && !(value is Delegate) && !(value is IEnumerable))
			{
				object n = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
				CopyFields(value, n, map);
				result = n;
				return true;
			}
			return engine;
		}
	}
}
