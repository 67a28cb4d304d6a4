// Stands in for UnityEngine.Resources: text assets are the files under Resources/ beside the program (any extension),
// a ScriptableObject loads from a JSON file of its fields, art and sound are blank placeholders, and a missing
// prefab is a blank object that carries whatever component the code asks of it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

		/// <summary>The folder the assets are read from: Resources/ beside the program.</summary>
		public static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		static string FileOf(string path)
		{
			var full = Path.Combine(Root, path.Replace('\\', '/'));
			var dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			var name = Path.GetFileName(full);
			foreach (var f in Directory.GetFiles(dir))
				if (Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta")) return f;
			return null;
		}

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			string key = type.FullName + ":" + path;
			Object o;
			if (s_cache.TryGetValue(key, out o) && o != null) return o;
			o = Make(path, type);
			if (o != null) { o.name = Path.GetFileName(path); s_cache[key] = o; }
			return o;
		}

		static Object Make(string path, Type type)
		{
			var file = FileOf(path);
			// untyped: the file there, else nothing (as Unity's untyped Load of a missing asset)
			if (type == typeof(TextAsset) || type == typeof(Object))
				return file == null ? null : new TextAsset(File.ReadAllBytes(file));
			if (typeof(ScriptableObject).IsAssignableFrom(type))
			{
				if (file == null) return null;
				var so = (ScriptableObject)Activator.CreateInstance(type, true);
				JsonFields.Read(so, File.ReadAllText(file));
				return so;
			}
			if (type == typeof(GameObject))
			{
				var prefab = new GameObject(Path.GetFileName(path));
				Player.MakeAsset(prefab);
				prefab.m_blank = true;
				return prefab;
			}
			if (typeof(Component).IsAssignableFrom(type))
			{
				var prefab = (GameObject)Load(path, typeof(GameObject));
				return prefab.GetComponent(type);
			}
			if (type.IsAbstract) return null;
			return (Object)Activator.CreateInstance(type, true);
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			var list = new List<T>();
			var dir = Path.Combine(Root, path);
			if (Directory.Exists(dir))
				foreach (var f in Directory.GetFiles(dir))
					if (!f.EndsWith(".meta"))
					{
						var o = Load<T>(Path.Combine(path, Path.GetFileNameWithoutExtension(f)));
						if (o != null) list.Add(o);
					}
			return list.ToArray();
		}

		internal static void Reset() { s_cache.Clear(); }
	}

	/// <summary>Reads a JSON object's members into the fields of the same name (ScriptableObject assets); a reference to
	/// an asset (alone, or in an array or list) is its Resources path.</summary>
	internal static class JsonFields
	{
		static readonly JsonSerializerOptions s_options = new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = true };

		internal static void Read(object target, string json)
		{
			using (var doc = JsonDocument.Parse(json))
				foreach (var member in doc.RootElement.EnumerateObject())
				{
					for (var t = target.GetType(); t != null; t = t.BaseType)
					{
						var f = t.GetField(member.Name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
						if (f == null) continue;
						try
						{
							// an asset reference is written as its Resources path
							var element = f.FieldType.IsArray ? f.FieldType.GetElementType()
								: f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) ? f.FieldType.GetGenericArguments()[0] : null;
							if (typeof(Object).IsAssignableFrom(f.FieldType) && member.Value.ValueKind == JsonValueKind.String)
								f.SetValue(target, Resources.Load(member.Value.GetString(), f.FieldType));
							else if (element != null && typeof(Object).IsAssignableFrom(element) && member.Value.ValueKind == JsonValueKind.Array)
							{
								var assets = new List<Object>();
								foreach (var item in member.Value.EnumerateArray()) assets.Add(item.ValueKind == JsonValueKind.String ? Resources.Load(item.GetString(), element) : null);
								var array = Array.CreateInstance(element, assets.Count);
								for (int i = 0; i < assets.Count; i++) array.SetValue(assets[i], i);
								f.SetValue(target, f.FieldType.IsArray ? array : Activator.CreateInstance(f.FieldType, array));
							}
							else
								f.SetValue(target, JsonSerializer.Deserialize(member.Value.GetRawText(), f.FieldType, s_options));
						}
						catch (Exception e) { Debug.LogError("Resources: field " + member.Name + " of " + target.GetType().Name + ": " + e.Message); }
						break;
					}
				}
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] m_bytes;
		public TextAsset() : this(new byte[0]) { }
		public TextAsset(string text) : this(System.Text.Encoding.UTF8.GetBytes(text)) { }
		internal TextAsset(byte[] bytes) { m_bytes = bytes; }
		public byte[] bytes { get { return m_bytes; } }
		public string text
		{
			get
			{
				var s = System.Text.Encoding.UTF8.GetString(m_bytes);
				return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
			}
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			Player.Call(so, "Awake", null, false);
			Player.Call(so, "OnEnable", null, false);
			return so;
		}
	}
}
