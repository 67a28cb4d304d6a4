// Stands in for UnityEngine.Animator: keeps parameters and the current state, whose normalized time grows with
// game time (one second a loop, times speed; every state loops); Play runs the state behaviours' OnStateExit/OnStateEnter.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		static readonly Dictionary<int, string> s_names = new Dictionary<int, string>();
		readonly Dictionary<string, object> m_parameters = new Dictionary<string, object>();
		readonly List<StateMachineBehaviour> m_behaviours = new List<StateMachineBehaviour>();
		readonly Dictionary<string, string> m_transitions = new Dictionary<string, string>();
		readonly List<AnimationEvent> m_events = new List<AnimationEvent>();
		readonly List<AnimationEvent> m_fired = new List<AnimationEvent>();
		string m_state = "";
		float m_stateStart, m_startNormalized;

		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController = new RuntimeAnimatorController();
		public bool isInitialized { get { return true; } }
		public int layerCount { get { return 1; } }

		/// <summary>
		/// Each name is also recorded in s_names, so Play(int) can turn a hash back into a state
		/// name; a hash that never passed through here plays a state named by its digits.
		/// </summary>
		public static int StringToHash(string name)
		{
			unchecked
			{
				int h = (int)2166136261;
				foreach (char c in name) h = (h ^ c) * 16777619;
				s_names[h] = name;
				return h;
			}
		}

		public AnimatorControllerParameter[] parameters
		{
			get
			{
				var list = new List<AnimatorControllerParameter>();
				foreach (var p in m_parameters) list.Add(new AnimatorControllerParameter { m_name = p.Key });
				return list.ToArray();
			}
		}
		T Get<T>(string name) { object v; return m_parameters.TryGetValue(name, out v) && v is T t ? t : default(T); }
		public bool GetBool(string name) { return Get<bool>(name); }
		public float GetFloat(string name) { return Get<float>(name); }
		public void SetBool(string name, bool value) { m_parameters[name] = value; }
		public void SetFloat(string name, float value) { m_parameters[name] = value; }
		public void SetInteger(string name, int value) { m_parameters[name] = value; }
		/// <summary>
		/// With a registered transition, the trigger is consumed and the state switches at once
		/// with no blend; Unity sets the trigger and switches on a later update.
		/// </summary>
		public void SetTrigger(string name)
		{
			string to;
			if (m_transitions.TryGetValue(name, out to)) { m_parameters[name] = false; Play(to); }
			else m_parameters[name] = true;
		}
		/// <summary>Host side: what the controller asset holds: SetTrigger(trigger) plays toState (consuming the trigger).</summary>
		public void AddTransition(string trigger, string toState) { m_transitions[trigger] = toState; }
		public void ResetTrigger(string name) { m_parameters[name] = false; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			float t = m_startNormalized + (Time.time - m_stateStart) * speed;
			return new AnimatorStateInfo(m_state, t);
		}

		public void Play(string stateName) { Play(stateName, -1, 0f); }
		public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
		public void Play(int stateNameHash) { string n; Play(s_names.TryGetValue(stateNameHash, out n) ? n : stateNameHash.ToString(), -1, 0f); }
		public void Play(string stateName, int layer, float normalizedTime)
		{
			var old = GetCurrentAnimatorStateInfo(0);
			// Unity runs these callbacks during its next update; here they run inside Play, exit
			// before enter.
			if (m_state != "") foreach (var b in m_behaviours.ToArray()) b.OnStateExit(this, old, 0);
			m_state = stateName;
			m_fired.Clear();
			m_stateStart = Time.time;
			m_startNormalized = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
			var info = GetCurrentAnimatorStateInfo(0);
			foreach (var b in m_behaviours.ToArray()) b.OnStateEnter(this, info, 0);
		}
		/// <summary>Back to the default state (named ""), from its start: its clip events fire again.</summary>
		public void Rebind() { m_parameters.Clear(); m_state = ""; m_fired.Clear(); m_stateStart = Time.time; m_startNormalized = 0f; }
		/// <summary>
		/// Does nothing here, unlike Unity's, which steps the animator by deltaTime.
		/// </summary>
		public void Update(float deltaTime) { }

		/// <summary>Host side: a clip event: when the state's normalized time reaches normalizedTime (once each time the
		/// state is entered), SendMessage(function, parameter) on this object (an AnimationEvent to a handler taking one).</summary>
		public void AddEvent(string state, float normalizedTime, string function, object parameter = null)
		{
			m_events.Add(new AnimationEvent { m_state = state, time = normalizedTime, functionName = function, m_parameter = parameter,
				stringParameter = parameter as string, intParameter = parameter is int i ? i : 0, floatParameter = parameter is float f ? f : 0f });
		}

		internal void RunEvents()
		{
			if (m_events.Count == 0) return;
			float t = GetCurrentAnimatorStateInfo(0).normalizedTime;
			foreach (var e in m_events.ToArray())
			{
				if (e.m_state != m_state || t < e.time || m_fired.Contains(e)) continue;
				m_fired.Add(e);
				foreach (var c in gameObject.GetComponents<MonoBehaviour>())
				{
					var m = Player.Method(c.GetType(), e.functionName);
					if (m == null) continue;
					var ps = m.GetParameters();
					object arg = ps.Length == 1 && ps[0].ParameterType == typeof(AnimationEvent) ? e : e.m_parameter;
					Player.Call(c, e.functionName, arg, arg != null);
				}
			}
		}

		/// <summary>Host side: attaches a state behaviour (what the controller asset does in Unity).</summary>
		public void AddBehaviour(StateMachineBehaviour behaviour) { m_behaviours.Add(behaviour); }
	}

	public struct AnimatorStateInfo
	{
		readonly string m_name;
		readonly float m_normalizedTime;
		internal AnimatorStateInfo(string name, float normalizedTime) { m_name = name ?? ""; m_normalizedTime = normalizedTime; }
		public bool IsName(string name) { return m_name != "" && (name == m_name || name.EndsWith("." + m_name)); }
		public float normalizedTime { get { return m_normalizedTime; } }
		/// <summary>
		/// Fixed at one second and looping for every state, whereas Unity reports the clip's own
		/// length and loop setting.
		/// </summary>
		public float length { get { return 1f; } }
		public bool loop { get { return true; } }
		public int shortNameHash { get { return Animator.StringToHash(m_name ?? ""); } }
	}

	public class AnimatorControllerParameter
	{
		internal string m_name;
		public string name { get { return m_name; } }
	}

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}
}
