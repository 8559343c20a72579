// Stand-in for the video site and the update server, on this machine only: takes uploads, keeps each
// video and its metadata under --store, serves a page per video, the user's uploads page and the
// latest program version.
//   POST /upload?title=..&description=..&tags=..&category=..&<permission>=..   Basic auth, body = file
//        200: body = video id, Location = page; 401 login, 400 no title, 413 too big, 415 not a video
//   GET /video/<id>, GET /my_videos (Basic auth), GET /latest-version (plain text)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

static class Program
{
    static string store;
    static string latestVersion;
    static long maxSize = 2L << 30;
    static readonly Dictionary<string, string> accounts = new Dictionary<string, string>();
    static readonly object sync = new object();
    static readonly Random random = new Random();

    static int Main(string[] args)
    {
        int port = 8071;
        for (int i = 0; i < args.Length; i += 2)
        {
            string value = i + 1 < args.Length ? args[i + 1] : null;
            switch (value == null ? "" : args[i])
            {
                case "--port": port = int.Parse(value); break;
                case "--store": store = value; break;
                case "--latest-version": latestVersion = value; break;
                case "--max-size": maxSize = long.Parse(value); break;
                case "--account":
                    int colon = value.IndexOf(':');
                    accounts[value.Substring(0, Math.Max(colon, 0))] = value.Substring(colon + 1);
                    break;
                default:
                    Console.Error.WriteLine("usage: VideoService.exe --port N --store DIR [--account user:password ...] [--latest-version X] [--max-size BYTES]");
                    return 2;
            }
        }
        store = Path.GetFullPath(store ?? "video-store");
        Directory.CreateDirectory(store);

        var listener = new HttpListener();
        listener.Prefixes.Add("http://localhost:" + port + "/");
        listener.Start();
        Console.WriteLine("Video service listening on http://localhost:" + port + "/ store " + store);
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            ThreadPool.QueueUserWorkItem(_ => Handle(context));
        }
    }

    static void Handle(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        string path = request.Url.AbsolutePath;
        try
        {
            if (request.HttpMethod == "POST" && path == "/upload")
                Upload(context);
            else if (path == "/latest-version" && latestVersion != null)
                Answer(context, 200, "text/plain", latestVersion);
            else if (path == "/my_videos")
                UserUploads(context);
            else if (path.StartsWith("/video/") && Regex.IsMatch(path.Substring(7), "^[A-Za-z0-9_-]+$")
                     && File.Exists(MetaFile(path.Substring(7))))
                VideoPage(context, path.Substring(7));
            else
                Answer(context, 404, "text/plain", "Not found");
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(request.HttpMethod + " " + path + ": " + e.Message);
            context.Response.Abort();
        }
    }

    static void Upload(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        Dictionary<string, string> meta = request.Url.Query.TrimStart('?').Split('&').Where(p => p.Length > 0)
            .Select(p => p.Split(new[] { '=' }, 2))
            .ToDictionary(p => QueryUnescape(p[0]), p => p.Length > 1 ? QueryUnescape(p[1]) : "");
        string user = Login(request), title;
        bool keep = user != null && meta.TryGetValue("title", out title) && title.Trim().Length > 0;

        // The whole body is read even when it is refused, so that the client gets the answer.
        string part = Path.Combine(store, Guid.NewGuid().ToString("N") + ".part");
        var head = new byte[200];
        long size = 0;
        try
        {
            using (FileStream file = keep ? File.Create(part) : null)
            {
                var buffer = new byte[65536];
                int count;
                while ((count = request.InputStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    if (size < head.Length)
                        Array.Copy(buffer, 0, head, size, Math.Min(count, head.Length - size));
                    size += count;
                    if (file != null && size <= maxSize)
                        file.Write(buffer, 0, count);
                }
            }

            if (request.ContentLength64 > 0 && size < request.ContentLength64)
                throw new IOException("the upload stopped after " + size + " bytes");
            int status = user == null ? 401 : !keep ? 400 : size > maxSize ? 413 : !IsVideo(head, size) ? 415 : 200;
            if (status != 200)
            {
                if (status == 401)
                    context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"videos\"");
                Answer(context, status, "text/plain", status == 401 ? "Wrong user name or password" : status == 400
                    ? "A title is required" : status == 413 ? "The file is too large" : "Not a video file");
                return;
            }

            string id;
            lock (sync)
            {
                do
                    id = new string(Enumerable.Range(0, 11).Select(_ =>
                        "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789-_"[random.Next(64)]).ToArray());
                while (Directory.Exists(Path.Combine(store, id)));
                Directory.CreateDirectory(Path.Combine(store, id));
            }
            string name;
            meta.TryGetValue("filename", out name);
            File.Move(part, Path.Combine(store, id, "video" + Path.GetExtension(name ?? "")));
            meta["user"] = user;
            meta["size"] = size.ToString();
            meta["uploaded"] = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss") + " UTC";
            File.WriteAllLines(MetaFile(id), meta.Select(p => Escape(p.Key) + "=" + Escape(p.Value)));

            string page = new Uri(request.Url, "/video/" + id).ToString();
            context.Response.AddHeader("Location", page);
            Answer(context, 200, "text/plain", id);
            Console.WriteLine("Stored " + id + " (" + size + " bytes) for " + user);
        }
        finally
        {
            if (File.Exists(part))
                File.Delete(part);
        }
    }

    static bool IsVideo(byte[] h, long size)
    {
        string text = Encoding.ASCII.GetString(h);
        return size >= 12 && (
            new[] { "ftyp", "moov", "mdat", "wide", "free" }.Contains(text.Substring(4, 4))  // MP4, MOV, 3GP
            || text.StartsWith("RIFF") && text.Substring(8, 4) == "AVI "
            || h[0] == 0x1A && h[1] == 0x45 && h[2] == 0xDF && h[3] == 0xA3                // Matroska, WebM
            || text.StartsWith("FLV") || text.StartsWith("OggS")
            || h[0] == 0 && h[1] == 0 && h[2] == 1 && (h[3] == 0xBA || h[3] == 0xB3)       // MPEG-PS, MPEG video
            || h[0] == 0x47 && size > 188 && h[188] == 0x47                                 // MPEG-TS
            || h.Take(8).SequenceEqual(new byte[] { 0x30, 0x26, 0xB2, 0x75, 0x8E, 0x66, 0xCF, 0x11 }));  // ASF, WMV
    }

    /// <summary>The user of the request's Basic login, or null when it is missing or wrong.</summary>
    static string Login(HttpListenerRequest request)
    {
        string header = request.Headers["Authorization"];
        if (header == null || !header.StartsWith("Basic "))
            return null;
        string pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6)));
        int colon = pair.IndexOf(':');
        if (colon <= 0 || colon == pair.Length - 1)
            return null;
        string user = pair.Substring(0, colon), password;
        return accounts.Count == 0 || accounts.TryGetValue(user, out password) && password == pair.Substring(colon + 1)
            ? user : null;
    }

    static void UserUploads(HttpListenerContext context)
    {
        string user = Login(context.Request);
        if (user == null)
        {
            context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"videos\"");
            Answer(context, 401, "text/plain", "Log in to see your uploads");
            return;
        }
        var items = new StringBuilder();
        foreach (var video in Directory.GetDirectories(store).Select(d => Path.GetFileName(d))
                     .Where(id => File.Exists(MetaFile(id))).Select(id => new { id, meta = ReadMeta(id) })
                     .Where(v => v.meta["user"] == user).OrderBy(v => v.meta["uploaded"]))
            items.AppendFormat("<li><a href=\"/video/{0}\">{1}</a></li>\n", video.id, WebUtility.HtmlEncode(video.meta["title"]));
        Answer(context, 200, "text/html; charset=utf-8", Page("Uploads of " + user, "<ul>\n" + items + "</ul>"));
    }

    static void VideoPage(HttpListenerContext context, string id)
    {
        Dictionary<string, string> meta = ReadMeta(id);
        string rows = string.Concat(meta.Select(p => "<tr><th>" + WebUtility.HtmlEncode(p.Key) + "</th><td>"
            + WebUtility.HtmlEncode(p.Value) + "</td></tr>\n"));
        Answer(context, 200, "text/html; charset=utf-8", Page(meta["title"], "<table>\n" + rows + "</table>"));
    }

    static string Page(string title, string body)
    {
        title = WebUtility.HtmlEncode(title);
        return "<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>" + title + "</title></head>\n<body><h1>"
            + title + "</h1>\n" + body + "\n</body></html>\n";
    }

    static void Answer(HttpListenerContext context, int status, string type, string text)
    {
        byte[] body = Encoding.UTF8.GetBytes(text);
        context.Response.StatusCode = status;
        context.Response.ContentType = type;
        context.Response.ContentLength64 = body.Length;
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }

    static string MetaFile(string id) { return Path.Combine(store, id, "meta.txt"); }

    static Dictionary<string, string> ReadMeta(string id)
    {
        return File.ReadAllLines(MetaFile(id)).Select(l => l.Split(new[] { '=' }, 2))
            .ToDictionary(p => Unescape(p[0]), p => Unescape(p[1]));
    }

    /// <summary>meta.txt holds one name=value a line, with \ and line breaks written as \\, \r, \n.</summary>
    static string Escape(string text)
    {
        return text.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n");
    }

    static string Unescape(string text)
    {
        return Regex.Replace(text, @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value == "r" ? "\r" : m.Groups[1].Value);
    }

    static string QueryUnescape(string text) { return Uri.UnescapeDataString(text.Replace('+', ' ')); }
}
