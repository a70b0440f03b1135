// Stands in for the post gateway that src/Facebook.cs POSTs to (its s_gatewayURL): a small HTTP server on 127.0.0.1.
// A form with createtoken=true, a non-empty appID (the one given, if one is) and a locale gets "success <token>"
// (a fresh random id); anything else gets a short error text, which Facebook.cs shows as "ERROR: <text>".
// Usage: dotnet run --project stubs/Gateway [port [appID]]   (default 8765, any app ID)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

public static class Gateway
{
    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
        Start(port, args.Length > 1 ? args[1] : null);
        Console.WriteLine("Post gateway listening on http://127.0.0.1:" + port + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    // Listens on the port from a background thread until the listener is stopped.
    public static HttpListener Start(int port, string appID = null)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(() => Serve(listener, appID)) { IsBackground = true }.Start();
        return listener;
    }

    static void Serve(HttpListener listener, string appID)
    {
        while (listener.IsListening)
        {
            HttpListenerContext ctx;
            try { ctx = listener.GetContext(); } catch (Exception) { return; }
            string answer;
            if (ctx.Request.HttpMethod != "POST") answer = "POST a form";
            else
            {
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                answer = Answer(ReadForm(ctx.Request.ContentType ?? "", body), appID);
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            ctx.Response.ContentType = "text/plain; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }

    static string Answer(Dictionary<string, string> form, string appID)
    {
        List<string> missing = new[] { "appID", "locale" }.Where(k => string.IsNullOrEmpty(Field(form, k))).ToList();
        if (Field(form, "createtoken") != "true") missing.Insert(0, "createtoken");
        if (missing.Count > 0) return "Missing " + string.Join(", ", missing);
        if (appID != null && Field(form, "appID") != appID) return "Unknown application " + Field(form, "appID");
        return "success " + Guid.NewGuid().ToString("N");
    }

    static string Field(Dictionary<string, string> form, string key)
    {
        string v;
        return form.TryGetValue(key, out v) ? v : null;
    }

    // Reads an application/x-www-form-urlencoded or a multipart/form-data body.
    static Dictionary<string, string> ReadForm(string contentType, string body)
    {
        Dictionary<string, string> form = new Dictionary<string, string>();
        Match boundary = Regex.Match(contentType, "boundary=\"?([^\";]+)");
        if (boundary.Success)
        {
            foreach (string part in body.Split("--" + boundary.Groups[1].Value))
            {
                Match m = Regex.Match(part, "name=\"([^\"]*)\"[^\\r\\n]*\\r?\\n(?:[^\\r\\n]+\\r?\\n)*\\r?\\n(.*?)\\r?\\n?$", RegexOptions.Singleline);
                if (m.Success) form[m.Groups[1].Value] = m.Groups[2].Value;
            }
            return form;
        }
        foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] kv = pair.Split('=', 2);
            form[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
        }
        return form;
    }
}
