// Stands in for UnityEngine's renderers, collider, particle system, audio and text components: nothing is drawn or
// heard; each keeps the values set on it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		MaterialPropertyBlock m_block = new MaterialPropertyBlock();
		Material m_material;
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public Material sharedMaterial { get { return m_material; } set { m_material = value; } }
		public Material material
		{
			// Returns the shared material itself, where Unity hands back a copy for this renderer;
			// when none is set it makes one with a null shader.
			get { if (m_material == null) m_material = new Material((Shader)null); return m_material; }
			set { m_material = value; }
		}
		public void GetPropertyBlock(MaterialPropertyBlock dest)
		{
			dest.m_values.Clear();
			foreach (var p in m_block.m_values) dest.m_values[p.Key] = p.Value;
		}
		public void SetPropertyBlock(MaterialPropertyBlock properties)
		{
			m_block = new MaterialPropertyBlock();
			foreach (var p in properties.m_values) m_block.m_values[p.Key] = p.Value;
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		readonly List<Vector3> m_positions = new List<Vector3>();
		public Color startColor = Color.white, endColor = Color.white;
		public float startWidth = 1f, endWidth = 1f;
		public int positionCount
		{
			get { return m_positions.Count; }
			set { while (m_positions.Count < value) m_positions.Add(Vector3.zero); if (m_positions.Count > value) m_positions.RemoveRange(value, m_positions.Count - value); }
		}
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetPosition(int index, Vector3 position)
		{
			// Grows the list to fit the index, where Unity rejects an index past positionCount.
			if (index >= m_positions.Count) positionCount = index + 1;
			m_positions[index] = position;
		}
	}

	public class TrailRenderer : Renderer
	{
		public float time = 1f;
		public void Clear() { }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class ParticleSystem : Component
	{
		bool m_playing;
		public bool isPlaying { get { return m_playing; } }
		public void Play() { m_playing = true; }
		public void Play(bool withChildren) { m_playing = true; }
		public void Stop() { m_playing = false; }
		public void Stop(bool withChildren) { m_playing = false; }
		public void Pause() { m_playing = false; }
		public void Clear() { }
		public void Clear(bool withChildren) { }
	}

	public class AudioSource : Behaviour
	{
		bool m_playing;
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, mute, playOnAwake = true;
		public float time;
		/// <summary>
		/// Stays true until Stop or Pause, since no clip ever plays to its end here, unlike Unity.
		/// </summary>
		public bool isPlaying { get { return m_playing && clip != null; } }
		public void Play() { m_playing = true; }
		public void Play(ulong delay) { m_playing = true; }
		public void Stop() { m_playing = false; }
		public void Pause() { m_playing = false; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public class TextMesh : Component
	{
		public string text { get; set; }
		public Color color = Color.white;
		public TextAnchor anchor;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		string m_text = "";
		public virtual string text { get { return m_text; } set { m_text = value ?? ""; } }
		public Color color = Color.white;
	}
}
