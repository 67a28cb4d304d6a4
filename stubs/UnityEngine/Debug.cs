// Stands in for UnityEngine.Debug: each log is one line on standard output.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static void Write(string kind, object message)
		{
			Console.WriteLine(kind + (message == null ? "Null" : message.ToString()).Replace("\r", "").Replace("\n", " | "));
		}
		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogWarning(object message) { Write("[Warning] ", message); }
		public static void LogWarning(object message, Object context) { Write("[Warning] ", message); }
		/// <summary>
		/// Unlike Unity, also adds the message to Player.Errors.
		/// </summary>
		public static void LogError(object message) { Write("[Error] ", message); Player.Errors.Add(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
	}
}
