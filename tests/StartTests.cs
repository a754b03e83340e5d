/*
 * Starts the example and checks that level 0 loads the figure, then that a request that fails is
 * made four times before the activity hears NetException once. The theory runs its own
 * HttpListener on a free port, passed as port: so that Example.Run points the api host there, and
 * counts requests by path.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Text;
using Xunit;

public class StartTests
{
	[Fact]
	public void Level0LoadsTheFigureAndRecordsItsBones ()
	{
		string[] output = Example.Run ("wait 1\nshow HumanModel\n");
		Assert.Equal ("HumanModel | active | Untagged | pos=0.00,0.00,0.00 | scale=1.00,1.00,1.00 | parent=-", Example.Line (output, "HumanModel"));
		Assert.Contains (output, l => l.Contains ("Bone041 | active"));
		Assert.DoesNotContain (output, l => l.StartsWith ("activity:") || l.StartsWith ("error"));
	}

	// The service answers 404 to everything but what `address` gives for android_mod.
	[Theory]
	[InlineData ("/unity/fitting/android_mod", null)]
	[InlineData ("/unity/fitting/bundle/none.txt", "http://api.fitting.example/unity/fitting/bundle/none.txt@x")]
	public void WhatCantBeHadIsAskedFourTimesThenTheActivityIsToldNetException (string failing, string address)
	{
		int port = Example.FreePort ();
		ConcurrentDictionary<string, int> asked = new ConcurrentDictionary<string, int> ();
		using HttpListener service = new HttpListener ();
		service.Prefixes.Add ("http://127.0.0.1:" + port + "/");
		service.Start ();
		// GetContext throws once the listener is disposed at the end of the test; the empty catch
		// ends the loop.
		Task.Run (() => {
			try {
				while (true) {
					HttpListenerContext c = service.GetContext ();
					string path = c.Request.Url.AbsolutePath;
					asked.AddOrUpdate (path, 1, (k, n) => n + 1);
					// With an address, android_mod answers with it and the bundle it names fails;
					// without one, android_mod itself fails.
					bool answer = address != null && path.EndsWith ("android_mod");
					c.Response.StatusCode = answer ? 200 : 404;
					byte[] body = Encoding.UTF8.GetBytes (answer ? address : "not found");
					c.Response.OutputStream.Write (body, 0, body.Length);
					c.Response.Close ();
				}
			} catch (Exception) { }
		});

		string[] output = Example.Run ("wait 2\nshow HumanModel\n", port: port);

		// Exactly four requests go to the failing path within the 2 s wait.
		Assert.Equal (4, asked.GetValueOrDefault (failing));
		Assert.Single (output, l => l.StartsWith ("activity:"));
		Assert.Contains ("activity: NetException()", output);
		Assert.Contains ("not found: HumanModel", output);
	}
}
