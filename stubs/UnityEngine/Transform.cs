// Stands in for UnityEngine.Transform: parent and children, found by path, with position, rotation and scale kept as values.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> m_children = new List<Transform>();
		Transform m_parent;
		Vector3 m_localPosition, m_localScale = Vector3.one, m_eulerAngles;
		Quaternion m_localRotation = Quaternion.identity;

		public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, m_parent)) return;
			var world = position;
			bool wasActive = gameObject.activeInHierarchy;
			if (m_parent != null) m_parent.m_children.Remove(this);
			m_parent = p;
			if (p != null) p.m_children.Add(this);
			Player.Reparented(gameObject);
			// Only the position survives the move here; Unity's SetParent with worldPositionStays
			// also keeps the world rotation and scale.
			if (worldPositionStays) position = world;
			if (wasActive != gameObject.activeInHierarchy) Player.Refresh(gameObject);
		}
		public Transform root { get { var t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }
		public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

		/// <summary>A child by name, or by a path of names separated by '/'.</summary>
		public Transform Find(string path)
		{
			var t = this;
			foreach (var part in path.Split('/'))
			{
				Transform next = null;
				foreach (var c in t.m_children) if (c.gameObject.name == part && !c.m_destroyed) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; m_eulerAngles = value.eulerAngles; } }
		public Vector3 localEulerAngles { get { return m_eulerAngles; } set { m_eulerAngles = value; m_localRotation = Quaternion.Euler(value); } }
		/// <summary>
		/// Both eulerAngles and rotation return the local values here, while in Unity they are
		/// world values that include the parents' rotations.
		/// </summary>
		public Vector3 eulerAngles { get { return m_eulerAngles; } set { localEulerAngles = value; } }
		public Quaternion rotation { get { return m_localRotation; } set { localRotation = value; } }
		public Vector3 lossyScale
		{
			get { var s = m_localScale; for (var p = m_parent; p != null; p = p.m_parent) s = Vector3.Scale(s, p.m_localScale); return s; }
		}

		// World position: parents' positions and scales add up (rotation is kept but not applied: nothing is drawn).
		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}
		public Vector3 TransformPoint(Vector3 p) { return position + Vector3.Scale(p, lossyScale); }
		public Vector3 InverseTransformPoint(Vector3 p) { return Vector3.Unscale(p - position, lossyScale); }
		public void Translate(Vector3 translation) { position += translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 euler) { localEulerAngles += euler; }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		/// <summary>
		/// These are fixed world axes whatever the rotation, unlike Unity, which turns them with
		/// the transform.
		/// </summary>
		public Vector3 up { get { return Vector3.up; } }
		public Vector3 right { get { return Vector3.right; } }
		public Vector3 forward { get { return Vector3.forward; } }
	}
}
