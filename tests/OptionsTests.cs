/*
 * Tests the options dialog and the window's restart and help actions. Each options test queues a
 * When handler that sets the dialog's controls and presses OK or Cancel, then opens the dialog
 * through OnOptionsClicked. It then checks effects on the live window and values read back through
 * the settings provider, often after closing and recreating the window with the registry kept.
 * Actions that launch programs run with shell scripts named xdg-open and mono first on PATH, and
 * the tests read the arguments those scripts log. Tests that change stored settings, the log level
 * or the UI culture undo this in finally blocks, because all tests share one UI thread and one
 * registry key.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DVDVideoSoft.Utils;
using FreeYouTubeUploader;
using Microsoft.Win32;
using Xunit;
using static Tests.App;

namespace Tests
{
    public class OptionsTests
    {
        // Fake xdg-open and mono that record their arguments.
        private static readonly string Bin = Directory.CreateDirectory(Path.Combine(Work, "fakebin")).FullName;

        /// <summary>
        /// Each script appends its arguments as one line to a log file beside it; chmod makes it
        /// executable, which starting it directly without the shell requires.
        /// </summary>
        static OptionsTests()
        {
            foreach (string name in new[] { "xdg-open", "mono" })
            {
                string script = Path.Combine(Bin, name);
                File.WriteAllText(script, "#!/bin/sh\necho \"$@\" >> \"" + script + ".log\"\n");
                Run("chmod", "+x \"" + script + "\"");
            }
        }

        private static void Run(string file, string args)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(file, args) { UseShellExecute = false }).WaitForExit();
        }

        /// <summary>Runs act with the fake programs first on PATH; answers the log of the named one once it has the lines asked for.</summary>
        private static string Faked(string name, Action act, int lines = 1)
        {
            // The old log is deleted first so that only lines written during act are counted.
            string log = Path.Combine(Bin, name + ".log"), path = Environment.GetEnvironmentVariable("PATH");
            File.Delete(log);
            Environment.SetEnvironmentVariable("PATH", Bin + ":" + path);
            try
            {
                act();
                // Polls up to 100 times at 100 ms, about ten seconds, because the launched
                // programs write their lines on their own schedule; lines = 2 waits for two
                // openers.
                for (int i = 0; i < 100 && (!File.Exists(log) || File.ReadAllLines(log).Length < lines); i++)
                    Thread.Sleep(100);
                // An empty string means nothing was logged within the wait.
                return File.Exists(log) ? File.ReadAllText(log) : "";
            }
            finally
            {
                // PATH is put back even when act throws, so later tests see it unchanged.
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        private static T F<T>(OptionsForm f, string name) => (T)Get(f, name);

        // Clicks through the control's own OnClick, also when it sits on a tab page not shown.
        private static void Press(Control c) => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });

        /// <summary>
        /// The handler is queued before the click because the click call waits on the UI thread
        /// until the modal dialog closes.
        /// </summary>
        private static void Options(Main main, Action<OptionsForm> act)
        {
            When(act);
            Click(main, "OnOptionsClicked");
        }

        /// <summary>
        /// Reads a saved setting on the UI thread through the window's provider, typed as asked.
        /// </summary>
        private static T Stored<T>(Main main, string name) => Ui(() => main.GetProvider().Get<T>(name));

        [Fact]
        public void OkKeepsValuesAcrossARestartAppliesThemeAndSpeedAtOnce()
        {
            var main = NewMain();
            try
            {
                Options(main, f =>
                {
                    F<CheckBox>(f, "chkShutDown").Checked = true;
                    F<ComboBox>(f, "cmbLogLevel").SelectedIndex = 2;
                    F<ComboBox>(f, "cmbProxy").SelectedIndex = 2;
                    F<TextBox>(f, "txtProxyAddress").Text = "proxy.local";
                    F<TextBox>(f, "txtProxyPort").Text = "3128";
                    F<TextBox>(f, "txtProxyUserName").Text = "pu";
                    F<TextBox>(f, "txtProxyPassword").Text = "pp";
                    F<ComboBox>(f, "cmbTheme").SelectedItem = "Flat";
                    F<TextBox>(f, "txtMaxUploadSpeed").Text = "50000";
                    Press(F<Button>(f, "btnOK"));
                });
                Action<Main> flat = m => Ui(() =>
                {
                    Assert.False(((Label)Get(m, "themeValueLabel")).Visible || ((Label)Get(m, "themeDetailLabel")).Visible);
                    foreach (string box in new[] { "titleBox", "descriptionBox", "tagsBox" })
                        Assert.Equal(BorderStyle.None, ((TextBox)Get(m, box)).BorderStyle);
                });
                flat(main);
                // The speed reaches the uploader at once, without a restart.
                Assert.Equal(50000f, (float)Get(Get(main, "uploader"), "MaxUploadSpeed"));
                Close(main);
                // false keeps the registry, so the new window starts from what OK saved.
                main = NewMain(false);
                flat(main);
                Assert.True(Stored<bool>(main, "ShutDown"));
                Assert.Equal(2, Stored<int>(main, "UseProxy"));
                Assert.Equal("proxy.local", Stored<string>(main, "ProxyAddress"));
                Assert.Equal(3128, Stored<int>(main, "ProxyPort"));
                Assert.Equal("pu", Stored<string>(main, "ProxyUserName"));
                Assert.Equal("pp", Stored<string>(main, "ProxyPassword"));
                Assert.Equal("Flat", Stored<string>(main, "CurrentTheme"));
                int level = -1;
                // Reopening shows the saved log level index 2; Cancel closes the dialog again
                // without saving.
                Options(main, f => { level = F<ComboBox>(f, "cmbLogLevel").SelectedIndex; Press(F<Button>(f, "btnCancel")); });
                Assert.Equal(2, level);
            }
            finally
            {
                Close(main);
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\AppFx", false);
                // Puts the logger's static level back to 5 so that later tests are not affected by
                // the level saved here.
                typeof(DVDVideoSoft.AppFx.Logger).GetField("Level", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 5);
            }
        }

        [Fact]
        public void CancelDropsTheValuesAndTheSpeedAndOkDropsAnInvalidManualProxy()
        {
            var main = NewMain();
            Options(main, f =>
            {
                F<CheckBox>(f, "chkShutDown").Checked = true;
                F<ComboBox>(f, "cmbProxy").SelectedIndex = 2;
                F<TextBox>(f, "txtProxyAddress").Text = "proxy.local";
                F<TextBox>(f, "txtMaxUploadSpeed").Text = "50000";
                Press(F<Button>(f, "btnCancel"));
            });
            // Cancel leaves the upload speed at 0.
            Assert.Equal(0f, (float)Get(Get(main, "uploader"), "MaxUploadSpeed"));
            Close(main);
            main = NewMain(false);
            Assert.False(Stored<bool>(main, "ShutDown"));
            Assert.Equal(0, Stored<int>(main, "UseProxy"));
            Assert.Equal("", Stored<string>(main, "ProxyAddress"));
            // A manual proxy just picked with an invalid address is not kept.
            Options(main, f =>
            {
                F<ComboBox>(f, "cmbProxy").SelectedIndex = 2;
                F<TextBox>(f, "txtProxyAddress").Text = "bad host";
                Press(F<Button>(f, "btnOK"));
            });
            // The address "bad host" is refused, so UseProxy stays 0.
            Assert.Equal(0, Stored<int>(main, "UseProxy"));
            Close(main);
        }

        [Fact]
        public void OpenLogFolderAndGuidesLinkOpenTheirAddressesAndTheProgramStays()
        {
            var main = NewMain();
            string log = Faked("xdg-open", () => Options(main, f =>
            {
                Press(F<Button>(f, "btnOpenLogDir"));
                var guides = F<LinkLabel>(f, "llbWebLinks");
                // The link is clicked by invoking OnLinkClicked with the first link, as a user
                // click would.
                typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(guides, new object[] { new LinkLabelLinkClickedEventArgs(guides.Links[0]) });
                Press(F<Button>(f, "btnCancel"));
            }), 2);
            Assert.True(Ui(() => main.Visible));
            Close(main);
            // The two openers run side by side, so their lines may come in either order.
            string[] opened = log.Split('\n');
            // The log folder path is passed to xdg-open as a whole line.
            Assert.Contains(FileUtils.GetDvsPath(FileUtils.DvsFolderType.AppData, "VideoUploader"), opened);
            Assert.Contains(opened, line => line.StartsWith(ServiceUrl + "en/guides/"));
        }

        [Fact]
        public void GermanAppliesAtOnceAndAgainAtTheNextStart()
        {
            // The UI thread's culture is saved so that the finally block can restore it for the
            // other tests.
            CultureInfo culture = Ui(() => Thread.CurrentThread.CurrentUICulture);
            var main = NewMain();
            try
            {
                Options(main, f => { F<ComboBox>(f, "cmbLanguage").SelectedIndex = 1; Press(F<Button>(f, "btnOK")); });
                Action<Main> german = m => Ui(() =>
                {
                    Assert.Equal("Optionen", ((Button)Get(m, "optionsButton")).Text);
                    Assert.Equal("Öffentlich", ((ComboBox)Get(m, "privacyBox")).Items[0]);
                    Assert.Equal("Autos & Fahrzeuge", ((ComboBox)Get(m, "categoryBox")).Items[1]);
                });
                german(main);
                Close(main);
                // Resetting to the invariant culture shows that the next window picks German from
                // the stored setting, not from the culture the thread was left in.
                Ui(() => Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture);
                main = NewMain(false);
                german(main);
            }
            finally
            {
                Close(main);
                Ui(() => Thread.CurrentThread.CurrentUICulture = culture);
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\AppFx", false);
            }
        }

        [Fact]
        public void CheckForUpdatesTellsOfTheNewerVersion()
        {
            var main = NewMain();
            string message = null;
            WhenMessage(m => message = m);
            Options(main, f => { Press(F<Button>(f, "btnCheckUpdates")); Press(F<Button>(f, "btnCancel")); });
            Close(main);
            // The service was started with --latest-version 99.0, so the check reports that
            // version.
            Assert.StartsWith("Version 99.0 is available.", message);
        }

        [Fact]
        public void RestartStartsTheProgramAnewAndClosesAndHelpOpensThePage()
        {
            var main = NewMain();
            // The mono script logs the arguments of the restart, which include the program's
            // assembly path.
            string args = Faked("mono", () => Click(main, "OnRestartClicked"));
            Assert.Contains(typeof(Main).Assembly.Location, args);
            // A restarted program leaves the old window either disposed or hidden; both count.
            Assert.True(Ui(() => main.IsDisposed || !main.Visible));
            main = NewMain();
            // The handler is called as the HelpRequested event would call it, with the window as
            // sender.
            string opened = Faked("xdg-open", () => Call(main, "HandleHelpRequested", main, new HelpEventArgs(Point.Empty)));
            Close(main);
            // Exactly one logged line: help opened only the help page under the service address.
            Assert.Equal(ServiceUrl + "en/help\n", opened);
        }
    }
}
