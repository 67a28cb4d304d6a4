// Stands in for UnityEngine.Application (and Screen, SystemInfo, QualitySettings, Caching, SleepTimeout):
// an Android player; persistentDataPath is the folder named by MAGNETICPUZZLE_DATA (default ~/.magneticpuzzle).
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = Hugarian
	}

	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				var dir = Environment.GetEnvironmentVariable("MAGNETICPUZZLE_DATA");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".magneticpuzzle");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string version { get { return "1.0.0"; } }
		public static bool runInBackground { get; set; }
		public static string loadedLevelName { get { return Player.SceneName; } }
		public static void LoadLevel(string name) { Player.LoadLevel(name); }
		public static bool isLoadingLevel { get { return Player.IsLoading; } }
		/// <summary>
		/// Only logs and sets Player.QuitRequested, rather than closing the player as Unity does.
		/// </summary>
		public static void Quit() { Console.WriteLine("Application.Quit"); Player.QuitRequested = true; }
		/// <summary>
		/// Only logs the URL, which Unity would open.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

		/// <summary>From MAGNETICPUZZLE_LOCALE (a culture name such as "ko" or "en-US"), else the machine's culture.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				var name = Environment.GetEnvironmentVariable("MAGNETICPUZZLE_LOCALE");
				CultureInfo culture;
				try { culture = string.IsNullOrEmpty(name) ? CultureInfo.CurrentCulture : new CultureInfo(name); }
				catch (CultureNotFoundException) { culture = CultureInfo.InvariantCulture; }
				if (culture.Name.StartsWith("zh")) return culture.Name.Contains("Hant") || culture.Name.EndsWith("TW") || culture.Name.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
				SystemLanguage lang;
				// The member is picked by the first word of the English name, so "ko" gives Korean
				// and the invariant culture gives English.
				return Enum.TryParse(culture.TwoLetterISOLanguageName == "iv" ? "English" : culture.EnglishName.Split(' ')[0], out lang) ? lang : SystemLanguage.Unknown;
			}
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 720 by 1280 here; Unity reports the real screen.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class SystemInfo
	{
		public static string operatingSystem { get { return "Android OS (stand-in on " + Environment.OSVersion + ")"; } }
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}

	public static class Caching
	{
		public static bool CleanCache() { return true; }
	}
}
