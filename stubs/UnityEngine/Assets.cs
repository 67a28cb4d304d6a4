// Stands in for UnityEngine's art and sound assets: blank placeholders that keep the values set on them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		internal int m_width = 1, m_height = 1;
		public virtual int width { get { return m_width; } set { m_width = value; } }
		public virtual int height { get { return m_height; } set { m_height = value; } }
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { m_width = width; m_height = height; }
		public void Apply() { }
	}

	public class Sprite : Object
	{
		Texture2D m_texture = new Texture2D();
		public Texture2D texture { get { return m_texture; } }
		public Rect textureRect { get { return new Rect(0, 0, m_texture.width, m_texture.height); } }
		public Rect rect { get { return textureRect; } }
		public Bounds bounds { get { return new Bounds(); } }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { m_texture = texture ?? new Texture2D() }; }
	}

	public struct Bounds
	{
		public Vector3 center, size;
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Fixed at one second for every clip.
		/// </summary>
		public float length { get { return 1f; } }
	}

	public class Font : Object { }

	public class Shader : Object
	{
		static readonly Dictionary<string, int> s_ids = new Dictionary<string, int>();
		public static Shader Find(string name) { return new Shader { name = name }; }
		public static int PropertyToID(string name)
		{
			int id;
			if (!s_ids.TryGetValue(name, out id)) s_ids[name] = id = s_ids.Count + 1;
			return id;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_values = new Dictionary<string, object>();
		Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; foreach (var p in source.m_values) m_values[p.Key] = p.Value; }
		public Shader shader { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		/// <summary>
		/// Always true here; Unity answers from the shader's properties.
		/// </summary>
		public bool HasProperty(string name) { return true; }
		public Color GetColor(string name) { object v; return m_values.TryGetValue(name, out v) ? (Color)v : Color.white; }
		public void SetColor(string name, Color value) { m_values[name] = value; }
		public float GetFloat(string name) { object v; return m_values.TryGetValue(name, out v) ? (float)v : 0f; }
		public void SetFloat(string name, float value) { m_values[name] = value; }
	}

	public class MaterialPropertyBlock
	{
		internal readonly Dictionary<object, object> m_values = new Dictionary<object, object>();
		public void SetColor(int nameID, Color value) { m_values[nameID] = value; }
		public void SetColor(string name, Color value) { m_values[Shader.PropertyToID(name)] = value; }
		public void SetVector(string name, Vector4 value) { m_values[Shader.PropertyToID(name)] = value; }
		public void SetFloat(string name, float value) { m_values[Shader.PropertyToID(name)] = value; }
		public void Clear() { m_values.Clear(); }
	}

	public class AssetBundle : Object
	{
		/// <summary>
		/// Always empty; a real bundle returns its assets of type T.
		/// </summary>
		public T[] LoadAllAssets<T>() where T : Object { return new T[0]; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public class RuntimeAnimatorController : Object { }

	public class AnimationEvent
	{
		internal string m_state;
		internal object m_parameter;
		public string stringParameter, functionName;
		public int intParameter;
		public float floatParameter, time;
	}
}
