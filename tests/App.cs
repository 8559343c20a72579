// Test harness: one UI thread for all tests, the service stand-in on a loopback port, the
// program's Main created as the entry point creates it, and helpers that answer modal dialogs.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FreeYouTubeUploader;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public static class App
    {
        public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string Work = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "uploader-tests-" + Guid.NewGuid().ToString("N"))).FullName;
        public static readonly string Store = Path.Combine(Work, "store");
        public static readonly int Port = FreePort();
        public static readonly string ServiceUrl = "http://localhost:" + Port + "/";
        private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        private static Control invoker;

        static App()
        {
            Process service = StartService(Port, Store, "--account", "user:secret", "--latest-version", "99.0");
            AppDomain.CurrentDomain.DomainUnload += delegate { service.Kill(); };
            Environment.SetEnvironmentVariable("VIDEO_SERVICE_URL", ServiceUrl);
            // The UI thread must not touch this class's statics while they are being initialised.
            var ready = new ManualResetEvent(false);
            Control control = null;
            var thread = new Thread(() =>
            {
                control = new Control();
                control.CreateControl();
                ready.Set();
                Application.Run();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
            invoker = control;
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static Process StartService(int port, string store, params string[] args)
        {
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(Dir, "VideoService.exe") + "\" --port " + port + " --store \"" + store + "\" " + string.Join(" ", args));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            Process process = Process.Start(info);
            process.StandardOutput.ReadLine();
            return process;
        }

        /// <summary>Runs f on the UI thread; modal dialogs it opens are answered by When handlers.</summary>
        public static T Ui<T>(Func<T> f)
        {
            IAsyncResult r = invoker.BeginInvoke(f);
            if (!r.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(120)))
                throw new TimeoutException("The UI thread did not finish in time");
            return (T)invoker.EndInvoke(r);
        }

        public static void Ui(Action a)
        {
            Ui<object>(() => { a(); return null; });
        }

        /// <summary>Creates the main window as the entry point does and shows it.</summary>
        public static Main NewMain(bool cleanRegistry = true)
        {
            if (cleanRegistry)
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\AppFx", false);
            return Ui(() =>
            {
                var main = new Main();
                main.Show();
                return main;
            });
        }

        public static void Close(Form form)
        {
            Ui(() => form.Close());
        }

        /// <summary>Once a visible form of type T (and matching) is open, runs act on it, once.</summary>
        public static void When<T>(Action<T> act, Func<T, bool> match = null) where T : Form
        {
            Ui(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += delegate
                {
                    T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (match == null || match(f)));
                    if (form == null)
                        return;
                    timer.Dispose();
                    act(form);
                };
                timer.Start();
            });
        }

        /// <summary>Answers the next message box with its first button and hands its text to read.</summary>
        public static void WhenMessage(Action<string> read = null)
        {
            When<Form>(f =>
            {
                if (read != null)
                    read((string)Get(f, "msgbox_text"));
                f.Close();
            }, f => f.GetType().Name == "MessageBoxForm");
        }

        /// <summary>Answers the next file dialog of the given owner field with these files.</summary>
        public static void WhenFiles(Main main, string dialogField, params string[] files)
        {
            var dialog = (CommonDialog)Get(main, dialogField);
            When<Form>(f =>
            {
                Set(dialog, "fileNames", files);
                Set(dialog, "disable_form_closed_event", true); // else Mono turns the result into Cancel
                f.DialogResult = DialogResult.OK;
            }, f => f == Get(dialog, "form"));
        }

        public static object Get(object target, string name)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, All);
                if (field != null)
                    return field.GetValue(target);
                PropertyInfo property = t.GetProperty(name, All);
                if (property != null)
                    return property.GetValue(target);
            }
            throw new MissingMemberException(target.GetType().Name, name);
        }

        public static void Set(object target, string name, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, All);
                if (field != null)
                {
                    field.SetValue(target, value);
                    return;
                }
            }
            throw new MissingMemberException(target.GetType().Name, name);
        }

        /// <summary>Calls a handler or method of the target on the UI thread.</summary>
        public static object Call(object target, string name, params object[] args)
        {
            MethodInfo method = null;
            for (Type t = target.GetType(); method == null && t != null; t = t.BaseType)
                method = t.GetMethods(All).FirstOrDefault(m => m.Name == name && m.DeclaringType == t && m.GetParameters().Length == args.Length);
            return Ui(() => method.Invoke(target, args));
        }

        public static object Click(object target, string handler)
        {
            return Call(target, handler, null, EventArgs.Empty);
        }

        /// <summary>Enters a value (a text, or a combo's index) in a box of the window and leaves the box.</summary>
        public static void Enter(Main main, string box, object value)
        {
            var control = (Control)Get(main, box);
            Ui(() =>
            {
                if (value is int)
                    ((ComboBox)control).SelectedIndex = (int)value;
                else
                    control.Text = (string)value;
            });
            Call(control, "OnLeave", EventArgs.Empty);
        }

        public static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>Makes a small video file with ffmpeg.</summary>
        public static string MakeVideo(string name, int seconds = 1, string size = "160x120")
        {
            string path = Path.Combine(Work, name);
            var info = new ProcessStartInfo("ffmpeg", "-y -v error -f lavfi -i testsrc=duration=" + seconds + ":size=" + size + ":rate=10 \"" + path + "\"");
            info.UseShellExecute = false;
            Process.Start(info).WaitForExit();
            return path;
        }
    }
}
