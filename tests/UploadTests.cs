/*
 * Upload tests that drive the main window like a user: files are added and edited, then Upload or
 * Options is pressed through reflection helpers. Dialog handlers are registered with When before
 * each click, because the dialogs open during that click. These handlers fill in the login, watch
 * the progress form and read the results dialog. Results are checked against the local video
 * service, whose store keeps a meta.txt per upload that Meta reads back. Some tests send the
 * upload elsewhere through VIDEO_SERVICE_URL, a second service instance or the in-file Proxy. They
 * restore the variable in finally blocks because the process environment is shared.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Resources;
using FreeYouTubeUploader;
using Microsoft.Win32;
using Xunit;
using static Tests.App;

namespace Tests
{
    public class UploadTests
    {
        /// <summary>Adds a file, selects its row and edits it as the user does (each box applies its value when left).</summary>
        private static void Add(Main main, string path, string title = null, string tags = null, int privacy = 0)
        {
            Call(main, "AddItemToList", path);
            Ui(() =>
            {
                var list = (ListView)Get(main, "fileListView");
                // Only the newly added last row is selected, so the edits below land on it and not
                // on rows added earlier.
                list.SelectedItems.Clear();
                list.Items[list.Items.Count - 1].Selected = true;
            });
            if (title != null)
                Enter(main, "titleBox", title);
            if (tags != null)
                Enter(main, "tagsBox", tags);
            // Privacy is always entered, so a call without it sets index 0.
            Enter(main, "privacyBox", privacy);
        }

        private static string BigVideo(string name, int padding)
        {
            // Zero bytes are appended after the generated video to make the upload long enough for
            // the speed and stop tests.
            string path = MakeVideo(name);
            using (var s = File.Open(path, FileMode.Append))
                s.Write(new byte[padding], 0, padding);
            return path;
        }

        private static string Text(Control form, string name)
        {
            // Returns null when no control has that name; Upload relies on this to find where the
            // result rows end.
            return form.Controls.Find(name, true).FirstOrDefault()?.Text;
        }

        private static void Login(FormLogin f, string password, bool remember = false)
        {
            Find<TextBox>(f, "txtUserName").Text = "user";
            Find<TextBox>(f, "txtPassword").Text = password;
            Find<CheckBox>(f, "chkRememberMe").Checked = remember;
            Find<Button>(f, "btnOK").PerformClick();
        }

        private static void Options(Main main, Action<OptionsForm> set)
        {
            // The handler presses OK itself so the changed options are applied before
            // OnOptionsClicked returns.
            When<OptionsForm>(f => { set(f); ((Button)Get(f, "btnOK")).PerformClick(); });
            Click(main, "OnOptionsClicked");
        }

        /// <summary>Presses Upload (logging in with password when given) and returns the results dialog's rows: file, result, link.</summary>
        private static string[][] Upload(Main main, string password = "secret", Action<FormProgress> during = null)
        {
            string[][] rows = null;
            // A null password registers no login handler, for runs that should not need the login
            // dialog.
            if (password != null)
                When<FormLogin>(f => Login(f, password));
            if (during != null)
                When(during, f => f == Get(main, "progressForm"));
            When<ProcessResultForm>(f =>
            {
                try
                {
                    // Result rows are numbered from 0 (lblFile0, lblResult0, lnkUrl0, …) and
                    // reading stops at the first missing file label; a row without a link yields
                    // null in its third cell.
                    rows = Enumerable.Range(0, 99).TakeWhile(i => Text(f, "lblFile" + i) != null)
                        .Select(i => new[] { Text(f, "lblFile" + i), Text(f, "lblResult" + i), Text(f, "lnkUrl" + i) }).ToArray();
                }
                finally
                {
                    // The dialog is closed even if reading fails, so the upload click can return.
                    f.Close();
                }
            }, f => f == Get(main, "processResultForm"));
            Click(main, "OnUploadClicked");
            // Stays null if the results dialog never appeared.
            return rows;
        }

        private static Dictionary<string, string> Meta(string url)
        {
            // The link's last path segment names the upload's folder in the store, so ServiceUrl +
            // "video/abc" reads Store/abc/meta.txt. Each line splits at its first '=' only, so
            // values containing '=' stay whole.
            return File.ReadAllLines(Path.Combine(Store, url.Substring(url.LastIndexOf('/') + 1), "meta.txt"))
                .Select(l => l.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p[1]);
        }

        [Fact]
        public void LogInRefusesAnEmptyPasswordStoresItEncryptedAndIsRestoredAtTheNextStart()
        {
            var main = NewMain();
            string error = null;
            bool open = false;
            When<FormLogin>(f =>
            {
                // The first attempt has an empty password: the error text and whether the dialog
                // stayed open (DialogResult still None) are captured before the valid retry in the
                // same dialog.
                Login(f, "", true);
                error = Find<Label>(f, "lblError").Text;
                open = f.DialogResult == DialogResult.None;
                Login(f, "secret", true);
            });
            Click(main, "OnLoginClicked");
            Close(main);
            Assert.True(open);
            Assert.False(string.IsNullOrEmpty(error));
            string stored = (string)Registry.CurrentUser.OpenSubKey(@"Software\AppFx\VideoUploader").GetValue("Password");
            Assert.False(string.IsNullOrEmpty(stored));
            // The stored value must exist but must not contain the password in plain text.
            Assert.DoesNotContain("secret", stored);
            // A second start must restore both user name and password from what the first run
            // stored.
            main = NewMain(false);
            Assert.Equal("user", Get(main, "userName"));
            Assert.Equal("secret", Get(main, "password"));
            Close(main);
        }

        [Fact]
        public void UploadAllLogsInStoresEachVideoWithItsDetailsAndListsTheLinks()
        {
            var main = NewMain();
            Add(main, MakeVideo("up1.mp4"), "First", "alpha beta", 2);
            Add(main, MakeVideo("up2.mp4"), "Second", "gamma", 1);
            var rows = Upload(main);
            Close(main);
            Assert.Equal(new[] { "up1.mp4", "up2.mp4" }, rows.Select(r => r[0]));
            Assert.All(rows, r => Assert.StartsWith(ServiceUrl + "video/", r[2]));
            var first = Meta(rows[0][2]);
            var second = Meta(rows[1][2]);
            // Per these assertions, privacy index 2 is stored as "denied" and index 1 as
            // "unlisted", and space-separated tags are stored comma-joined ("alpha beta" becomes
            // "alpha,beta").
            Assert.Equal(new[] { "First", "alpha,beta", "denied", "user" }, new[] { first["title"], first["tags"], first["list"], first["user"] });
            Assert.Equal(new[] { "Second", "gamma", "unlisted" }, new[] { second["title"], second["tags"], second["list"] });
        }

        [Fact]
        public void WrongPasswordGivesTheInvalidLoginText()
        {
            var main = NewMain();
            Add(main, MakeVideo("upwrong.mp4"));
            var rows = Upload(main, "wrong");
            Close(main);
            Assert.Equal(new[] { "upwrong.mp4", CommonData.InvalidLoginPassword, null }, rows.Single());
        }

        [Fact]
        public void StopDuringTheSecondVideoCancelsItKeepsTheFirstAndTheNextUploadRunsWhole()
        {
            var main = NewMain();
            Add(main, MakeVideo("upstop1.mp4"));
            Add(main, BigVideo("upstop2.mp4", 400000));
            // The limit is set on the window's uploader instance, so the padded second file
            // uploads slowly enough to be stopped mid-way.
            Call(main, "SetMaxUploadSpeed", Get(main, "uploader"), 100000f);
            var rows = Upload(main, during: f =>
            {
                var t = new System.Windows.Forms.Timer { Interval = 20 };
                t.Tick += delegate
                {
                    // Stop is pressed only once the progress list holds three rows, and the timer
                    // is disposed first so it fires once.
                    if (Find<ListView>(f, "lvProcess").Items.Count < 3)
                        return;
                    t.Dispose();
                    Find<Button>(f, "btnStop").PerformClick();
                };
                t.Start();
            });
            // The limit is lifted so the repeat run finishes quickly.
            Call(main, "SetMaxUploadSpeed", Get(main, "uploader"), 0f);
            // The repeat registers no login handler and must upload every file again with a link.
            var again = Upload(main, null);
            Close(main);
            Assert.NotNull(rows[0][2]);
            Assert.Equal(new[] { "upstop2.mp4", CommonData.Cancelled, null }, rows[1]);
            Assert.All(again, r => Assert.NotNull(r[2]));
        }

        [Fact]
        public void SpeedLimitSetInTheOptionsSlowsTheUploadDown()
        {
            var main = NewMain();
            Add(main, BigVideo("upspeed.mp4", 400000));
            var watch = Stopwatch.StartNew();
            Assert.NotNull(Upload(main).Single()[2]);
            TimeSpan free = watch.Elapsed;
            Options(main, f => ((TextBox)Get(f, "txtMaxUploadSpeed")).Text = "100000");
            watch.Restart();
            Assert.NotNull(Upload(main, null).Single()[2]);
            TimeSpan limited = watch.Elapsed;
            Close(main);
            // Both bounds must hold: the limited run takes over 3.5 seconds and more than three
            // times the unlimited one, so a slow machine alone cannot pass it.
            Assert.True(limited.TotalSeconds > 3.5 && limited.Ticks > 3 * free.Ticks, free + " / " + limited);
        }

        [Fact]
        public void ManualProxyFromTheOptionsCarriesTheUpload()
        {
            var main = NewMain();
            Add(main, MakeVideo("upproxy.mp4"), "Proxied");
            string[][] rows;
            using (var proxy = new Proxy())
            {
                Options(main, f =>
                {
                    ((ComboBox)Get(f, "cmbProxy")).SelectedIndex = 2;
                    ((TextBox)Get(f, "txtProxyAddress")).Text = "127.0.0.1";
                    ((TextBox)Get(f, "txtProxyPort")).Text = proxy.Port.ToString();
                });
                // The host name in the service URL is not the service's own, but the proxy ignores
                // it and always connects to the loopback service port, so the upload succeeds only
                // if it travels through the proxy.
                Environment.SetEnvironmentVariable("VIDEO_SERVICE_URL", "http://videos.test:" + Port + "/");
                try
                {
                    rows = Upload(main);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("VIDEO_SERVICE_URL", ServiceUrl);
                }
                // Exactly one forwarded connection means the whole upload went through the proxy
                // in one request.
                Assert.Equal(1, proxy.Requests);
            }
            Close(main);
            Assert.Equal("Proxied", Meta(rows.Single()[2])["title"]);
        }

        [Fact]
        public void ShutDownWhenDoneWarnsThenShutsDownAndClosesWithoutResults()
        {
            var main = NewMain();
            Add(main, MakeVideo("upshut.mp4"));
            Options(main, f => ((CheckBox)Get(f, "chkShutDown")).Checked = true);
            bool warned = false, results = false;
            var output = new StringWriter();
            TextWriter console = Console.Out;
            When<FormLogin>(f => Login(f, "secret"));
            When<ShutDownWarningForm>(f => { warned = true; Find<Button>(f, "btnOK").PerformClick(); });
            // The results form instance is read before the click so the handler matches that exact
            // form.
            Form resultForm = (Form)Get(main, "processResultForm");
            When<ProcessResultForm>(f => { results = true; f.Close(); }, f => f == resultForm);
            // Console output is captured because the shutdown request shows up as the "Shutdown
            // requested" text checked below.
            Console.SetOut(output);
            try
            {
                Click(main, "OnUploadClicked");
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.True(warned);
            Assert.False(results);
            Assert.Contains("Shutdown requested", output.ToString());
            // After the shutdown path the main window must be hidden and no results dialog may
            // have opened.
            Assert.False(Ui(() => main.Visible));
        }

        [Fact]
        public void ServiceRefusalsGiveTheirTextsAndProgressShowsDetailsAndAFullTotal()
        {
            // A text file with a video extension, which the service must refuse as an unsupported
            // format.
            string text = Path.Combine(Work, "upnotvideo.mp4");
            File.WriteAllText(text, "not a video");
            int port = FreePort(), total = 0;
            string details = "";
            string[][] rows;
            var main = NewMain();
            Add(main, text);
            Add(main, MakeVideo("uplarge.mp4"));
            Add(main, MakeVideo("uplarge2.mp4"));
            // A second service with a 1000-byte size limit, so a generated video is refused for
            // its size.
            Process small = StartService(port, Path.Combine(Work, "smallstore"), "--max-size", "1000");
            Environment.SetEnvironmentVariable("VIDEO_SERVICE_URL", "http://localhost:" + port + "/");
            try
            {
                rows = Upload(main, during: f =>
                {
                    var t = new System.Windows.Forms.Timer { Interval = 20 };
                    t.Tick += delegate
                    {
                        // The timer stops once the progress form is hidden but still samples this
                        // tick.
                        if (!f.Visible)
                            t.Dispose();
                        // The highest total progress seen is kept, since the bar may be reset
                        // before the next sample.
                        total = Math.Max(total, Find<ProgressBar>(f, "pbTotal").Value);
                        // The last non-empty details text is kept, so a cleared label does not
                        // erase what was shown.
                        details = Find<Label>(f, "lblDetails").Text == "" ? details : Find<Label>(f, "lblDetails").Text;
                    };
                    t.Start();
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable("VIDEO_SERVICE_URL", ServiceUrl);
                // The extra service is killed even if the upload throws.
                small.Kill();
            }
            Close(main);
            Assert.Equal(new[] { CommonData.UnsupportedFileFormat, CommonData.VideoFileSizeExceedsLimits }, rows.Take(2).Select(r => r[1]));
            Assert.Equal(100, total);
            Assert.NotEqual("", details);
        }

        /// <summary>An HTTP proxy that forwards each request to the service with Host rewritten, and counts them.</summary>
        private sealed class Proxy : IDisposable
        {
            /// <summary>
            /// Port 0 lets the system choose a free loopback port; Port reads the one actually
            /// bound.
            /// </summary>
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            /// <summary>
            /// Incremented with Interlocked because each connection is forwarded on its own thread.
            /// </summary>
            public int Requests;
            public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

            public Proxy()
            {
                listener.Start();
                new Thread(() =>
                {
                    try
                    {
                        // The accept loop ends when Dispose stops the listener and the accept
                        // throws a SocketException.
                        while (true)
                        {
                            TcpClient client = listener.AcceptTcpClient();
                            new Thread(() => Forward(client)) { IsBackground = true }.Start();
                        }
                    }
                    catch (SocketException)
                    {
                    }
                }) { IsBackground = true }.Start();
            }

            private void Forward(TcpClient client)
            {
                try
                {
                    using (client)
                    using (var server = new TcpClient())
                    {
                        server.Connect(IPAddress.Loopback, App.Port);
                        NetworkStream from = client.GetStream(), to = server.GetStream();
                        var head = new StringBuilder();
                        // Header bytes are read one at a time until the blank line that ends them,
                        // or until the stream ends, so no body byte is consumed here.
                        for (int b; !head.ToString().EndsWith("\r\n\r\n") && (b = from.ReadByte()) >= 0;)
                            head.Append((char)b);
                        // Host and connection-control headers are dropped and replaced below with
                        // values for the direct service connection.
                        var lines = head.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries)
                            .Where(l => !Regex.IsMatch(l, "^(Host|Connection|Proxy-Connection|Keep-Alive):", RegexOptions.IgnoreCase)).ToList();
                        lines[0] = Regex.Replace(lines[0], @"^(\S+) http://[^/]+", "$1 ");
                        lines.Add("Host: localhost:" + App.Port);
                        // Connection: close makes the service end the stream after its response,
                        // so the copy back to the client returns.
                        lines.Add("Connection: close");
                        byte[] bytes = Encoding.ASCII.GetBytes(string.Join("\r\n", lines) + "\r\n\r\n");
                        to.Write(bytes, 0, bytes.Length);
                        Interlocked.Increment(ref Requests);
                        // The request body is copied on a separate thread while this thread copies
                        // the response back, so neither direction waits for the other.
                        new Thread(() => { try { from.CopyTo(to); } catch (Exception) { } }) { IsBackground = true }.Start();
                        to.CopyTo(from);
                    }
                }
                catch (Exception)
                {
                }
            }

            public void Dispose()
            {
                // Stopping the listener ends the accept loop; forwards already running continue on
                // their background threads.
                listener.Stop();
            }
        }
    }
}
