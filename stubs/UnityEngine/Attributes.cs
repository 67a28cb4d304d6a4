// Stands in for UnityEngine's script attributes and small enums (SendMessageOptions), and the namespaces the
// scripts name in a using only (UnityEngine.SocialPlatforms, UnityEngine.Assertions).
using System;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type m_type;
		public RequireComponent(Type requiredComponent) { m_type = requiredComponent; }
	}
}

namespace UnityEngine.SocialPlatforms
{
	/// <summary>The scripts only name this namespace; nothing in it is called.</summary>
	public interface ILocalUser { }
}

namespace UnityEngine.Assertions
{
	/// <summary>The scripts only name this namespace; nothing in it is called.</summary>
	public static class Assert { }
}
