/*
 * Drives the main window's file list end to end through App's helpers. Each test builds a fresh
 * window, answers the file dialog with clips made by ffmpeg, and triggers handlers by reflection
 * or button clicks. Rows are then read back as path and duration text, along with the UploadInfo
 * kept in each row's Tag. Selection changes reach the edit boxes and the button states only after
 * OnPollTimerTick runs, so Pick calls it explicitly. Dialog and message answers must be queued
 * with WhenFiles or WhenMessage before the handler that opens them is called, because Ui waits
 * until that handler returns.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FreeYouTubeUploader;
using DVDVideoSoft.Utils;
using DVDVideoSoft.Utils.UploadTypes;
using DVDVideoSoft.Utils.UploadTypes.YouTubePermissions;
using Microsoft.Win32;
using Xunit;
using static Tests.App;

namespace Tests
{
    public class ListTests
    {
        /// <summary>
        /// Pairs each row's text, the file path, with its first subitem, which holds a duration
        /// such as 00:00:01 or some other text when the file is not a video; it runs on the UI
        /// thread because the ListView must be read there.
        /// </summary>
        private static string[][] Rows(Main main)
        {
            return Ui(() => List(main).Items.Cast<ListViewItem>().Select(i => new[] { i.Text, i.SubItems[1].Text }).ToArray());
        }

        private static ListView List(Main main)
        {
            return (ListView)Get(main, "fileListView");
        }

        /// <summary>
        /// The row's Tag carries its UploadInfo; the cast fails if a row holds anything else.
        /// </summary>
        private static UploadInfo Info(Main main, int row)
        {
            return Ui(() => (UploadInfo)List(main).Items[row].Tag);
        }

        /// <summary>
        /// Each name becomes a one-second clip in the shared work folder; the dialog answer is
        /// queued before HandleAddFiles so that the modal dialog is answered instead of blocking.
        /// </summary>
        private static Main WithVideos(params string[] names)
        {
            var main = NewMain();
            WhenFiles(main, "inputFileDialog", names.Select(n => MakeVideo(n)).ToArray());
            Click(main, "HandleAddFiles");
            return main;
        }

        // Selects exactly these rows, then lets the poll timer's tick show the selection.
        private static void Pick(Main main, params int[] rows)
        {
            // Every item gets Selected set, not just the wanted ones, so any earlier selection is
            // cleared.
            Ui(() =>
            {
                foreach (ListViewItem item in List(main).Items)
                    item.Selected = rows.Contains(item.Index);
            });
            Click(main, "OnPollTimerTick");
        }

        private static void Press(Main main, string button)
        {
            Ui(() => ((Button)Get(main, button)).PerformClick());
        }

        private static void Menu(Main main, string item)
        {
            Ui(() => ((ToolStripMenuItem)Get(main, item)).PerformClick());
        }

        /// <summary>
        /// Drops the extension and the first three characters, so "mv c.mp4" yields "c" and the
        /// whole list reads like "c d a b".
        /// </summary>
        private static string Order(Main main)
        {
            return string.Join(" ", Rows(main).Select(r => Path.GetFileNameWithoutExtension(r[0]).Substring(3)));
        }

        private static string Shown(Main main, string box)
        {
            return Ui(() => ((Control)Get(main, box)).Text);
        }

        /// <summary>
        /// Reads the three permissions in a fixed order, giving text like "allowed allowed
        /// allowed"; Single throws if a permission is missing or repeated.
        /// </summary>
        private static string Perms(UploadInfo info)
        {
            return string.Join(" ", new[] { VideoCanBeListed.PermissionName, UsersCanAddComments.PermissionName, UsersCanRateVideoComments.PermissionName }
                .Select(n => info.Permissions.Single(p => p.Name == n).Value));
        }

        [Fact]
        public void AddVideosShowsDurationsRenamesUnsafeNamesAndReportsFailuresInOneMessage()
        {
            string a = MakeVideo("add a.mp4"), odd = MakeVideo("add \u0100.mp4", 2), odd2 = MakeVideo("add \u0100\u0100.mp4");
            string safe = Path.Combine(Work, "add _.mp4"), safe2 = Path.Combine(Work, "add __.mp4");
            string text = Path.Combine(Work, "add notes.txt"), clash = Path.Combine(Work, "clash\u0100.mp4");
            File.WriteAllText(text, "not a video");
            File.WriteAllText(clash, "x");
            File.WriteAllText(Path.Combine(Work, "clash_.mp4"), "x");
            var main = NewMain();
            string message = null;
            WhenFiles(main, "inputFileDialog", a, odd, text, a, clash, odd2);
            // Queued after the file answer; it catches the single message box HandleAddFiles
            // shows, which gathers the duplicate and the refused name together.
            WhenMessage(m => message = m);
            Click(main, "HandleAddFiles");
            // The duplicate a and the clash file are missing from the rows, while the text file is
            // listed with a marker in place of a duration.
            Assert.Equal(new[] { new[] { a, "00:00:01" }, new[] { safe, "00:00:02" }, new[] { text, "#7224" }, new[] { safe2, "00:00:01" } }, Rows(main));
            Assert.True(File.Exists(safe) && !File.Exists(odd) && File.Exists(safe2) && !File.Exists(odd2));
            Assert.Equal(new[] { 1, 2 }, new[] { Info(main, 0).Duration, Info(main, 1).Duration });
            // The registry keeps each rename as "original|renamed" under the names 0, 1 and so on;
            // after Close the originals are back, as the last assertion checks.
            RegistryKey map = Registry.CurrentUser.OpenSubKey(@"Software\AppFx\VideoUploader\fn_map");
            Assert.Equal(new[] { odd + "|" + safe, odd2 + "|" + safe2 }, new[] { map.GetValue("0"), map.GetValue("1") });
            Assert.Contains("\r\n" + Functions.TruncateString(a) + " is already in the list.", message);
            Assert.Contains("\r\n" + Functions.TruncateString(clash) + " contains characters that are not allowed.", message);
            Close(main);
            Assert.True(File.Exists(odd) && !File.Exists(safe) && File.Exists(odd2) && !File.Exists(safe2));
        }

        [Fact]
        public void EditsOfTheSelectedVideoAreStoredAndShownAgainWhenItIsSelected()
        {
            var main = WithVideos("edit a.mp4", "edit b.mp4");
            Pick(main, 0);
            Enter(main, "titleBox", "Title A");
            Enter(main, "descriptionBox", "Desc A");
            // The double space is ignored: the tags are stored comma separated as alpha,beta.
            Enter(main, "tagsBox", "alpha  beta");
            Enter(main, "categoryBox", 3);
            Enter(main, "privacyBox", 2);
            Enter(main, "addCommentsBox", 1);
            Enter(main, "commentRatingBox", 1);
            UploadInfo a = Info(main, 0), b = Info(main, 1);
            Assert.Equal(new object[] { "Title A", "Desc A", "alpha,beta", 3, "denied moderated denied" }, new object[] { a.Title, a.Desc, a.Tags, a.Category, Perms(a) });
            // The untouched second row keeps its defaults: the file name without extension as
            // title, null description and tags, category 0 and every permission allowed.
            Assert.Equal(new object[] { "edit b", null, null, 0, "allowed allowed allowed" }, new object[] { b.Title, b.Desc, b.Tags, b.Category, Perms(b) });
            string[] boxes = { "titleBox", "descriptionBox", "tagsBox", "categoryBox", "privacyBox", "addCommentsBox", "commentRatingBox" };
            // Combo boxes give their index and other boxes their text, so both kinds fit one
            // string array.
            Func<string[]> shown = () => boxes.Select(n => Ui(() => Get(main, n) is ComboBox c ? c.SelectedIndex.ToString() : ((Control)Get(main, n)).Text)).ToArray();
            Pick(main, 1);
            Assert.Equal(new[] { "edit b", "", "", "0", "0", "0", "0" }, shown());
            Pick(main, 0);
            Assert.Equal(new[] { "Title A", "Desc A", "alpha,beta", "3", "2", "1", "1" }, shown());
            Close(main);
        }

        [Fact]
        public void TagRulesRefuseOpenQuotesAndInvalidTagsAndReadTheShownTransportFormBack()
        {
            var main = WithVideos("tags.mp4");
            // The shown form separates tags with single spaces and quotes a tag of several words;
            // the stored form uses commas.
            Enter(main, "tagsBox", " one \"two words\"  three");
            Assert.Equal("one \"two words\" three", Shown(main, "tagsBox"));
            // Each of these is refused: an open quote, a one-letter tag, angle brackets, a quoted
            // comma and a 31-character tag, so the last accepted tags stay stored.
            foreach (string refused in new[] { "four \"open", "g", "a<b", "c>d", "\"e,f\"", new string('x', 31) })
                Enter(main, "tagsBox", refused);
            Assert.Equal("one,two words,three", Info(main, 0).Tags);
            Assert.NotEmpty(Ui(() => ((ToolTip)Get(main, "toolTip")).GetToolTip((Control)Get(main, "tagsBox"))));
            // The comma form typed directly is accepted too and is shown back in the quoted,
            // space-separated form.
            Enter(main, "tagsBox", "one,two words,three");
            Assert.Equal(new[] { "one \"two words\" three", "one,two words,three" }, new[] { Shown(main, "tagsBox"), Info(main, 0).Tags });
            // Thirty characters is accepted, and the accepted entry clears the tooltip that the
            // refusals set.
            Enter(main, "tagsBox", new string('x', 30));
            Assert.Equal(new string('x', 30), Info(main, 0).Tags);
            Assert.Empty(Ui(() => ((ToolTip)Get(main, "toolTip")).GetToolTip((Control)Get(main, "tagsBox"))));
            Close(main);
        }

        [Fact]
        public void RemoveSelectedSelectAllAndClearList()
        {
            var main = WithVideos("rm a.mp4", "rm b.mp4", "rm c.mp4", "rm d.mp4");
            // Removing rows 1 and 2 of a b c d leaves a and d.
            Pick(main, 1, 2);
            Press(main, "removeButton");
            Assert.Equal(new[] { "rm a.mp4", "rm d.mp4" }, Rows(main).Select(r => Path.GetFileName(r[0])));
            Menu(main, "selectAllMenuItem");
            Assert.Equal(2, Ui(() => List(main).SelectedItems.Count));
            Menu(main, "clearListMenuItem");
            Assert.Empty(Rows(main));
            Close(main);
        }

        [Fact]
        public void MoveUpAndDownMoveSeveralSelectedRowsWithTheirData()
        {
            var main = WithVideos("mv a.mp4", "mv b.mp4", "mv c.mp4", "mv d.mp4");
            // c and d at rows 2 and 3 move up to give a c d b, and then, picked at rows 1 and 2,
            // move up again to give c d a b.
            Pick(main, 2, 3);
            Press(main, "moveUpButton");
            Pick(main, 1, 2);
            Press(main, "moveUpButton");
            Assert.Equal("c d a b", Order(main));
            Assert.Equal(new[] { 0, 1 }, Ui(() => List(main).SelectedIndices.Cast<int>().ToArray()));
            // With the selection at the top, the tick turns Move up off.
            Click(main, "OnPollTimerTick");
            Assert.False(Ui(() => ((Button)Get(main, "moveUpButton")).Enabled));
            // Move down on c and d at rows 0 and 1 gives a c d b, with the selection following to
            // rows 1 and 2.
            Press(main, "moveDownButton");
            Assert.Equal("a c d b", Order(main));
            Assert.Equal(new[] { 1, 2 }, Ui(() => List(main).SelectedIndices.Cast<int>().ToArray()));
            // Each UploadInfo moved with its row, since its FileName still matches the row's path.
            Assert.All(Enumerable.Range(0, 4), i => Assert.Equal(Rows(main)[i][0], Info(main, i).FileName));
            // Before the poll timer's tick turns the buttons off, a press with no selection
            // moves nothing and leaves the list laid out: rows added next go below the others.
            Pick(main, 1);
            Ui(() =>
            {
                List(main).SelectedItems.Clear();
                ((Button)Get(main, "moveUpButton")).PerformClick();
                ((Button)Get(main, "moveDownButton")).PerformClick();
            });
            WhenFiles(main, "inputFileDialog", MakeVideo("mv e.mp4"), MakeVideo("mv f.mp4"));
            Click(main, "HandleAddFiles");
            Assert.Equal("a c d b e f", Order(main));
            // Row 4 starts exactly where row 3 ends, so the added rows follow without gap or
            // overlap.
            Assert.Equal(Ui(() => List(main).Items[3].Bounds.Bottom), Ui(() => List(main).Items[4].Bounds.Y));
            Close(main);
        }

        [Fact]
        public void ExportWritesOneEntryPerRowAndImportReplacesTheListUpToTheFirstEmptyLine()
        {
            var main = WithVideos("io a.mp4", "io b.mp4");
            string export = Path.Combine(Work, "export.txt"), import = Path.Combine(Work, "import.txt");
            WhenFiles(main, "saveFileDialog", export);
            Menu(main, "exportListMenuItem");
            // One entry per row, so the two rows write the same entry text twice.
            Assert.Equal("#7038#7038", File.ReadAllText(export));
            string c = MakeVideo("io c.mp4"), d = MakeVideo("io d.mp4", 3);
            // Reading stops at the empty line, so the row after it is ignored; the list is
            // replaced by just d and c, in file order.
            File.WriteAllLines(import, new[] { d, c, "", Rows(main)[0][0] });
            WhenFiles(main, "openFileDialog", import);
            Menu(main, "importListMenuItem");
            Assert.Equal(new[] { new[] { d, "00:00:03" }, new[] { c, "00:00:01" } }, Rows(main));
            Close(main);
        }
    }
}
