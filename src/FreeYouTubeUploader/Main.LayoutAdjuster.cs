/*
 * Nested layout helper plus many small static wrappers for Main. During setup,
 * ControlLayoutAdjuster captures the original geometry of the file list's first column and of the
 * title, description and tags boxes. Each wrapper takes its target as object, casts it to the
 * needed WinForms, IO, registry, threading or uploader type, and forwards one call or property
 * access. A target of the wrong type throws InvalidCastException at the cast, and a null target
 * throws NullReferenceException when the member is used. None of the wrappers keeps any state of
 * its own.
 */
using System;
using System.Collections;
using System.Resources;
using System.Threading;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.YouTubeUploader;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Utils;
using DVDVideoSoft.VideoUtils;
using UploadWorker;

namespace FreeYouTubeUploader
{
    public partial class Main : DvsMain, IUploadProgressDetailsReceiver
    {
        private sealed partial class ControlLayoutAdjuster : LayoutAdjusterBase
        {
            /// <summary>
            /// Set by Init; it is null until Init runs.
            /// </summary>
            private Main mainForm;
            /// <summary>
            /// First-column width of fileListView, read once in Init, so later column resizes do
            /// not change it unless Init runs again.
            /// </summary>
            private int layoutStep;

            /// <summary>
            /// Records the starting X position and width of the title box, the description box and
            /// the tags box, keyed by control Name, so later layout passes can
            /// measure from the original geometry instead of from positions already moved. Two
            /// controls that share a Name would overwrite each other's entries here.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override void Init(Form targetForm)
            {
                // The base call comes first, because the next line reads the inherited form field
                // rather than the targetForm parameter.
                base.Init(targetForm);
                // The as-cast yields null when the form is not a Main, and the next line would
                // then throw NullReferenceException, so Init must only be given a Main.
                mainForm = form as Main;
                layoutStep = mainForm.fileListView.Columns[0].Width;
                initialPositions[mainForm.titleBox.Name] = mainForm.titleBox.Location.X;
                initialDimensionsWidth[mainForm.titleBox.Name] = mainForm.titleBox.Width;
                initialPositions[mainForm.descriptionBox.Name] = mainForm.descriptionBox.Location.X;
                initialDimensionsWidth[mainForm.descriptionBox.Name] = mainForm.descriptionBox.Width;
                initialPositions[mainForm.tagsBox.Name] = mainForm.tagsBox.Location.X;
                initialDimensionsWidth[mainForm.tagsBox.Name] = mainForm.tagsBox.Width;
            }
        }

        /// <summary>
        /// Returns a fresh enumerator over the selected indices, meant to be read with
        /// GetEnumeratorCurrent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectedIndicesEnumerator(object e) { return ((System.Windows.Forms.ListView.SelectedIndexCollection)e).GetEnumerator(); }
        /// <summary>
        /// Under the IEnumerator contract, Current is only meaningful after a MoveNext call that
        /// returned true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetEnumeratorCurrent(Object e) { return ((System.Collections.IEnumerator)e).Current; }
        /// <summary>
        /// The clone belongs to no ListView, so it can be placed with SetListViewItemAt.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CloneListViewItem(object e) { return ((System.Windows.Forms.ListViewItem)e).Clone(); }
        /// <summary>
        /// Replaces the item at index o, which must lie in the range 0 to Count-1 or an
        /// ArgumentOutOfRangeException is thrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetListViewItemAt(object e, int o, object q) { ((System.Windows.Forms.ListView.ListViewItemCollection)e)[o] = (System.Windows.Forms.ListViewItem)q; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMaxUploadSpeed(object e, float o) { ((UploadWorker.UploadController)e).MaxUploadSpeed = o; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetListViewItemsEnumerator(object e) { return ((System.Windows.Forms.ListView.ListViewItemCollection)e).GetEnumerator(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFormIcon(object e) { return ((Form)e).Icon; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormIcon(object e, object o) { ((Form)e).Icon = (Icon)o; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetUserUploadsUrl() { return Uploader.UserUploadsUrl; }

        /// <summary>
        /// Has the same effect as SetFormIcon.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplyFormIcon(object e, object o) { ((Form)e).Icon = (Icon)o; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMaxUploadSpeedDelta(object e, float o) { ((UploadWorker.UploadController)e).MaxUploadSpeedDelta = o; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddUploadFinishedHandler(object e, object o) { ((UploadWorker.UploadController)e).UploadFinished += (UploadWorker.UploadController.UploadFinishedHandler)o; }
        /// <summary>
        /// -1 clears the selection, and any other value outside the item range throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetComboSelectedIndex(object e, int o) { ((System.Windows.Forms.ListControl)e).SelectedIndex = o; }
        /// <summary>
        /// The filter must hold description and pattern pairs separated by '|', for example
        /// "Video|*.mp4;*.avi". An odd number of parts throws ArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFileDialogFilter(object e, object o) { ((FileDialog)e).Filter = (string)o; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetButtonImage(object e, object o) { ((ButtonBase)e).Image = (Image)o; }
        /// <summary>
        /// Returns the live collection, so changes made through ClearComboItems, AddComboItem or
        /// AddComboItems show in the combo box.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetComboItems(object e) { return ((System.Windows.Forms.ComboBox)e).Items; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearComboItems(object e) { ((System.Windows.Forms.ComboBox.ObjectCollection)e).Clear(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IList<string> LoadVideoCategories(string e) { return Uploader.GetVideoCategoryList(e); }
        /// <summary>
        /// GetExecutingAssembly reports the assembly that holds this method, which is also the one
        /// that holds Main.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRunningAssembly() { return Assembly.GetExecutingAssembly(); }
        /// <summary>
        /// Strings are immutable: the result is a new string and e is unchanged. A null old value
        /// throws ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReplaceText(object e, object o, object q) { return ((String)e).Replace((String)o, (String)q); }
        /// <summary>
        /// Returns the zero-based index of the added item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int AddComboItem(object e, object o) { return ((System.Windows.Forms.ComboBox.ObjectCollection)e).Add(o); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetComboItemCount(object e) { return ((System.Windows.Forms.ComboBox.ObjectCollection)e).Count; }
        /// <summary>
        /// Returns a negative number, zero or a positive number. A null string sorts before any
        /// non-null one, and q set to true ignores case.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Int32 CompareStrings(object e, object o, bool q) { return String.Compare((string)e, (string)o, q); }
        /// <summary>
        /// For example, PowerOf(2, 10) gives 1024.0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double PowerOf(double e, double o) { return Math.Pow(e, o); }
        /// <summary>
        /// o is the start and q the length. For example, SubstringOf("uploader", 0, 6) gives
        /// "upload". A range past the end throws ArgumentOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object SubstringOf(Object e, int o, int q) { return ((String)e).Substring(o, q); }
        /// <summary>
        /// The string becomes the item's first column, and the new item is returned so that
        /// subitems can be added to it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object AddListViewItem(Object e, Object o) { return ((ListView.ListViewItemCollection)e).Add((String)o); }
        /// <summary>
        /// Index 0 of SubItems is the item's own text, so the first AddSubItem call fills the
        /// second column.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetSubItems(Object e) { return ((System.Windows.Forms.ListViewItem)e).SubItems; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AddSubItem(object e, object o) { return ((System.Windows.Forms.ListViewItem.ListViewSubItemCollection)e).Add((string)o); }
        /// <summary>
        /// Only the last extension is removed. For example, "C:\v\a.b.mp4" gives "a.b".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetFileBaseName(string e) { return Path.GetFileNameWithoutExtension(e); }

        /// <summary>
        /// Length is in bytes and throws FileNotFoundException if the file does not exist.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long GetFileLength(Object e) { return ((System.IO.FileInfo)e).Length; }
        /// <summary>
        /// The Tag can hold any object, and other code reads it back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemTag(object e, object o) { ((System.Windows.Forms.ListViewItem)e).Tag = o; }
        /// <summary>
        /// Index is -1 when the item is not in a ListView.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetItemIndex(object e) { return ((System.Windows.Forms.ListViewItem)e).Index; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsControlEnabled(object e) { return ((System.Windows.Forms.Control)e).Enabled; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlVisible(object e, bool o) { ((System.Windows.Forms.Control)e).Visible = o; }
        /// <summary>
        /// Visible reads false whenever a parent is hidden, even if it was set to true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsControlVisible(object e) { return ((System.Windows.Forms.Control)e).Visible; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTextBoxBorderStyle(Object e, BorderStyle o) { ((TextBoxBase)e).BorderStyle = o; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetListViewBorderStyle(Object e, BorderStyle o) { ((ListView)e).BorderStyle = o; }
        /// <summary>
        /// True when the caller runs on a thread other than the control's UI thread; in that case,
        /// updates should go through InvokeOnControl.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsInvokeRequired(object e) { return ((System.Windows.Forms.Control)e).InvokeRequired; }
        /// <summary>
        /// Invoke blocks until the delegate has run on the UI thread and returns its result. The
        /// array q must match the delegate's parameters in count and type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvokeOnControl(object e, object o, object q) { return ((System.Windows.Forms.Control)e).Invoke((System.Delegate)o, (object[])q); }
        /// <summary>
        /// ProgressData accessors follow, each for one field: Id, Progress, Speed and
        /// RemainingSeconds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ulong GetProgressDataId(object e) { return ((DVDVideoSoft.YouTubeUploader.ProgressData)e).Id; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetProgressValue(object e) { return ((DVDVideoSoft.YouTubeUploader.ProgressData)e).Progress; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static float GetProgressSpeed(object e) { return ((DVDVideoSoft.YouTubeUploader.ProgressData)e).Speed; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetProgressValue(object e, int o) { ((DVDVideoSoft.YouTubeUploader.ProgressData)e).Progress = o; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetProgressSpeed(object e, float o) { ((DVDVideoSoft.YouTubeUploader.ProgressData)e).Speed = o; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRemainingSeconds(object e, int o) { ((DVDVideoSoft.YouTubeUploader.ProgressData)e).RemainingSeconds = o; }
        /// <summary>
        /// Unlike ReplaceText, this changes the builder in place and returns that same builder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object ReplaceInStringBuilder(Object e, Object o, Object q) { return ((System.Text.StringBuilder)e).Replace((String)o, (String)q); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetRemainingSeconds(object e) { return ((DVDVideoSoft.YouTubeUploader.ProgressData)e).RemainingSeconds; }
        /// <summary>
        /// Each Enter must be matched by one ExitMonitor on the same thread with the same object,
        /// usually in a finally block.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EnterMonitor(Object e) { System.Threading.Monitor.Enter(e); }
        /// <summary>
        /// Exit throws SynchronizationLockException when the calling thread does not hold the lock.
        /// This also happens when a value type is passed, because each call boxes it into a
        /// different object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ExitMonitor(Object e) { System.Threading.Monitor.Exit(e); }
        /// <summary>
        /// Returns null when the subkey does not exist. q set to true opens it for writing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OpenRegistrySubKey(object e, object o, bool q) { return ((Microsoft.Win32.RegistryKey)e).OpenSubKey((string)o, q); }
        /// <summary>
        /// Deletes the subkey and everything under it, and throws ArgumentException when the subkey
        /// is absent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteRegistrySubKeyTree(object e, object o) { ((Microsoft.Win32.RegistryKey)e).DeleteSubKeyTree((string)o); }

        /// <summary>
        /// Suspend calls nest, so layout only resumes once every suspend has been matched by
        /// ResumeControlLayout or ResumeChildLayout.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SuspendControlLayout(object e) { ((Control)e).SuspendLayout(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SuspendChildLayout(object e) { ((Control)e).SuspendLayout(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetToolStripItems(object e) { return ((System.Windows.Forms.ToolStrip)e).Items; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddToolStripItems(object e, object o) { ((ToolStripItemCollection)e).AddRange((ToolStripItem[])o); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlName(object e, object o) { ((Control)e).Name = (string)o; }
        /// <summary>
        /// Sets the properties of object o from resource entries named q-dot-property, for the
        /// current UI culture.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplyResourcesTo(object e, object o, object q) { ((System.ComponentModel.ComponentResourceManager)e).ApplyResources(o, (string)q); }
        /// <summary>
        /// A handler can set Cancel to true so that the drop-down stays closed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddDropDownOpeningHandler(object e, object o) { ((ToolStripDropDown)e).Opening += (System.ComponentModel.CancelEventHandler)o; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripItemName(object e, object o) { ((ToolStripItem)e).Name = (string)o; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddToolStripItemClickHandler(object e, object o) { ((ToolStripItem)e).Click += (EventHandler)o; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFileDefaultExt(object e, object o) { ((System.Windows.Forms.FileDialog)e).DefaultExt = (string)o; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetTransparentColor() { return Color.Transparent; }
        /// <summary>
        /// Controls that do not support transparent backgrounds throw ArgumentException when given
        /// GetTransparentColor's value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlBackColor(object e, Color o) { ((Control)e).BackColor = o; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControlClickHandler(object e, object o) { ((Control)e).Click += (EventHandler)o; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLabelBorderStyle(object e, BorderStyle o) { ((Label)e).BorderStyle = o; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControlLeaveHandler(object e, object o) { ((Control)e).Leave += (EventHandler)o; }
        /// <summary>
        /// DropDownList allows choosing from the list only, with no typed text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetComboDropDownStyle(object e, ComboBoxStyle o) { ((ComboBox)e).DropDownStyle = o; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormattingEnabled(object e, bool o) { ((System.Windows.Forms.ListControl)e).FormattingEnabled = o; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddComboItems(object e, object o) { ((System.Windows.Forms.ComboBox.ObjectCollection)e).AddRange((object[])o); }
        /// <summary>
        /// A handler that sets Handled to true stops the typed character from reaching the control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddKeyPressHandler(object e, object o) { ((Control)e).KeyPress += (KeyPressEventHandler)o; }
        /// <summary>
        /// A WinForms Timer raises Tick on the UI thread, so its handlers can touch controls
        /// directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddTimerTickHandler(object e, object o) { ((System.Windows.Forms.Timer)e).Tick += (EventHandler)o; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddColumnHeaders(object e, object o) { ((ListView.ColumnHeaderCollection)e).AddRange((ColumnHeader[])o); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetContextMenuStrip(object e, object o) { ((Control)e).ContextMenuStrip = (System.Windows.Forms.ContextMenuStrip)o; }
        /// <summary>
        /// FullRowSelect only takes effect in Details view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFullRowSelect(object e, bool o) { ((ListView)e).FullRowSelect = o; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetListHeaderStyle(object e, ColumnHeaderStyle o) { ((ListView)e).HeaderStyle = o; }
        /// <summary>
        /// false keeps the selection highlighted after the list loses focus.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetHideSelection(object e, bool o) { ((ListView)e).HideSelection = o; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUseCompatibleStateImageBehavior(object e, bool o) { ((ListView)e).UseCompatibleStateImageBehavior = o; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetListViewMode(object e, View o) { ((ListView)e).View = o; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddSelectedIndexChangedHandler(object e, object o) { ((ListView)e).SelectedIndexChanged += (EventHandler)o; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddEnterHandler(object e, object o) { ((Control)e).Enter += (EventHandler)o; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleMode(object e, AutoScaleMode o) { ((ContainerControl)e).AutoScaleMode = o; }
        /// <summary>
        /// The value follows the user's system theme instead of a fixed color.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetControlColor() { return SystemColors.Control; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControls(object e) { return ((Control)e).Controls; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControl(object e, object o) { ((System.Windows.Forms.Control.ControlCollection)e).Add((System.Windows.Forms.Control)o); }
        /// <summary>
        /// The cast is to Main and not to Form, because the protected DoubleBuffered member may
        /// only be reached here through a reference of type Main.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDoubleBuffered(object e, bool o) { ((Main)e).DoubleBuffered = o; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormBorderStyle(object e, FormBorderStyle o) { ((Form)e).FormBorderStyle = o; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMaximizeBox(object e, bool o) { ((Form)e).MaximizeBox = o; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWindowControlName(object e, object o) { ((Control)e).Name = (string)o; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddFormActivatedHandler(object e, object o) { ((Form)e).Activated += (EventHandler)o; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddFormLoadHandler(object e, object o) { ((Form)e).Load += (EventHandler)o; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddHelpRequestedHandler(object e, object o) { ((Control)e).HelpRequested += (HelpEventHandler)o; }

        /// <summary>
        /// o set to true runs any pending layout right away, while false leaves it for a later
        /// PerformControlLayout or layout event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayout(object e, bool o) { ((System.Windows.Forms.Control)e).ResumeLayout(o); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeChildLayout(object e, bool o) { ((Control)e).ResumeLayout(o); }
        /// <summary>
        /// Forces a layout pass now, even after a ResumeLayout(false).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PerformControlLayout(object e) { ((System.Windows.Forms.Control)e).PerformLayout(); }
    }
}
