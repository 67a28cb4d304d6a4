// Stands in for the Firebase plug-in's database object (Java, reached through AndroidJavaObject): a JSON document
// tree kept in a file under persistentDataPath, shared by every player of this machine. A load answers through
// PopLoadDataResult(id) with the node as JSON, or ERR_DATA_IS_NULL; an update merges the given children at a path.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;

namespace FirebasePlugin
{
	[JavaClass("com.magneticpuzzle.firebase.FirebaseUnityDatabase")]
	public class FirebaseUnityDatabase
	{
		string m_myPath;
		int m_lastRequestID;
		readonly Dictionary<int, string> m_results = new Dictionary<int, string>();

		static string FilePath
		{
			get { return System.IO.Path.Combine(Application.persistentDataPath, "firebase_database.json"); }
		}

		public void SetMyDatabase(string path)
		{
			m_myPath = path;
		}

		public FirebaseUnityMyDatabase getMyDatabase()
		{
			return m_myPath == null ? null : new FirebaseUnityMyDatabase(m_myPath);
		}

		public int LoadDataFromMainDatabase(string path)
		{
			return Load(path);
		}

		public int LoadDataFromMyDatabase(string child)
		{
			return m_myPath == null ? Answer("ERR_DATABASE_IS_NOT_VALID") : Load(m_myPath + "/" + child);
		}

		public string PopLoadDataResult(int id)
		{
			string result;
			if (m_results.TryGetValue(id, out result))
				m_results.Remove(id);
			return result;
		}

		public void UpdateChildrenToMainDatabase(string json, string path)
		{
			Update(json, path);
		}

		public void UpdateChildrenToMyDatabase(string json, string child)
		{
			if (m_myPath != null)
				Update(json, m_myPath + "/" + child);
		}

		int Answer(string result)
		{
			m_results[++m_lastRequestID] = result;
			return m_lastRequestID;
		}

		int Load(string path)
		{
			JsonNode node = Find(ReadTree(), path, false);
			return Answer(node == null ? "ERR_DATA_IS_NULL" : node.ToJsonString());
		}

		void Update(string json, string path)
		{
			JsonObject tree = ReadTree();
			JsonObject node = (JsonObject)Find(tree, path, true);
			foreach (var child in (JsonObject)JsonNode.Parse(json))
				node[child.Key] = child.Value == null ? null : child.Value.DeepClone();
			Prune(tree);
			File.WriteAllText(FilePath, tree.ToJsonString());
		}

		static JsonObject ReadTree()
		{
			return File.Exists(FilePath) ? (JsonObject)JsonNode.Parse(File.ReadAllText(FilePath)) : new JsonObject();
		}

		// the node at a '/'-separated path, made (as objects) on the way when asked
		static JsonNode Find(JsonObject root, string path, bool make)
		{
			JsonNode node = root;
			foreach (string key in path.Split('/').Where(k => k.Length > 0))
			{
				JsonObject parent = node as JsonObject;
				if (parent == null)
					return null;
				if (make && !(parent[key] is JsonObject))
					parent[key] = new JsonObject();
				node = parent[key];
			}
			return node;
		}

		// as in Firebase, a null or an empty object is no node at all
		static void Prune(JsonObject node)
		{
			foreach (var child in node.ToList())
			{
				if (child.Value is JsonObject obj)
					Prune(obj);
				if (child.Value == null || (child.Value is JsonObject o && o.Count == 0))
					node.Remove(child.Key);
			}
		}
	}
}
