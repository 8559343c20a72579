/*
 * The partial Main class gathers static one-line forwarders. Each one passes its arguments
 * straight to a single .NET, Windows Forms or project member and returns that member's result
 * unchanged, so exceptions and null handling come from the wrapped member. The forwarders cover
 * list clears, ListView item, column and selection access, dialogs, tooltips, string and encoding
 * helpers, shared CommonData resource texts, and starting or cancelling uploads through an
 * UploadController. None of them keeps state of its own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.YouTubeUploader;
using DVDVideoSoft.Utils.UploadTypes;
using UploadHelpers;
using UploadWorker;

namespace FreeYouTubeUploader
{
    public partial class Main : DvsMain, IUploadProgressDetailsReceiver
    {

        /// <summary>
        /// Private, so only Main uses this conversion; the text comes entirely from
        /// UploadHelper.UploadResultToString.
        /// </summary>
        static string UploadResultToText(UploadResult e) => UploadHelper.UploadResultToString(e);

        /// <summary>
        /// GC.SuppressFinalize tells the runtime not to run obj's finalizer, so call it only after
        /// that cleanup has already been done; a null obj throws ArgumentNullException.
        /// </summary>
        internal static void SuppressFinalization(object obj) => GC.SuppressFinalize(obj);

        /// <summary>
        /// A null disposable throws NullReferenceException, because Dispose is called directly on
        /// it.
        /// </summary>
        internal static void DisposeObject(IDisposable disposable) => disposable.Dispose();

        internal static Type GetTypeFromHandle(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);

        internal static Type GetObjectType(object obj) => obj.GetType();

        /// <summary>
        /// Together with GetAssemblyName and GetAssemblyNameText below, this forms a chain: Type,
        /// then Assembly, then AssemblyName, then the simple name without version or culture.
        /// </summary>
        internal static Assembly GetAssemblyOfType(Type type) => Assembly.GetAssembly(type);

        internal static AssemblyName GetAssemblyName(Assembly assembly) => assembly.GetName();

        internal static string GetAssemblyNameText(AssemblyName name) => name.Name;

        internal static string ConcatTwoStrings(string first, string second) => string.Concat(first, second);

        /// <summary>
        /// int.Parse with the current culture: "42" gives 42, "abc" throws FormatException, and
        /// "3000000000" throws OverflowException because it exceeds Int32.MaxValue.
        /// </summary>
        internal static int ParseIntText(string text) => int.Parse(text);

        /// <summary>
        /// True for both null and a zero-length string, so callers don't need a separate null
        /// check.
        /// </summary>
        internal static bool IsNullOrEmptyText(string text) => string.IsNullOrEmpty(text);

        internal static void ClearUploadInfos(List<UploadInfo> uploads) => uploads.Clear();

        internal static ListView.ListViewItemCollection GetListViewItems(ListView listView) => listView.Items;

        /// <summary>
        /// The indexer throws ArgumentOutOfRangeException unless index is between 0 and Count minus
        /// 1 (see GetListViewItemCount).
        /// </summary>
        internal static ListViewItem GetListViewItemAt(ListView.ListViewItemCollection items, int index) => items[index];

        /// <summary>
        /// Tag is typed object, so callers must cast it back to whatever they stored on the item.
        /// </summary>
        internal static object GetItemTag(ListViewItem item) => item.Tag;

        internal static int GetListViewItemCount(ListView.ListViewItemCollection items) => items.Count;

        internal static void ClearUploadResultInfos(List<UploadResultInfo> results) => results.Clear();

        internal static string GetUploadingText() => DVDVideoSoft.Resources.CommonData.Uploading;

        internal static string GetExceptionMessage(Exception ex) => ex.Message;

        internal static int GetUploadInfoCount(List<UploadInfo> uploads) => uploads.Count;

        /// <summary>
        /// All four arguments pass unchanged to StartUpload; because Main implements
        /// IUploadProgressDetailsReceiver, it can pass itself as the receiver.
        /// </summary>
        internal static void RunUploadTask(UploadController controller, IProgressDlg progressDlg, IUploadProgressDetailsReceiver receiver, UploadTask task)
            => controller.StartUpload(progressDlg, receiver, task);

        internal static void ClearYoutubeLoginList(List<YoutubeLoginData> logins) => logins.Clear();

        /// <summary>
        /// MoveNext must return true before Current is read, and it returns false once the
        /// enumerator has passed the last element.
        /// </summary>
        internal static bool MoveNextEnumerator(IEnumerator enumerator) => enumerator.MoveNext();

        internal static void ClearExtendedLoginList(List<ExtendedYoutubeLoginData> logins) => logins.Clear();

        /// <summary>
        /// Counterpart to RunUploadTask: it asks the same controller to cancel through
        /// CancelUpload.
        /// </summary>
        internal static void StopUploadTask(UploadController controller) => controller.CancelUpload();

        internal static ListView.ColumnHeaderCollection GetListViewColumns(ListView listView) => listView.Columns;

        internal static ColumnHeader GetColumnHeaderAt(ListView.ColumnHeaderCollection columns, int index) => columns[index];

        /// <summary>
        /// The returned Graphics holds a drawing resource the caller should dispose, for example
        /// through DisposeObject, once measuring is done.
        /// </summary>
        internal static Graphics CreateControlGraphics(Control control) => control.CreateGraphics();

        internal static Font GetControlFont(Control control) => control.Font;

        /// <summary>
        /// The SizeF result is in floating-point pixels, so a width such as 57.3 must be converted
        /// to int before SetColumnWidth can use it.
        /// </summary>
        internal static SizeF MeasureTextSize(Graphics g, string text, Font font) => g.MeasureString(text, font);

        internal static void SetColumnWidth(ColumnHeader column, int width) => column.Width = width;

        internal static int GetControlWidth(Control control) => control.Width;

        internal static int GetColumnWidth(ColumnHeader column) => column.Width;

        internal static void SetControlText(Control control, string text) => control.Text = text;

        internal static string GetTagLengthMessage() => DVDVideoSoft.Resources.CommonData.TagLengthCannotBe;

        internal static string GetATagMessage() => DVDVideoSoft.Resources.CommonData.ATagCannotContain;

        internal static string GetWrongTagMessage() => DVDVideoSoft.Resources.CommonData.WrongTag;

        /// <summary>
        /// The format may reference only {0} to {2}; a higher index throws FormatException. The
        /// same builder is returned so calls can be chained.
        /// </summary>
        internal static StringBuilder AppendFormattedThreeArgs(StringBuilder builder, string format, object arg0, object arg1, object arg2)
            => builder.AppendFormat(format, arg0, arg1, arg2);

        internal static string GetTagCreationHints() => DVDVideoSoft.Resources.CommonData.TagCreationHints;

        internal static void SetToolTipTitle(ToolTip toolTip, string title) => toolTip.ToolTipTitle = title;

        internal static void SetToolTipForControl(ToolTip toolTip, Control control, string text) => toolTip.SetToolTip(control, text);

        /// <summary>
        /// ResourceManager.GetString returns null when no resource has the given name.
        /// </summary>
        internal static string GetResourceString(ResourceManager resources, string name) => resources.GetString(name);

        internal static int GetUploadResultCount(List<UploadResultInfo> results) => results.Count;

        internal static void CloseForm(Form form) => form.Close();

        internal static void SetRestoreDirectory(FileDialog dialog, bool restore) => dialog.RestoreDirectory = restore;

        internal static void SetMultiselect(OpenFileDialog dialog, bool multiselect) => dialog.Multiselect = multiselect;

        /// <summary>
        /// Blocks until the user closes the dialog; the result, such as OK or Cancel, tells whether
        /// the selection is valid.
        /// </summary>
        internal static DialogResult ShowCommonDialog(CommonDialog dialog) => dialog.ShowDialog();

        internal static string[] GetFileNames(FileDialog dialog) => dialog.FileNames;

        /// <summary>
        /// Path.GetFileName drops the directory part, so a path ending in a folder and "a.mp4"
        /// yields "a.mp4".
        /// </summary>
        internal static string GetFileNameOnly(string path) => Path.GetFileName(path);

        /// <summary>
        /// Despite the name, only one argument is passed, so the format may reference only {0}.
        /// </summary>
        internal static StringBuilder AppendFormattedTwoArgs(StringBuilder builder, string format, object arg0)
            => builder.AppendFormat(format, arg0);

        internal static StringBuilder AppendText(StringBuilder builder, string text) => builder.Append(text);

        internal static string ConcatFourStrings(string first, string second, string third, string fourth)
            => string.Concat(first, second, third, fourth);

        internal static int GetBuilderLength(StringBuilder builder) => builder.Length;

        internal static string GetFilesNotOpenedText() => DVDVideoSoft.Resources.CommonData.FilesNotOpened;

        internal static string ConcatThreeStrings(string first, string second, string third) => string.Concat(first, second, third);

        internal static string GetWarningCaption() => DVDVideoSoft.Resources.CommonData.Warning;

        /// <summary>
        /// Passing owner makes the message box modal to that window.
        /// </summary>
        internal static DialogResult ShowMessageBox(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
            => MessageBox.Show(owner, text, caption, buttons, icon);

        internal static ListView.SelectedListViewItemCollection GetSelectedItems(ListView listView) => listView.SelectedItems;

        /// <summary>
        /// Clearing the selected-items collection deselects every item; the items stay in the
        /// ListView.
        /// </summary>
        internal static void ClearSelectedItems(ListView.SelectedListViewItemCollection items) => items.Clear();

        internal static void SetItemSelected(ListViewItem item, bool selected) => item.Selected = selected;

        internal static void SelectControl(Control control) => control.Select();

        internal static void SetItemFocused(ListViewItem item, bool focused) => item.Focused = focused;

        /// <summary>
        /// Scrolls the ListView so the item at index is visible; the index follows the same bounds
        /// as the Items indexer.
        /// </summary>
        internal static void EnsureListViewItemVisible(ListView listView, int index) => listView.EnsureVisible(index);

        private static void FinishNestedOperation(ControlLayoutAdjuster adjuster) => adjuster.Finish();

        internal static void StopTimer(Timer timer) => timer.Stop();

        internal static void StartTimer(Timer timer) => timer.Start();

        internal static Control GetActiveControl(ContainerControl container) => container.ActiveControl;

        internal static void SetControlEnabled(Control control, bool enabled) => control.Enabled = enabled;

        internal static string GetControlText(Control control) => control.Text;

        /// <summary>
        /// Culture-sensitive comparison returning a negative number, zero or a positive number;
        /// null sorts before any string.
        /// </summary>
        internal static int CompareStrings(string first, string second) => string.Compare(first, second);

        /// <summary>
        /// Paired with DecodeBytesToText: a string survives the round trip only if the same
        /// encoding can represent every character in it.
        /// </summary>
        internal static byte[] GetEncodedBytes(Encoding encoding, string text) => encoding.GetBytes(text);

        internal static string DecodeBytesToText(Encoding encoding, byte[] bytes) => encoding.GetString(bytes);

        /// <summary>
        /// SelectedIndex is -1 when nothing is selected.
        /// </summary>
        internal static int GetSelectedIndex(ListControl control) => control.SelectedIndex;

        internal static string GetToolTipText(ToolTip toolTip, Control control) => toolTip.GetToolTip(control);

        internal static int GetControlLeft(Control control) => control.Left;

        internal static int GetControlTop(Control control) => control.Top;

        internal static int GetControlHeight(Control control) => control.Height;

        /// <summary>
        /// x and y are relative to the client area of window, and duration is in milliseconds.
        /// </summary>
        internal static void ShowToolTip(ToolTip toolTip, string text, IWin32Window window, int x, int y, int duration)
            => toolTip.Show(text, window, x, y, duration);

        internal static char GetKeyChar(KeyPressEventArgs e) => e.KeyChar;

        /// <summary>
        /// Setting Handled to true stops the control from processing the character, which is how
        /// typed keys get rejected.
        /// </summary>
        internal static void SetKeyHandled(KeyPressEventArgs e, bool handled) => e.Handled = handled;

        internal static bool IsKeyHandled(KeyPressEventArgs e) => e.Handled;

        /// <summary>
        /// Uses string !=, an ordinal, case-sensitive value comparison, so "Tag" and "tag" count as
        /// different.
        /// </summary>
        internal static bool AreStringsDifferent(string first, string second) => first != second;

        internal static string TrimText(string text) => text.Trim();

        internal static int GetStringListCount(List<string> list) => list.Count;

        /// <summary>
        /// Control.Focus returns false when the control cannot take focus, for example when it is
        /// disabled or hidden.
        /// </summary>
        internal static bool FocusControl(Control control) => control.Focus();

        /// <summary>
        /// Suspends ListView redrawing; every call must be matched by EndListViewUpdate, or the
        /// list stops repainting.
        /// </summary>
        internal static void BeginListViewUpdate(ListView listView) => listView.BeginUpdate();

        internal static int GetSelectedListViewItemCount(ListView.SelectedListViewItemCollection items) => items.Count;

        internal static ListViewItem GetSelectedListViewItemAt(ListView.SelectedListViewItemCollection items, int index) => items[index];

        /// <summary>
        /// Removes the item from whichever ListView currently holds it.
        /// </summary>
        internal static void RemoveListViewItem(ListViewItem item) => item.Remove();

        internal static bool IsControlFocused(Control control) => control.Focused;

        /// <summary>
        /// FocusedItem is null when no item has focus.
        /// </summary>
        internal static ListViewItem GetFocusedItem(ListView listView) => listView.FocusedItem;

        internal static void EnsureItemVisible(ListViewItem item) => item.EnsureVisible();

        internal static void EndListViewUpdate(ListView listView) => listView.EndUpdate();

        internal static void SetToolStripItemEnabled(ToolStripItem item, bool enabled) => item.Enabled = enabled;

        internal static bool IsToolStripItemEnabled(ToolStripItem item) => item.Enabled;

        internal static void ClearListViewItems(ListView.ListViewItemCollection items) => items.Clear();

        internal static DialogResult ShowDialogOwned(CommonDialog dialog, IWin32Window owner) => dialog.ShowDialog(owner);

        internal static string GetListViewItemText(ListViewItem item) => item.Text;

        internal static string GetFileName(FileDialog dialog) => dialog.FileName;

        /// <summary>
        /// Writes the text exactly as given; no line terminator is added.
        /// </summary>
        internal static void WriteLineText(TextWriter writer, string text) => writer.Write(text);

        internal static void CloseWriter(TextWriter writer) => writer.Close();

        /// <summary>
        /// Returns null at the end of the stream, which callers can use to stop reading.
        /// </summary>
        internal static string ReadLineText(TextReader reader) => reader.ReadLine();

        internal static void CloseReader(TextReader reader) => reader.Close();

        internal static ListView.SelectedIndexCollection GetSelectedIndices(ListView listView) => listView.SelectedIndices;

        internal static int GetSelectedIndexCount(ListView.SelectedIndexCollection indices) => indices.Count;

        /// <summary>
        /// Returns the Items position of a selected entry; index runs from 0 to
        /// GetSelectedIndexCount minus 1.
        /// </summary>
        internal static int GetSelectedIndexAt(ListView.SelectedIndexCollection indices, int index) => indices[index];
    }
}
