// Stand-in for the Unity engine, not Unity's code: rendering assets, camera, screen, input, sound,
// particles, animation, URLs, saved preferences and Resources. Nothing is drawn: textures hold their
// pixels for real, and sound and URLs are printed on standard output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;

namespace UnityEngine
{
	public class Material : Object {
		public Texture mainTexture;
		internal Renderer owner;
	}

	public class Renderer : Component {
		Material shared;
		// Each renderer gets its own copy of the material on first use, as in Unity.
		public Material material {
			get {
				if (shared.owner != this) shared = new Material { mainTexture = shared.mainTexture, owner = this };
				return shared;
			}
			set { shared = value; }
		}
	}

	public class Texture : Object {
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture {
		Color[] pixels;
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}
		internal override Object Copy() {
			var copy = (Texture2D)base.Copy();
			copy.pixels = (Color[])pixels.Clone();
			return copy;
		}
		public Color GetPixel(int x, int y) {
			return pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];
		}
		public void SetPixel(int x, int y, Color color) {
			if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
		}
		public void Apply() { }
	}

	public class Sprite : Object { }

	public class Camera : Behaviour {
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
		public static Camera main {
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
		public Ray ScreenPointToRay(Vector3 position) {
			float t = (float)Math.Tan(fieldOfView * Math.PI / 360);
			var direction = new Vector3((2 * position.x / Screen.width - 1) * t * Screen.width / Screen.height, (2 * position.y / Screen.height - 1) * t, 1);
			return new Ray(transform.position, transform.rotation * direction);
		}
	}

	public static class Screen {
		public static int width = 1280, height = 720;
		public static bool fullScreen;
	}

	public enum KeyCode { None, Space, UpArrow, DownArrow, RightArrow, LeftArrow, A, D, I, Q, S, W, Mouse0, Mouse1 }

	public static class Input {
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static float GetAxis(string axisName) {
			float value;
			axes.TryGetValue(axisName, out value);
			return value;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public void Play() { Console.WriteLine("[audio] play " + clip.name + (loop ? ", looping" : "")); }
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("[audio] one shot " + clip.name + " at volume " + volume); }
	}

	public class ParticleSystem : Component {
		public float duration = 1f;
		public Color startColor = Color.white;
		float emissionRate = 10f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
		public EmissionModule emission { get { return new EmissionModule { system = this }; } }

		public struct EmissionModule {
			internal ParticleSystem system;
			public MinMaxCurve rate {
				get { return new MinMaxCurve(system.emissionRate); }
				set { system.emissionRate = value.constant; }
			}
		}
		public struct MinMaxCurve {
			public float constant;
			public MinMaxCurve(float constant) { this.constant = constant; }
		}
	}

	public class AnimationEvent {
		public float time;
		public string functionName;
	}
	public class AnimationClip : Object {
		public float length;
		internal List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	// Plays one clip at a time; its events call their functions when the clip's time passes theirs.
	public class Animation : Behaviour {
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		AnimationClip playing;
		float clipTime;
		public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }
		public bool Play(string animation) {
			playing = clips[animation];
			clipTime = -1f;
			return true;
		}
		void Update() {
			if (playing == null) return;
			float from = clipTime;
			clipTime = Math.Max(clipTime, 0f) + Time.deltaTime;
			AnimationClip clip = playing;
			if (clipTime >= clip.length) playing = null;
			foreach (var e in clip.events)
				if (e.time > from && e.time <= clipTime) gameObject.SendMessage(e.functionName);
		}
	}

	public static class Application {
		public static void OpenURL(string url) { Console.WriteLine("[open url] " + url); }
	}

	public class WWW {
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}

	// Save writes the preferences to a file in the working directory; they are read back at the
	// next start (Host.Clear).
	public static class PlayerPrefs {
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, object> saved;
		static Dictionary<string, object> prefs {
			get {
				if (saved == null) {
					saved = new Dictionary<string, object>();
					if (File.Exists(FileName))
						foreach (var line in File.ReadAllLines(FileName)) {
							string[] f = line.Split('\t');
							saved[f[1]] = f[0] == "i" ? int.Parse(f[2]) : f[0] == "f" ? float.Parse(f[2], CultureInfo.InvariantCulture) : (object)f[2];
						}
				}
				return saved;
			}
		}
		internal static void Reload() { saved = null; }

		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return get(key, defaultValue); }
		static T get<T>(string key, T defaultValue) {
			object value;
			return prefs.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll() { prefs.Clear(); }
		public static void Save() {
			File.WriteAllLines(FileName, prefs.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
	}

	// Answers from the assets that the host registered (Host.Asset).
	public static class Resources {
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static T Load<T>(string path) where T : Object {
			Object asset;
			if (!assets.TryGetValue(path, out asset)) return null;
			var go = asset as GameObject;
			return go != null && typeof(T) != typeof(GameObject) ? go.GetComponent<T>() : asset as T;
		}
		public static void UnloadUnusedAssets() { }
	}
}
