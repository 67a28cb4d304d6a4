// Stands in for UnityEngine.Object: the base of every engine object; a destroyed object compares equal to null.
using System;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideInHierarchy = 1, DontSave = 52 }

	public class Object
	{
		static int s_nextId;
		internal int m_id = ++s_nextId;
		internal void NewId() { m_id = ++s_nextId; m_destroyed = false; }
		internal bool m_destroyed;
		string m_name = string.Empty;

		public virtual string name { get { return m_name; } set { m_name = value; } }
		public HideFlags hideFlags { get; set; }
		public int GetInstanceID() { return m_id; }

		static bool IsNull(Object o) { return (object)o == null || o.m_destroyed; }
		public static bool operator ==(Object x, Object y)
		{
			if (IsNull(x) || IsNull(y)) return IsNull(x) && IsNull(y);
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }
		// the same object (lists of the engine rely on it), or null for a destroyed one
		public override bool Equals(object other) { return other == null ? IsNull(this) : ReferenceEquals(this, other); }
		public override int GetHashCode() { return m_id; }
		public override string ToString() { return m_name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Player.Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Player.Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { Player.DestroyNow(obj); }
		public static void DestroyObject(Object obj) { Player.Destroy(obj, 0f); }
		public static void DestroyObject(Object obj, float t) { Player.Destroy(obj, t); }
		public static void DontDestroyOnLoad(Object target) { Player.Keep(target); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Player.Clone(original, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Player.Clone(original, parent); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var copy = (T)Player.Clone(original, null);
			var t = Player.TransformOf(copy);
			if (t != null) { t.position = position; t.rotation = rotation; }
			return copy;
		}
		public static Object Instantiate(Object original) { return Player.Clone(original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate<Object>(original, position, rotation); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			foreach (var o in Player.FindAll(type, false)) return o;
			return null;
		}
	}
}
