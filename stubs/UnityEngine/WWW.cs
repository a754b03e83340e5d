// Stand-in for the Unity engine's WWW (a real HTTP GET), AssetBundle (read from the stand-in's plain text form)
// and the Android bridge (AndroidJavaClass/AndroidJavaObject), whose activity prints each call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Fetches the URL when made. UNITY_URL_MAP="FROM=TO" fetches a URL that starts with FROM from TO instead,
	/// which points the scripts' service host at the stand-in service.
	/// </summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds (10) };
		static readonly Dictionary<string, byte[]> cache = new Dictionary<string, byte[]> ();
		AssetBundle bundle;

		byte[] bytes;
		public string error { get; private set; }
		public bool isDone { get { return true; } }
		public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString (bytes); } }

		public WWW (string url)
		{
			string map = Environment.GetEnvironmentVariable ("UNITY_URL_MAP");
			int eq = map == null ? -1 : map.IndexOf ('=');
			if (eq > 0 && url.StartsWith (map.Substring (0, eq))) url = map.Substring (eq + 1) + url.Substring (eq);
			try {
				using (HttpResponseMessage r = client.GetAsync (url).GetAwaiter ().GetResult ()) {
					if (r.IsSuccessStatusCode) bytes = r.Content.ReadAsByteArrayAsync ().GetAwaiter ().GetResult ();
					else error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			} catch (Exception e) {
				error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}

		WWW (byte[] cached) { bytes = cached; }

		/// <summary>Downloads once per URL and version; later calls take the kept bytes.</summary>
		public static WWW LoadFromCacheOrDownload (string url, int version)
		{
			string key = version + " " + url;
			byte[] kept;
			if (cache.TryGetValue (key, out kept)) return new WWW (kept);
			WWW w = new WWW (url);
			if (w.error == null) cache [key] = w.bytes;
			return w;
		}

		public AssetBundle assetBundle {
			get {
				if (bundle == null && error == null) bundle = AssetBundle.CreateFromMemoryImmediate (bytes);
				return bundle;
			}
		}

		public static string EscapeURL (string s) { return WebUtility.UrlEncode (s); }
		public static string UnEscapeURL (string s) { return WebUtility.UrlDecode (s); }
	}

	/// <summary>
	/// A bundle in the stand-in's text form: either "texture W H", or an object hierarchy, one object a line,
	/// two spaces of indent a level: "name | tag=T | pos=x,y,z | scale=x,y,z | rot=x,y,z | inactive | Type | Type(arg)".
	/// </summary>
	public class AssetBundle
	{
		public Object mainAsset { get; private set; }

		public static AssetBundle CreateFromMemoryImmediate (byte[] binary)
		{
			return new AssetBundle { mainAsset = Parse (Encoding.UTF8.GetString (binary), "asset") };
		}

		public void Unload (bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects && mainAsset != null) Object.DestroyImmediate (mainAsset);
			mainAsset = null;
		}

		internal static Object Parse (string text, string name)
		{
			string[] lines = text.Replace ("\r", "").Split ('\n').Where (l => l.Trim ().Length > 0 && !l.TrimStart ().StartsWith ("#")).ToArray ();
			if (lines.Length == 0) return null;
			if (lines [0].StartsWith ("texture ")) {
				string[] size = lines [0].Split (' ');
				return new Texture2D (int.Parse (size [1]), int.Parse (size [2])) { name = name };
			}
			List<GameObject> stack = new List<GameObject> ();
			Player.parsingAsset = true;
			try {
				foreach (string line in lines) {
					int depth = (line.Length - line.TrimStart (' ').Length) / 2;
					string[] fields = line.Trim ().Split (new[] { " | " }, StringSplitOptions.None);
					GameObject go = new GameObject (fields [0].Trim ());
					if (depth > 0) go.transform.SetParentLocal (stack [depth - 1].transform);
					stack.RemoveRange (depth, stack.Count - depth);
					stack.Add (go);
					foreach (string f in fields.Skip (1).Select (x => x.Trim ())) {
						if (f.StartsWith ("tag=")) go.tag = f.Substring (4);
						else if (f.StartsWith ("pos=")) go.transform.localPosition = Vector (f);
						else if (f.StartsWith ("scale=")) go.transform.localScale = Vector (f);
						else if (f.StartsWith ("rot=")) go.transform.localRotation = Quaternion.Euler (Vector (f));
						else if (f == "inactive") go.SetActive (false);
						else {
							int open = f.IndexOf ('(');
							Component c = go.AddComponent (ComponentType (open < 0 ? f : f.Substring (0, open)));
							if (open >= 0) c.SetArgument (f.Substring (open + 1, f.Length - open - 2));
						}
					}
				}
			} finally {
				Player.parsingAsset = false;
			}
			return stack [0];
		}

		static Vector3 Vector (string field)
		{
			float[] v = field.Substring (field.IndexOf ('=') + 1).Split (',').Select (x => float.Parse (x, CultureInfo.InvariantCulture)).ToArray ();
			return new Vector3 (v [0], v [1], v [2]);
		}

		/// <summary>An engine component or one of the project's scripts, by type name.</summary>
		static Type ComponentType (string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies ())
				foreach (Type t in a.GetTypes ())
					if (t.Name == name && typeof (Component).IsAssignableFrom (t)) return t;
			throw new ArgumentException ("unknown component type " + name);
		}
	}

	/// <summary>The Android app's side: its current activity prints each call, e.g. "activity: currentGoodsList(12,34)".</summary>
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject (string className, params object[] args) { }
		public T GetStatic<T> (string fieldName) { return (T)(object)new AndroidJavaObject (fieldName); }
		public void Call (string methodName, params object[] args)
		{
			Console.WriteLine ("activity: " + methodName + "(" + string.Join (",", args) + ")");
		}
		public void Dispose () { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className) { }
	}
}
