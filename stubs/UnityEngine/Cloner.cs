// Stand-in for the Unity engine: Instantiate's deep copy of a game object and its children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Copies public and [SerializeField] fields of scripts, with references into the copied
	/// hierarchy pointing at the copies and arrays and lists copied; engine components copy all
	/// their state.
	/// </summary>
	static class Cloner
	{
		internal static T Clone<T>(T original, Tuple<Vector3, Quaternion> pose) where T : Object
		{
			// A source that is neither a GameObject nor a Component fails the cast here with an
			// InvalidCastException, whereas Unity's Instantiate also copies other objects such as
			// ScriptableObjects and materials.
			GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var created = new List<Component>();
			GameObject copy = CloneTree(src, map, created);
			copy.name = src.name + "(Clone)";
			copy.transform.m_LocalPosition = pose != null ? pose.Item1 : src.transform.position;
			copy.transform.m_LocalRotation = pose != null ? pose.Item2.Normalized() : src.transform.rotation;
			foreach (var kv in map)
			{
				if (kv.Key is Component && !(kv.Key is Transform))
				{
					CopyFields(kv.Key, kv.Value, map);
				}
			}
			foreach (Component c in created)
			{
				EngineHost.Register(c);
			}
			foreach (Component c in created)
			{
				if (!c.m_Destroyed)
				{
					EngineHost.Arrived(c);
				}
			}
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<Component> created)
		{
			GameObject go = new GameObject(src.name);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.tag = src.tag;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.m_LocalPosition = src.transform.m_LocalPosition;
			go.transform.m_LocalRotation = src.transform.m_LocalRotation;
			go.transform.m_LocalScale = src.transform.m_LocalScale;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed)
				{
					continue;
				}
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.m_GameObject = go;
				go.m_Components.Add(nc);
				map[c] = nc;
				created.Add(nc);
			}
			foreach (Transform child in src.transform.m_Children)
			{
				GameObject cc = CloneTree(child.gameObject, map, created);
				cc.transform.m_Parent = go.transform;
				go.transform.m_Children.Add(cc.transform);
			}
			return go;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly)
					{
						continue;
					}
					if (!engine && (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsDefined(typeof(NonSerializedAttribute), false) || !Serialized(f.FieldType)))
					{
						continue;
					}
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
			if (src is Behaviour)
			{
				((Behaviour)dst).m_Enabled = ((Behaviour)src).m_Enabled;
			}
		}

		static bool Serialized(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
			{
				return true;
			}
			// Nested arrays and lists and multi-dimensional arrays count as serialized here, while
			// Unity's serializer skips such fields.
			if (t.IsArray)
			{
				return Serialized(t.GetElementType());
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				return Serialized(t.GetGenericArguments()[0]);
			}
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v == null)
			{
				return null;
			}
			Object o = v as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type t = v.GetType();
			if (t.IsValueType || t == typeof(string))
			{
				return v;
			}
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					n.SetValue(Remap(a.GetValue(i), map), i);
				}
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v)
				{
					n.Add(Remap(e, map));
				}
				return n;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(Object).Assembly)
			{
				object n = t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, n, map);
				return n;
			}
			return v;
		}
	}
}
