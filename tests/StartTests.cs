/*
 * Start-up tests that build the main window through the statically imported App helpers, inspect
 * its controls and lists on the UI thread, and run the start-up paths that act before or instead
 * of the window. One test runs start-up with the converter missing from PATH and expects an error
 * report. Another leaves a rename record in the registry and expects start-up to rename the file
 * back.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DVDVideoSoft.DialogForms;
using FreeYouTubeUploader;
using Microsoft.Win32;
using Xunit;
using static Tests.App;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensWithEveryControlPlacedLabelledAndListsFilled()
        {
            var main = NewMain();
            Ui(() =>
            {
                // At start-up the main window must be the only visible form, so a stray dialog
                // fails the test here.
                Assert.Empty(Application.OpenForms.OfType<Form>().Where(f => f != main && f.Visible));
                foreach (Control c in main.Controls)
                {
                    // Each top-level control must have size and lie wholly inside the client area;
                    // the control name is the failure message so a failure points at the culprit.
                    Assert.True(c.Visible && c.Width > 0 && c.Height > 0 && main.ClientRectangle.Contains(c.Bounds), c.Name);
                    // Only borderless labels must carry text, since bordered labels are left out
                    // of this check and may be empty at start.
                    if (c is Button || (c is Label && ((Label)c).BorderStyle == BorderStyle.None))
                        Assert.False(string.IsNullOrEmpty(c.Text), c.Name);
                }
                Assert.Equal(15, ((ComboBox)Get(main, "categoryBox")).Items.Count);
                Assert.Equal(3, ((ComboBox)Get(main, "privacyBox")).Items.Count);
                Assert.Equal(3, ((ComboBox)Get(main, "addCommentsBox")).Items.Count);
                Assert.Equal(2, ((ComboBox)Get(main, "commentRatingBox")).Items.Count);
                // The privacy list must start on its public entry.
                Assert.Equal("Public", ((ComboBox)Get(main, "privacyBox")).Text);
            });
            Close(main);
        }

        [Fact]
        public void MissingConverterShowsTheErrorReportInsteadOfTheWindow()
        {
            string path = Environment.GetEnvironmentVariable("PATH");
            string message = null;
            // PATH is narrowed to the work folder alone, so the converter executable is not found
            // through it.
            Environment.SetEnvironmentVariable("PATH", Work);
            try
            {
                // The handler is registered before launching so it is in place when the report
                // opens; it keeps the message and closes the report so the launch call can return.
                When<ErrorReportForm>(f => { message = Find<Label>(f, "lblMessage").Text; f.Close(); });
                // The launcher's start method is non-public and static, so it is reached by
                // reflection and invoked with no instance and no arguments.
                Ui(() => typeof(Main).Assembly.GetType("AppLauncher.ApplicationLauncher").GetMethod("StartApplication", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null));
            }
            finally
            {
                // PATH is restored even if the launch throws, because later tests in the same
                // process need the real value.
                Environment.SetEnvironmentVariable("PATH", path);
            }
            Assert.Contains("AVConv.exe", message);
            Assert.Empty(Ui(() => Application.OpenForms.OfType<Main>().Where(f => f.Visible).ToList()));
        }

        [Fact]
        public void FilesRenamedByAKilledRunAreRenamedBack()
        {
            // Stored settings are wiped so that the record written below is the only rename record
            // present.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\AppFx", false);
            string original = Path.Combine(Work, "killed run ä.mp4"), renamed = Path.Combine(Work, "killed_run__.mp4");
            File.WriteAllText(renamed, "x");
            // The record under index "0" pairs the name the user had with the name on disk as
            // "original|renamed", as if a run had died before undoing it.
            Registry.CurrentUser.CreateSubKey(@"Software\AppFx\VideoUploader\fn_map").SetValue("0", original + "|" + renamed);
            var main = NewMain(false);
            Close(main);
            Assert.True(File.Exists(original));
            Assert.False(File.Exists(renamed));
        }
    }
}
