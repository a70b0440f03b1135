// Stands in for the post gateway that src/Facebook.cs POSTs to (its s_gatewayURL): a small HTTP server on 127.0.0.1.
// A form with createtoken=true, a non-empty appID and a locale gets "success <token>" (a fresh random id);
// anything else gets a short error text, which Facebook.cs shows as "ERROR: <text>".
// Usage: dotnet run --project stubs/Gateway [port]   (default 8765)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

class Program
{
    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("Post gateway listening on http://127.0.0.1:" + port + "/");
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            string answer;
            if (ctx.Request.HttpMethod != "POST") answer = "POST a form";
            else
            {
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                answer = Answer(ReadForm(ctx.Request.ContentType ?? "", body));
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            ctx.Response.ContentType = "text/plain; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }

    static string Answer(Dictionary<string, string> form)
    {
        List<string> missing = new[] { "appID", "locale" }.Where(k => string.IsNullOrEmpty(Field(form, k))).ToList();
        if (Field(form, "createtoken") != "true") missing.Insert(0, "createtoken");
        if (missing.Count > 0) return "Missing " + string.Join(", ", missing);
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
