/*
 * Runs the engine against two small MonoBehaviours that write each callback into a shared static
 * log, then checks the entries' order after a scene load, frames, activation and destruction. The
 * log is static because the components have no reference to the test instance; the constructor
 * clears it and resets the player. The second test also checks that XCSingleton makes a new
 * TimeManager after the old one's object is destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine rules the jobs rest on: the player's life-cycle order and Unity's null rule for destroyed objects.
public class EngineTests : IDisposable
{
	static readonly List<string> s_log = new List<string>();
	readonly string m_data = Path.Combine(Path.GetTempPath(), "mp-engine-" + Guid.NewGuid().ToString("N"));

	public EngineTests()
	{
		Environment.SetEnvironmentVariable("MAGNETICPUZZLE_DATA", m_data);
		Player.Reset();
		s_log.Clear();
	}

	public void Dispose()
	{
		Player.Reset();
		if (Directory.Exists(m_data)) Directory.Delete(m_data, true);
	}

	public class Panel : MonoBehaviour
	{
		public Holder m_holder;
		void Awake() { s_log.Add(name + ".Awake sees holder " + (m_holder != null)); }
		void OnEnable() { s_log.Add(name + ".OnEnable"); }
		void Start() { s_log.Add(name + ".Start"); StartCoroutine(Wait()); }
		void Update() { if (!s_log.Contains(name + ".Update")) s_log.Add(name + ".Update"); }
		/// <summary>
		/// WaitForSeconds(1) with a fixed 1/30 s frame ends 30 frames after the frame in which
		/// Start ran.
		/// </summary>
		IEnumerator Wait() { yield return new WaitForSeconds(1f); s_log.Add(name + ".waited " + Time.frameCount); }
		void OnDisable() { s_log.Add(name + ".OnDisable"); }
		void OnDestroy() { s_log.Add(name + ".OnDestroy"); }
	}

	public class Holder : MonoBehaviour
	{
		void Awake() { s_log.Add("Holder.Awake"); }
	}

	[Fact]
	public void SceneLoadRunsTheLifeCycleInThePlayersOrder()
	{
		Player.RegisterScene("test", () =>
		{
			Player.Add<Panel>("Root/Panel");
			Player.Create("Root/Hidden").AddComponent<Panel>();
			Player.Find("Root/Hidden").SetActive(false);
		});
		Player.LoadScene("test");
		// all objects and references exist before any Awake; an inactive object gets no Awake
		Assert.Equal(new[] { "Panel.Awake sees holder True", "Panel.OnEnable", "Holder.Awake" }, s_log);

		Player.Frames(1);
		// The first three entries come from the load itself, so the frame's entries start at index
		// 3.
		Assert.Equal(new[] { "Panel.Start", "Panel.Update" }, s_log.GetRange(3, 2));

		Player.Find("Root/Hidden").SetActive(true);
		// Activating the hidden object runs its Awake and OnEnable at once, without waiting for a
		// frame.
		Assert.Equal(new[] { "Hidden.Awake sees holder True", "Hidden.OnEnable" }, s_log.GetRange(5, 2));

		Player.Frames(30);   // 1 s of game time at 1/30 s a frame
		// Start ran in frame 1, and 30 more frames of 1/30 s reach 1 s, so the coroutine resumes
		// in frame 31.
		Assert.Contains("Panel.waited 31", s_log);

		Player.Find("Root/Panel").SetActive(false);
		Assert.Equal("Panel.OnDisable", s_log[s_log.Count - 1]);
		Assert.Empty(Player.Errors);
	}

	[Fact]
	public void DestroyedObjectIsNullAtTheEndOfTheFrameAndASingletonIsMadeAgain()
	{
		Player.RegisterScene("test", () => Player.Add<Panel>("Root/Panel"));
		Player.LoadScene("test");
		var panel = Player.Find("Root/Panel").GetComponent<Panel>();
		UnityEngine.Object.Destroy(panel.gameObject);
		// Destroy is deferred, so in the same frame the component still compares unequal to null.
		Assert.True(panel != null);
		Player.Frames(1);
		Assert.True(panel == null);
		// Unity's implicit bool conversion on Object gives false for a destroyed object, as ==
		// null does.
		Assert.False(panel);
		Assert.Equal(new[] { "Panel.OnDisable", "Panel.OnDestroy" }, s_log.GetRange(s_log.Count - 2, 2));
		Assert.Null(GameObject.Find("Root/Panel"));

		var time = XCSingleton<TimeManager>.instance;
		UnityEngine.Object.Destroy(time.gameObject);
		Player.Frames(1);
		// isNull reports the destroyed instance, and the next instance access makes a new one.
		Assert.True(XCSingleton<TimeManager>.isNull);
		Assert.NotSame(time, XCSingleton<TimeManager>.instance);
		Assert.False(XCSingleton<TimeManager>.isNull);
	}
}
