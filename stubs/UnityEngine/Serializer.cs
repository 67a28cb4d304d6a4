// Stands in for Unity's serialization as far as the player needs it: which fields of a script are serialized
// (the references the scene fills, the values Instantiate copies) and the copy itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Serializer
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static bool EngineBase(Type t) { return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(object); }

		/// <summary>Serialized fields the inspector shows: public or [SerializeField], not [NonSerialized] or [HideInInspector].</summary>
		internal static List<FieldInfo> Fields(Type type) { return Fields(type, true); }

		static List<FieldInfo> Fields(Type type, bool inspectorOnly)
		{
			var list = new List<FieldInfo>();
			bool stub = type.Assembly == typeof(Serializer).Assembly;
			for (var t = type; t != null && !EngineBase(t); t = t.BaseType)
				foreach (var f in t.GetFields(Declared))
				{
					if (f.IsLiteral || (f.IsInitOnly && !stub)) continue;
					bool serialized = stub || ((f.IsPublic && !f.IsNotSerialized) || f.IsDefined(typeof(SerializeField), false));
					if (!serialized || (inspectorOnly && f.IsDefined(typeof(HideInInspector), false))) continue;
					list.Add(f);
				}
			return list;
		}

		/// <summary>Copies the serialized fields of one component to its copy; references into the copied tree point into the copy.</summary>
		internal static void CopyFields(object from, object to, Dictionary<object, object> map, int depth = 0)
		{
			if (from is Behaviour b) ((Behaviour)to).m_enabled = b.m_enabled;
			foreach (var f in Fields(from.GetType(), false)) f.SetValue(to, Copy(f.GetValue(from), map, depth));
		}

		static object Copy(object value, Dictionary<object, object> map, int depth)
		{
			if (value == null || value is string || value.GetType().IsValueType || value is Delegate) return value;
			if (value is Object)
			{
				object mapped;
				return map.TryGetValue(value, out mapped) ? mapped : value;
			}
			if (value is Array a)
			{
				var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
				return copy;
			}
			var type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				var dict = (IDictionary)Activator.CreateInstance(type);
				foreach (DictionaryEntry e in (IDictionary)value) dict[Copy(e.Key, map, depth + 1)] = Copy(e.Value, map, depth + 1);
				return dict;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (var item in (IList)value) list.Add(Copy(item, map, depth + 1));
				return list;
			}
			if (type.IsSerializable && depth < 6 && type.Assembly != typeof(object).Assembly && type.GetConstructor(Type.EmptyTypes) != null)
			{
				var copy = Activator.CreateInstance(type, true);
				CopyFields(value, copy, map, depth + 1);
				return copy;
			}
			return value;
		}
	}
}
