using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

/// <summary>Runs the example as a user does: a fresh process, commands on standard input, its output read back.</summary>
public static class Example
{
	public static readonly string Root = FindRoot ();
	static readonly Lazy<int> servicePort = new Lazy<int> (() => {
		int port = FreePort ();
		Service.Start (port, Path.Combine (Root, "stubs", "FittingService", "data"));
		return port;
	});

	public const string SampleBody = "{\"mod_waist\": 67,\"mod_id\": 1,\"mod_size\": \"S\",\"mod_bust\": 80.44,\"mod_thigh\": 50,\"u_id\": 10001,\"u_sex\": \"女\",\"mod_shoulder\": 34,\"arm_len\": 46,\"mod_hip\": 84.27,\"mod_weight\": 45,\"mod_height\": 158,\"leg_len\": 75}";
	public const string Bundle = "http://api.fitting.example/unity/fitting/bundle/";

	/// <summary>The output lines of the example given these commands; service false: nothing answers; port: a service of the test's own.</summary>
	public static string[] Run (string commands, bool service = true, string args = "", int port = 0)
	{
		string config = new DirectoryInfo (AppContext.BaseDirectory.TrimEnd (Path.DirectorySeparatorChar)).Parent.Name;
		ProcessStartInfo psi = new ProcessStartInfo ("dotnet", Path.Combine (Root, "example", "bin", config, "net10.0", "example.dll") + " " + args) {
			WorkingDirectory = Root, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
		};
		psi.Environment ["UNITY_URL_MAP"] = "http://api.fitting.example=http://127.0.0.1:" + (port > 0 ? port : service ? servicePort.Value : FreePort ());
		using Process p = Process.Start (psi);
		Task<string> output = p.StandardOutput.ReadToEndAsync ();
		Task<string> errors = p.StandardError.ReadToEndAsync ();
		p.StandardInput.Write (commands.Replace ("\r", ""));
		p.StandardInput.Close ();
		if (!p.WaitForExit (120000)) p.Kill ();
		return (output.Result + errors.Result).Split ('\n').Select (l => l.TrimEnd ()).ToArray ();
	}

	/// <summary>What each `show` printed, from its "level N" line up to the next.</summary>
	public static List<string[]> Shows (string[] output)
	{
		int[] at = Enumerable.Range (0, output.Length).Where (i => output [i].StartsWith ("level ")).Append (output.Length).ToArray ();
		return Enumerable.Range (0, at.Length - 1).Select (n => output [at [n]..at [n + 1]]).ToList ();
	}

	/// <summary>The line `show` prints for the object with this name.</summary>
	public static string Line (string[] output, string name) { return output.Last (l => l.TrimStart ().StartsWith (name + " | ")); }

	public static int FreePort ()
	{
		TcpListener l = new TcpListener (IPAddress.Loopback, 0);
		l.Start ();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop ();
		return port;
	}

	static string FindRoot ()
	{
		DirectoryInfo dir = new DirectoryInfo (AppContext.BaseDirectory);
		while (!File.Exists (Path.Combine (dir.FullName, "Assembly-CSharp.csproj"))) dir = dir.Parent;
		return dir.FullName;
	}
}
