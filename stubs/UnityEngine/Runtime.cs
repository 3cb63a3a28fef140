// Stand-in for the Unity engine's runtime services: Application, Screen, Time, Input, PlayerPrefs
// (in memory), Debug (to the console and Engine.Log), WaitForSeconds and the inspector attributes.
// Screen, platform and input come from the host through Engine; LoadLevel, OpenURL and Quit only
// record what was asked, as no scene files are loaded here.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsEditor, Android }

	public static class Application
	{
		public static RuntimePlatform platform { get { return Engine.Platform; } }
		public static string loadedLevelName { get { return Engine.level; } }
		/// <summary>
		/// Unity gives a per-application user-data folder here, not the program's own directory.
		/// </summary>
		public static string persistentDataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static void LoadLevel(string name)
		{
			Engine.level = name;
			Debug.Log("LoadLevel " + name);
		}
		public static void OpenURL(string url) { Engine.LastURL = url; }
		public static void Quit() { Engine.QuitAsked = true; }
	}

	public static class Screen
	{
		public static int width { get { return Engine.ScreenWidth; } }
		public static int height { get { return Engine.ScreenHeight; } }
	}

	// Game time: timeScale scales time, waits and invokes. In FixedUpdate deltaTime is the fixed step.
	public static class Time
	{
		public static float time { get { return (float)Engine.time; } }
		public static float deltaTime { get { return Engine.inFixedStep ? Engine.FixedStep : Engine.deltaTime; } }
		public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static int touchCount { get { return Engine.Touches.Count; } }
		public static Touch[] touches { get { return Engine.Touches.ToArray(); } }
		public static Touch GetTouch(int index) { return Engine.Touches[index]; }
		public static Vector3 mousePosition { get { return Engine.MousePosition; } }
		public static bool GetMouseButton(int button) { return Engine.MouseButtons[button]; }
		public static bool GetMouseButtonDown(int button) { return Engine.ButtonDown(button); }
		public static float GetAxis(string axisName) { return Engine.Axes.TryGetValue(axisName, out float v) ? v : 0; }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : string.Empty; }
		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Write(Convert.ToString(message)); }
		public static void LogError(object message) { Engine.Write("Error: " + message); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		/// <summary>
		/// The bounds are dropped, while Unity's attribute keeps them in its min and max fields.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}
