// Stand-in for the framework the program was written against: the uploader that sends a video to the
// video site (here the local stand-in service found through VIDEO_SERVICE_URL) in the background.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Utils;
using DVDVideoSoft.Utils.UploadTypes;
using DVDVideoSoft.Utils.UploadTypes.YouTubePermissions;

namespace DVDVideoSoft.YouTubeUploader
{
    public delegate void OnCompleteEventHandler(object sender, EventArgs e);
    public delegate void OnProgressEventHandler(object sender, object data);

    /// <summary>
    /// POST {service}upload?title=..&amp;description=..&amp;tags=..&amp;category=..&amp;channel=..&amp;filename=..&amp;{permission}=..
    /// with Basic auth and the file as the body; the answer's Location header is the video's page.
    /// </summary>
    public class Uploader
    {
        public const string RequestFactoryTimeout_PN = "RequestFactoryTimeout";

        private static readonly string[] categories =
        {
            "Film & Animation", "Autos & Vehicles", "Music", "Pets & Animals", "Sports", "Travel & Events",
            "Gaming", "People & Blogs", "Comedy", "Entertainment", "News & Politics", "Howto & Style",
            "Education", "Science & Technology", "Nonprofits & Activism"
        };

        private readonly PropsProvider props;
        private readonly ILogWriter log;
        private readonly string user, channel, password;
        private readonly object sync = new object();
        private IWebProxy proxy;
        private string proxyAuthorization;
        private HttpWebRequest request;
        private bool running;
        private volatile bool cancelled;
        private Thread thread;

        public Uploader(PropsProvider props, ILogWriter log, string user, string channel, string password)
        {
            this.props = props;
            this.log = log;
            this.user = user;
            this.channel = channel;
            this.password = password;
        }

        public event OnCompleteEventHandler OnCompleteHandler;
        public event OnProgressEventHandler OnProgressHandler;

        /// <summary>Bytes per second, 0 = no limit.</summary>
        public float MaxUploadSpeed { get; set; }
        public float MaxUploadSpeedDelta { get; set; }
        public UploadResult Result { get; private set; }
        public string VideoLink { get; private set; }
        /// <summary>Seconds the last upload took.</summary>
        public ulong UploadTime { get; private set; }

        public static string UserUploadsUrl { get { return DvsUrls.ServiceUrl + "my_videos"; } }

        /// <summary>The site's categories in English; the index is the category id.</summary>
        public static IList<string> GetVideoCategoryList(string locale)
        {
            return new List<string>(categories);
        }

        public void SetProxy(long type, string address, long port, string user, string password, string domain)
        {
            var webProxy = new WebProxy(address, (int)port);
            if (!string.IsNullOrEmpty(user))
            {
                webProxy.Credentials = new NetworkCredential(user, password, domain);
                // Sent with the request: a streamed body can't be sent again after a proxy's challenge.
                proxyAuthorization = BasicAuthorization(user, password);
            }
            proxy = webProxy;
        }

        public UploadResult Upload(ulong id, string file, string title, string desc, int category, string tags,
            List<IVideoPermission> permissions)
        {
            var query = new StringBuilder(DvsUrls.ServiceUrl + "upload?");
            AddParameter(query, "title", title);
            AddParameter(query, "description", desc);
            AddParameter(query, "tags", tags);
            AddParameter(query, "category", category >= 0 && category < categories.Length ? categories[category] : category.ToString());
            AddParameter(query, "channel", channel);
            AddParameter(query, "filename", Path.GetFileName(file));
            if (permissions != null)
                foreach (IVideoPermission permission in permissions)
                    AddParameter(query, permission.Name, permission.Value);

            lock (sync)
            {
                Result = UploadResult.Success;
                VideoLink = null;
                UploadTime = 0;
                cancelled = false;
                running = true;
                thread = new Thread(() => Run(id, file, query.ToString(0, query.Length - 1))) { IsBackground = true };
                thread.Start();
            }
            return Result;
        }

        /// <summary>Stops the running upload and returns once its completion (Cancelled) has been reported.</summary>
        public bool Cancel()
        {
            Thread upload;
            lock (sync)
            {
                if (!running)
                    return false;
                cancelled = true;
                Result = UploadResult.Cancelled;
                if (request != null)
                    request.Abort();
                upload = thread;
            }
            upload.Join(10000);
            return true;
        }

        private static string BasicAuthorization(string user, string password)
        {
            return "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
        }

        private static void AddParameter(StringBuilder query, string name, string value)
        {
            query.Append(Uri.EscapeDataString(name)).Append('=').Append(Uri.EscapeDataString(value ?? "")).Append('&');
        }

        private void Run(ulong id, string file, string url)
        {
            Stopwatch watch = Stopwatch.StartNew();
            UploadResult result;
            try
            {
                result = Send(id, file, url, watch);
            }
            catch (Exception e)
            {
                result = ToResult(e);
                if (!cancelled && log.IsErrorEnabled)
                    log.Error("Upload of " + file + " failed: " + e.Message);
            }
            lock (sync)
            {
                UploadTime = (ulong)watch.Elapsed.TotalSeconds;
                Result = cancelled ? UploadResult.Cancelled : result;
                running = false;
                request = null;
            }
            OnCompleteHandler?.Invoke(this, EventArgs.Empty);
        }

        private UploadResult Send(ulong id, string file, string url, Stopwatch watch)
        {
            FileStream input;
            try
            {
                input = File.OpenRead(file);
            }
            catch (Exception e)
            {
                if (log.IsErrorEnabled)
                    log.Error("Cannot read " + file + ": " + e.Message);
                return UploadResult.UnknownMediaType;
            }

            using (input)
            {
                var req = (HttpWebRequest)WebRequest.Create(url);
                req.Method = "POST";
                req.ContentType = "application/octet-stream";
                req.ContentLength = input.Length;
                req.AllowWriteStreamBuffering = false;
                req.Timeout = req.ReadWriteTimeout = props.Get(RequestFactoryTimeout_PN, 100000);
                req.Headers[HttpRequestHeader.Authorization] = BasicAuthorization(user, password);
                if (proxy != null)
                    req.Proxy = proxy;
                if (proxyAuthorization != null)
                    req.Headers[HttpRequestHeader.ProxyAuthorization] = proxyAuthorization;
                lock (sync)
                {
                    if (cancelled)
                        return UploadResult.Cancelled;
                    request = req;
                }

                long total = input.Length, sent = 0;
                double lastReport = -1;
                int lastPercent = -1;
                var buffer = new byte[65536];
                using (Stream output = req.GetRequestStream())
                {
                    int count;
                    while (!cancelled && (count = input.Read(buffer, 0, ChunkSize())) > 0)
                    {
                        output.Write(buffer, 0, count);
                        sent += count;
                        double elapsed = Math.Max(watch.Elapsed.TotalSeconds, 0.001);
                        float limit = MaxUploadSpeed;
                        if (limit > 0 && sent / limit > elapsed)
                        {
                            Thread.Sleep(TimeSpan.FromSeconds(sent / limit - elapsed));
                            elapsed = watch.Elapsed.TotalSeconds;
                        }
                        int percent = (int)(sent * 100 / total);
                        if (percent != lastPercent || elapsed - lastReport >= 0.5)
                        {
                            float speed = (float)(sent / elapsed);
                            OnProgressHandler?.Invoke(this, new ProgressData
                            {
                                Id = id, Progress = percent, Speed = speed,
                                RemainingSeconds = (int)((total - sent) / Math.Max(speed, 1))
                            });
                            lastPercent = percent;
                            lastReport = elapsed;
                        }
                    }
                }
                using (var response = (HttpWebResponse)req.GetResponse())
                    VideoLink = response.Headers[HttpResponseHeader.Location];
                return UploadResult.Success;
            }
        }

        /// <summary>About a quarter second's worth under a speed limit, else 64 KB.</summary>
        private int ChunkSize()
        {
            float limit = MaxUploadSpeed;
            return limit > 0 ? (int)Math.Max(1024, Math.Min(65536, limit / 4)) : 65536;
        }

        private static UploadResult ToResult(Exception e)
        {
            var web = e as WebException;
            var response = web == null ? null : web.Response as HttpWebResponse;
            if (response != null)
            {
                int status = (int)response.StatusCode;
                response.Close();
                switch (status)
                {
                    case 400: return UploadResult.BadRequest;
                    case 401: return UploadResult.InvalidLogin;
                    case 413: return UploadResult.ExceedsLimits;
                    case 415: return UploadResult.UnknownMediaType;
                    default: return UploadResult.WebError;
                }
            }
            return web != null || e is IOException ? UploadResult.NetworkError : UploadResult.WebError;
        }
    }
}
