// Stand-in of the fitting web service (http://api.fitting.example/unity/fitting/...), served on 127.0.0.1.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

public static class Service
{
    const string Bundles = "http://api.fitting.example/unity/fitting/bundle/";
    const string Prefix = "/unity/fitting/";

    /// <summary>Starts serving dataDir on http://127.0.0.1:port/; stop it with the listener's Stop/Close.</summary>
    public static HttpListener Start(int port, string dataDir)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx, dataDir));
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    static void Handle(HttpListenerContext ctx, string dataDir)
    {
        string path = ctx.Request.Url.AbsolutePath;
        string name = path.StartsWith(Prefix) ? path.Substring(Prefix.Length) : null;
        byte[] body = null;
        if (name == "android_mod")
            body = Encoding.UTF8.GetBytes(Bundles + "figure.txt@" + Bundles + "hair.txt");
        else if (name == "templet")
            body = Encoding.UTF8.GetBytes(Templet(dataDir, ctx.Request.QueryString["type"] ?? ""));
        else if (name != null && name.StartsWith("bundle/"))
        {
            string file = name.Substring("bundle/".Length);
            string full = Path.Combine(dataDir, file);
            if (file.Length > 0 && !file.Contains('/') && !file.Contains("..") && File.Exists(full))
                body = File.ReadAllBytes(full);
        }
        try
        {
            ctx.Response.StatusCode = body == null ? 404 : 200;
            ctx.Response.ContentType = name == "templet" ? "application/json; charset=utf-8" : "text/plain; charset=utf-8";
            body ??= Encoding.UTF8.GetBytes("not found");
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }
        catch (Exception) { } // the client went away
    }

    // The garments whose "type" equals type (all when type is empty), as a JSON array in the file's own text.
    static string Templet(string dataDir, string type)
    {
        using var doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(dataDir, "garments.json")));
        var hits = doc.RootElement.EnumerateArray()
            .Where(g => type == "" || g.GetProperty("type").GetString() == type)
            .Select(g => g.GetRawText());
        return "[" + string.Join(",", hits) + "]";
    }
}

public static class Program
{
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
        string dataDir = FindData(Directory.GetCurrentDirectory()) ?? FindData(AppContext.BaseDirectory);
        if (dataDir == null) { Console.Error.WriteLine("stubs/FittingService/data not found"); Environment.Exit(1); }
        Service.Start(port, dataDir);
        Console.WriteLine("listening on http://127.0.0.1:" + port);
        Thread.Sleep(Timeout.Infinite);
    }

    static string FindData(string dir)
    {
        for (var d = new DirectoryInfo(dir); d != null; d = d.Parent)
        {
            string data = Path.Combine(d.FullName, "stubs", "FittingService", "data");
            if (Directory.Exists(data)) return data;
        }
        return null;
    }
}
