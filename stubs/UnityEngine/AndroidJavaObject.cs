// Stands in for UnityEngine.AndroidJavaObject: a Java class name routes to the C# stand-in under
// stubs/ that carries [JavaClass("that.java.ClassName")]; Call invokes its method of the same name. An unknown
// class throws AndroidJavaException, as on a phone without the plug-in.
using System;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class JavaClassAttribute : Attribute
	{
		public readonly string ClassName;
		public JavaClassAttribute(string className) { ClassName = className; }
	}

	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message) { }
	}

	public class AndroidJavaObject : IDisposable
	{
		internal object m_target;
		internal Type m_type;

		internal AndroidJavaObject(object target) { m_target = target; m_type = target.GetType(); }
		public AndroidJavaObject(string className, params object[] args)
		{
			m_type = Route(className);
			m_target = Activator.CreateInstance(m_type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args ?? new object[0], null);
		}

		internal static Type Route(string className)
		{
			// Only the assembly holding JavaClassAttribute is searched, on each construction, and
			// the first type carrying that class name wins.
			foreach (var t in typeof(JavaClassAttribute).Assembly.GetTypes())
			{
				var a = t.GetCustomAttribute<JavaClassAttribute>();
				if (a != null && a.ClassName == className) return t;
			}
			throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
		}

		protected object Invoke(string methodName, object[] args, bool isStatic)
		{
			var flags = BindingFlags.Public | BindingFlags.NonPublic | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
			try { return m_type.InvokeMember(methodName, flags | BindingFlags.InvokeMethod, null, isStatic ? null : m_target, args ?? new object[0]); }
			catch (MissingMethodException) { throw new AndroidJavaException("java.lang.NoSuchMethodError: " + methodName); }
			catch (TargetInvocationException e) { throw new AndroidJavaException(e.InnerException.Message); }
		}

		static T As<T>(object value)
		{
			if (value == null) return default(T);
			if (typeof(T) == typeof(AndroidJavaObject) && !(value is AndroidJavaObject)) return (T)(object)new AndroidJavaObject(value);
			return (T)value;
		}

		public void Call(string methodName, params object[] args) { Invoke(methodName, args, false); }
		public T Call<T>(string methodName, params object[] args) { return As<T>(Invoke(methodName, args, false)); }
		/// <summary>
		/// Does nothing here; Unity's Dispose releases the Java object reference.
		/// </summary>
		public void Dispose() { }
	}
}
