// Stand-in for Unity's input, screen, time and other services, written for this project: not Unity's code.
// The host holds the input and may point persistentDataPath at a folder of its own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		static readonly HashSet<string> s_Down = new HashSet<string>();
		static bool s_Mouse;
		static Touch[] s_Touches = new Touch[0];

		public static float GetAxis(string axisName) => s_Axes.TryGetValue(axisName, out float v) ? v : 0f;
		/// <summary>True in the one frame after the host pressed the button.</summary>
		public static bool GetButtonDown(string buttonName) => s_Down.Contains(buttonName);
		public static bool GetMouseButton(int button) => button == 0 && s_Mouse;
		public static int touchCount => s_Touches.Length;
		public static Touch[] touches => s_Touches;

		// The host's side.
		public static void SetAxis(string axisName, float value) => s_Axes[axisName] = value;
		public static void PressButton(string buttonName) => s_Down.Add(buttonName);
		public static void PressMouse() => s_Mouse = true;
		public static void SetTouch(float x) => s_Touches = x < 0 ? new Touch[0] : new[] { new Touch { position = new Vector2(x, Screen.height / 2f) } };
		internal static void EndFrame() { s_Down.Clear(); s_Mouse = false; }
		internal static void Release() { EndFrame(); s_Axes.Clear(); s_Touches = new Touch[0]; }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static bool fullScreen;
		/// <summary>The modes of a plain display.</summary>
		public static Resolution[] resolutions => new[] { Mode(800, 600), Mode(1024, 768), Mode(1280, 720), Mode(1600, 900), Mode(1920, 1080) };
		static Resolution Mode(int w, int h) => new Resolution { width = w, height = h };

		public static void SetResolution(int w, int h, bool full)
		{
			width = w;
			height = h;
			fullScreen = full;
			Engine.Print("screen " + w + "x" + h + (full ? " fullscreen" : " window"));
		}

		internal static void Reset() { width = 1280; height = 720; fullScreen = false; }
	}

	public static class Cursor
	{
		public static CursorLockMode lockState;
		public static bool visible = true;
	}

	public static class Application
	{
		/// <summary>A folder under the user's home unless the host sets one.</summary>
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "Program");
		public static void OpenURL(string url) => Engine.Print("url " + url);
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1f;
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print(message?.ToString());
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
		public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), s_Options);
		public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, s_Options);
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Inside a frame the load waits for the frame's end; the host's own call loads at once.</summary>
		public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
	}
}
