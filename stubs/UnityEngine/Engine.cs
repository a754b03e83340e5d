// Stand-in for the Unity engine's services and components: Input, PlayerPrefs, Debug, Random, Camera, Resources,
// Animation, renderers, materials, shaders, textures, SkinnedCloth and small types the scripts name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode { None, Space }
	public enum WrapMode { Default, Loop, PingPong }

	[AttributeUsage (AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class AsyncOperation { }

	/// <summary>The host sets the mouse and keys for one frame (Player.MouseDown, MouseUp, KeyDown).</summary>
	public static class Input
	{
		internal static bool down, held, up;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only button 0 is ever reported here; Unity also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown (int button) { return button == 0 && down; }
		public static bool GetMouseButton (int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && up; }
		public static bool GetKeyDown (KeyCode key) { return keys.Contains (key); }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string> ();
		public static int GetInt (string key) { string v; return values.TryGetValue (key, out v) ? int.Parse (v) : 0; }
		public static string GetString (string key) { return GetString (key, ""); }
		public static string GetString (string key, string defaultValue) { string v; return values.TryGetValue (key, out v) ? v : defaultValue; }
		public static void SetString (string key, string value) { values [key] = value; }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogError (object message) { Console.WriteLine ("error: " + message); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();
		public static float Range (float min, float max) { return min + (float)random.NextDouble () * (max - min); }
	}

	public class Camera : Behaviour
	{
		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main {
			get {
				foreach (GameObject go in Player.sceneObjects) {
					Camera c = go.GetComponent<Camera> ();
					if (go.tag == "MainCamera" && go.activeInHierarchy && c != null && c.enabled) return c;
				}
				return null;
			}
		}
	}

	/// <summary>Loads Resources/NAME.txt (the plain text asset form), found from the current folder upwards.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object> ();
		public static Object Load (string path)
		{
			Object o;
			if (loaded.TryGetValue (path, out o)) return o;
			for (DirectoryInfo dir = new DirectoryInfo (Directory.GetCurrentDirectory ()); dir != null; dir = dir.Parent) {
				string file = Path.Combine (dir.FullName, "Resources", path + ".txt");
				if (File.Exists (file)) return loaded [path] = AssetBundle.Parse (File.ReadAllText (file), path);
			}
			return null;
		}
	}

	public class AnimationState
	{
		public string name;
		public float length = 1, speed = 1, time;
	}

	/// <summary>Plays clips by name; a clip under a non-looping wrap mode ends after its length.</summary>
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		AnimationState current;
		public WrapMode wrapMode = WrapMode.Default;

		/// <summary>
		/// An unknown clip name throws here, whereas Unity's indexer returns null.
		/// </summary>
		public AnimationState this [string name] { get { return states [name]; } }

		public void CrossFade (string name)
		{
			// Switches at once with no blend, whereas Unity's CrossFade fades over 0.3 seconds by
			// default.
			current = states [name];
			current.time = 0;
		}

		public bool isPlaying {
			get { return current != null && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || current.time < current.length); }
		}

		/// <summary>For the host's view: the clip playing, or null.</summary>
		public string currentClip { get { return isPlaying ? current.name : null; } }

		void Update () { if (current != null) current.time += Player.deltaTime * current.speed; }

		internal override void SetArgument (string arg)
		{
			foreach (string clip in arg.Split (',')) {
				string[] p = clip.Split (':');
				AnimationState s = new AnimationState { name = p [0].Trim () };
				if (p.Length > 1) s.length = float.Parse (p [1], CultureInfo.InvariantCulture);
				states [s.name] = s;
			}
		}

		internal override void Remap (Dictionary<object, object> map)
		{
			Dictionary<string, AnimationState> copy = new Dictionary<string, AnimationState> ();
			foreach (AnimationState s in states.Values) copy [s.name] = new AnimationState { name = s.name, length = s.length, speed = s.speed };
			states = copy;
			current = null;
		}
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> playerShaders = new Dictionary<string, Shader> ();
		public Shader (string name) { this.name = name; }
		/// <summary>The player's own shader of that name.</summary>
		public static Shader Find (string name)
		{
			Shader s;
			// Any name gives a shader here, made on the first request, whereas Unity's Shader.Find
			// returns null for a shader it does not have.
			if (!playerShaders.TryGetValue (name, out s)) playerShaders [name] = s = new Shader (name);
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Material (Shader shader) { this.shader = shader; name = shader.name; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D (int width, int height) { this.width = width; this.height = height; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>
		/// This array is handed out as it is, so setting its elements changes the renderer. Unity's
		/// materials getter returns a copy that must be assigned back.
		/// </summary>
		public Material[] materials = new Material[0];

		internal override void SetArgument (string arg) { materials = new[] { new Material (new Shader (arg)) }; }

		/// <summary>A copied renderer gets its own material instances.</summary>
		internal override void Remap (Dictionary<object, object> map)
		{
			Material[] copy = new Material[materials.Length];
			for (int i = 0; i < copy.Length; i++) copy [i] = new Material (materials [i].shader) { mainTexture = materials [i].mainTexture };
			materials = copy;
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	/// <summary>Cloth simulation settings; the sway itself is not simulated.</summary>
	public class SkinnedCloth : Behaviour
	{
		public Vector3 randomAcceleration;
		/// <summary>
		/// Switches at once and ignores interpolationTime, whereas Unity fades the cloth simulation
		/// over that time.
		/// </summary>
		public void SetEnabledFading (bool state, float interpolationTime) { enabled = state; }
	}
}
