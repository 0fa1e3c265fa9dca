// Stand-in for Unity's device and platform APIs: Input, Screen, Application, Camera, sound,
// Light, TextMesh, Debug, GUI, TouchScreenKeyboard and PlayerPrefs. The host sets the input
// state; there is no renderer, so what would be drawn is plain state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public enum KeyCode { None, Escape }
	public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer }
	public enum TouchScreenKeyboardType { Default, URL }

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static bool mouseDown;

		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		/// <summary>Set by the host: the mouse position in screen pixels.</summary>
		public static Vector3 mousePosition;
		/// <summary>Set by the host: the accelerometer, about 1 g at rest.</summary>
		public static Vector3 acceleration = new Vector3(0, -1, 0);

		public static bool GetMouseButton(int button) { return button == 0 && mouseDown; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }

		/// <summary>For the host: mouse button 0 goes down or up.</summary>
		public static void SetMouseButton(bool down) { mouseDown = down; }
		/// <summary>For the host: a key is held until the end of the next frame.</summary>
		public static void PressKey(KeyCode key) { keys.Add(key); }

		internal static void EndFrame() { keys.Clear(); }
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 960;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static bool isLoadingLevel { get { return Engine.pendingLevel.HasValue || Engine.pendingAdditive.Count > 0; } }
		/// <summary>Set by the host.</summary>
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;

		public static void LoadLevel(int index) { Engine.pendingLevel = index; }

		public static AsyncOperation LoadLevelAdditiveAsync(int index)
		{
			Engine.pendingAdditive.Add(index);
			return new AsyncOperation();
		}

		/// <summary>Ends the run on Android; ignored elsewhere, as the editor ignores it.</summary>
		public static void Quit()
		{
			if (platform != RuntimePlatform.Android || Engine.Quitted) return;
			Engine.Output("Quit");
			Engine.Quitted = true;
		}

		public static void OpenURL(string url) { Engine.Output("OpenURL " + url); }
	}

	/// <summary>An orthographic camera.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public Color backgroundColor;

		public static Camera main
		{
			get { return Engine.Objects.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}
		public static Camera mainCamera { get { return main; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float aspect = (float)Screen.width / Screen.height;
			return transform.position + new Vector3((p.x / Screen.width * 2 - 1) * orthographicSize * aspect, (p.y / Screen.height * 2 - 1) * orthographicSize, p.z);
		}

		/// <summary>For the host: the screen pixel that shows a world point.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float aspect = (float)Screen.width / Screen.height;
			Vector3 d = p - transform.position;
			return new Vector3((d.x / (orthographicSize * aspect) + 1) / 2 * Screen.width, (d.y / orthographicSize + 1) / 2 * Screen.height, 0);
		}
	}

	/// <summary>There are no clips: a source plays from Play until Stop.</summary>
	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static bool pause;
		public static float volume = 1;
	}

	public class Light : Behaviour
	{
		public float range;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Output(message == null ? "Null" : message.ToString()); }
	}

	public class GUIStyle { }

	/// <summary>Immediate-mode GUI: nothing is drawn, so no button is ever pressed.</summary>
	public static class GUI
	{
		public static bool Button(Rect position, string text) { return false; }
		public static string TextField(Rect position, string text) { return text; }
	}

	/// <summary>The on-screen keyboard: the host types into the open one and closes it.</summary>
	public class TouchScreenKeyboard
	{
		/// <summary>The keyboard opened last, for the host.</summary>
		public static TouchScreenKeyboard Current;
		public string text;
		public bool active = true;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type)
		{
			return Current = new TouchScreenKeyboard { text = text };
		}

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure)
		{
			return Open(text, type);
		}
	}

	/// <summary>Saved values, kept in a file (Path) that is written when a scene loads and when the host ends.</summary>
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
		static string path;

		/// <summary>The file; setting it reads what it holds.</summary>
		public static string Path
		{
			get { return path; }
			set
			{
				path = value;
				values.Clear();
				if (path == null || !File.Exists(path)) return;
				foreach (var line in File.ReadAllLines(path, Encoding.UTF8))
				{
					string[] parts = line.Split('\t');
					if (parts.Length != 3) continue;
					string key = Unescape(parts[1]), text = Unescape(parts[2]);
					values[key] = parts[0] == "i" ? int.Parse(text) : (object)text;
				}
			}
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int ? (int)v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string ? (string)v : ""; }
		public static void SetString(string key, string value) { values[key] = value ?? ""; }
		public static void DeleteKey(string key) { values.Remove(key); }

		public static void Save()
		{
			if (path == null) return;
			File.WriteAllLines(path, values.Select(p => (p.Value is int ? "i" : "s") + "\t" + Escape(p.Key) + "\t" + Escape(p.Value.ToString())), Encoding.UTF8);
		}

		/// <summary>For the host's prefs command: each key and value, a line each.</summary>
		public static IEnumerable<string> Lines() { return values.Select(p => p.Key + " = " + p.Value); }

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

		static string Unescape(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length) { i++; b.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]); }
				else b.Append(s[i]);
			}
			return b.ToString();
		}
	}
}
