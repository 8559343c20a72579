/*
 * Runs a batch of video uploads on a background worker, one item at a time, and feeds progress and
 * per-item results back to a progress dialog. StartUpload stores the dialog and details receiver,
 * then starts the worker with the task. DoUpload builds one Uploader for the whole batch and calls
 * Upload for each item. It then polls an auto-reset event, which OnUploadComplete sets from the
 * uploader's completion callback, and checks for cancellation between 100 ms waits. Uploader
 * progress flows through the static currentWorker into ReportProgress, and OnWorkerCompleted
 * raises UploadFinished when the worker ends.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;

using DVDVideoSoft.Utils;
using DVDVideoSoft.YouTubeUploader;
using DVDVideoSoft.AppFxApi;

using DVDVideoSoft.Utils.UploadTypes;


using System.Runtime.CompilerServices;
using DVDVideoSoft.Utils.UploadTypes.YouTubePermissions;
using System.Diagnostics;

using LocalizedText;

namespace UploadWorker
{
    /// <summary>
    /// One controller owns one BackgroundWorker, created in the constructor; a BackgroundWorker
    /// throws if RunWorkerAsync is called while it is busy, so StartUpload must not be called again
    /// until the current batch has finished.
    /// </summary>
    internal class UploadController
    {
        public delegate void UploadFinishedHandler(EventArgs e);
        /// <summary>
        /// Raised from OnWorkerCompleted with a null argument, so handlers must not rely on the
        /// EventArgs value.
        /// </summary>
        public event UploadFinishedHandler UploadFinished;

        private ILogWriter logWriter;
        private BackgroundWorker worker;
        /// <summary>
        /// Static, so it is shared by every controller instance; DoUpload sets it on entry and
        /// clears it on exit, and OnUploaderProgress forwards progress only while it is non-null.
        /// </summary>
        private static BackgroundWorker currentWorker;
        private IProgressDlg progressDlg;
        private IUploadProgressDetailsReceiver detailsReceiver;
        /// <summary>
        /// Set before each Upload call so OnUploadComplete can look up the duration of the item
        /// that just finished.
        /// </summary>
        private int currentItemIndex;
        private UploadTask currentTask;
        /// <summary>
        /// Sum of all item durations, computed before the loop; it is the denominator of each
        /// item's share in OnUploadComplete.
        /// </summary>
        private int totalDuration;
        private int completedPercent;
        private PropsProvider props;
        /// <summary>
        /// Auto-reset, so each successful wait consumes exactly one completion signal and leaves
        /// the handle unset for the next item.
        /// </summary>
        private EventWaitHandle uploadCompleteEvent;
        /// <summary>
        /// Copied onto the Uploader once, at the start of DoUpload, so changing it during a running
        /// batch has no effect on that batch.
        /// </summary>
        private float maxUploadSpeed;
        private float maxUploadSpeedDelta;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UploadController(ILogWriter log, PropsProvider propsProvider)
        {
            // Starts unsignaled, so the wait in DoUpload blocks until the first completion
            // callback arrives.
            uploadCompleteEvent = new EventWaitHandle(false, EventResetMode.AutoReset);
            props = propsProvider;
            logWriter = log;

            worker = new BackgroundWorker();
            // DoUpload runs on a pool thread, while the completed and progress handlers are raised
            // through the synchronization context captured when RunWorkerAsync is called.
            AddDoWorkHandler(worker, new DoWorkEventHandler(DoUpload));
            AddWorkerCompletedHandler(worker, new RunWorkerCompletedEventHandler(OnWorkerCompleted));
            AddProgressChangedHandler(worker, new ProgressChangedEventHandler(OnWorkerProgressChanged));
            // Both flags are required: BackgroundWorker throws from ReportProgress and CancelAsync
            // when progress reporting or cancellation support is off.
            SetReportsProgress(worker, true);
            SetSupportsCancellation(worker, true);
        }

        public float MaxUploadSpeed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return maxUploadSpeed; }
            set { maxUploadSpeed = value; }
        }

        public float MaxUploadSpeedDelta
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return maxUploadSpeedDelta; }
            set { maxUploadSpeedDelta = value; }
        }
#pragma warning disable 1591

        /// <summary>
        /// Stores the task before starting the worker because OnUploadComplete reads item durations
        /// from currentTask.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartUpload(IProgressDlg dialog, IUploadProgressDetailsReceiver receiver, UploadTask task)
        {
            currentTask = task;
            // Picks the count phrase only for more than one item; with 3 items the placeholder
            // gets two catalog strings joined around 3, with 1 item a single catalog string.
            logWriter.Debug(FormatString(StringCatalog.GetString(12084), GetItemCount(task.Items) > 1 ? ConcatThree(StringCatalog.GetString(12142), GetItemCount(task.Items), StringCatalog.GetString(12148)) : StringCatalog.GetString(12134)));

            // Assigned before RunWorkerAsync because DoUpload reads progressDlg as soon as it
            // starts.
            progressDlg = dialog;
            detailsReceiver = receiver;

            logWriter.Debug(StringCatalog.GetString(12166));
            // The task travels as the worker argument and is read back in DoUpload through
            // GetWorkerArgument.
            RunWorkerAsync(worker, task);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoUpload(object sender, DoWorkEventArgs args)
        {
            UploadTask task;
            Uploader uploader;
            StringBuilder sb;
            UploadInfo item;
            UploadResult result;
            bool cancelled;
            uint minutes,
                hours;

            if (logWriter.IsInfoEnabled)
            {
                logWriter.Info(StringCatalog.GetString(12212));
            }

            // Polls every 100 ms with no limit, so the worker stays here for as long as the dialog
            // reports not ready; cancellation is not checked in this loop.
            while (!progressDlg.Ready)
            {
                Sleep(100);
            }

            if (logWriter.IsInfoEnabled)
            {
                logWriter.Info(StringCatalog.GetString(12302));
            }

            // Kept in a static field so the uploader's progress callback, which receives no
            // worker, can still report through it.
            currentWorker = sender as BackgroundWorker;
            task = GetWorkerArgument(args) as UploadTask;

            // One Uploader serves every item in the batch, which is why the handlers below are
            // attached only once.
            uploader = new Uploader(props, logWriter, task.UserName, task.UserChannelName, task.Password);
            SetMaxUploadSpeed(uploader, MaxUploadSpeed);
            SetMaxUploadSpeedDelta(uploader, MaxUploadSpeedDelta);

            if (task.UseProxy)
            {
                sb = new StringBuilder(StringCatalog.GetString(12486));
                // The placeholder gets a catalog string only when a proxy password is set; the
                // password value itself is not passed into the logged text.
                AppendFormat(sb, StringCatalog.GetString(12538), IsBlank(task.ProxyPassword) ? "" : StringCatalog.GetString(12552));
                if (logWriter.IsDebugEnabled)
                {
                    logWriter.Debug(sb.ToString());
                }
                SetProxy(uploader, 0L, task.ProxyAddress, task.ProxyPort, task.ProxyUser, task.ProxyPassword, "");
            }

            // Attached before the first Upload so completion and progress of the first item are
            // not missed.
            AddUploadCompleteHandler(uploader, new OnCompleteEventHandler(OnUploadComplete));
            AddUploadProgressHandler(uploader, new OnProgressEventHandler(OnUploaderProgress));

            progressDlg.SetProgress(1);
            progressDlg.SetTotalProgress(1);

            completedPercent = 0;
            totalDuration = 0;
            // For items of 60 and 180 seconds, totalDuration becomes 240.
            for (int i = 0; i < GetItemCount(task.Items); i++)
            {
                totalDuration += task.Items[i].Duration;
            }

            for (int index = 0; index < GetItemCount(task.Items); index++)
            {
                // Set before Upload so a completion callback for this item is attributed to the
                // right duration.
                currentItemIndex = index;
                item = task.Items[index];

                if (logWriter.IsInfoEnabled)
                {
                    logWriter.Info(ConcatStrings(StringCatalog.GetString(12572), item.FileName));
                    logWriter.Info(ConcatStrings(StringCatalog.GetString(12622), item.Title));
                    logWriter.Info(ConcatStrings(StringCatalog.GetString(12674), item.Desc));
                    logWriter.Info(ConcatObjects(StringCatalog.GetString(12738), item.Category));
                    logWriter.Info(ConcatStrings(StringCatalog.GetString(12796), item.Tags));

                    if (item.Permissions != null)
                    {
                        foreach (IVideoPermission permission in item.Permissions)
                        {
                            if (permission != null)
                            {
                                logWriter.Info(ConcatFour(StringCatalog.GetString(12846), permission.Name, StringCatalog.GetString(12908), permission.Value));
                            }
                        }
                    }
                }

                // The second string, the in-progress marker, is the one RemoveLastProcessString
                // takes off after the wait.
                progressDlg.AddProcessString(new ProcessingString(item.FileName, progressDlg.GetColor(ProgressColorKind.Current)), false);
                progressDlg.AddProcessString(new ProcessingString(ProcessingString.StringKind.InProgress), false);

                // The returned code is only logged below; the stored outcome is read later from
                // the uploader's Result property. The wait that follows runs whatever this call
                // returns.
                result = uploader.Upload(item.Id, item.FileName, item.Title, item.Desc, item.Category, item.Tags, item.Permissions);
                cancelled = false;

                // Waiting in 100 ms slices lets a cancellation request be seen within about that
                // time; a true return means OnUploadComplete signalled.
                while (!WaitOne(uploadCompleteEvent, 100))
                {
                    if (IsCancellationPending(currentWorker))
                    {
                        if (logWriter.IsInfoEnabled)
                        {
                            logWriter.Info(StringCatalog.GetString(13062));
                        }

                        progressDlg.SetProgress(100);
                        progressDlg.SetTotalProgress(100);

                        // Adds a Cancelled entry for the current item and every later one; with 5
                        // items cancelled at index 2, entries for 2, 3 and 4 are added. Indexing
                        // by rest relies on Results holding one entry per earlier item, so Results
                        // must be empty when the batch starts.
                        for (int rest = index; rest < GetItemCount(task.Items); rest++)
                        {
                            UploadResultInfo cancelledInfo = new UploadResultInfo();
                            cancelledInfo.Id = task.Items[rest].Id;
                            task.Results.Add(cancelledInfo);
                            task.Results[rest].FileName = GetFileName(task.Items[rest].FileName);
                            task.Results[rest].Result = UploadResult.Cancelled;
                        }

                        // Cancels the uploader after the results are recorded, then leaves the
                        // wait loop.
                        CancelUploader(uploader);
                        cancelled = true;
                        break;
                    }
                }

                if (!cancelled && logWriter.IsInfoEnabled)
                {
                    logWriter.Info(StringCatalog.GetString(12914));
                    // For example, 3725 s gives hours 1, minutes 2 and seconds 5.
                    minutes = (uint)GetUploadTime(uploader) / 60u % 60u;
                    hours = (uint)GetUploadTime(uploader) / 3600u;
                    if (hours > 0u)
                    {
                        logWriter.Info(FormatThree(StringCatalog.GetString(12986), hours, minutes, GetUploadTime(uploader) % 60ul));
                    }
                    else
                    {
                        logWriter.Info(FormatTwo(StringCatalog.GetString(13028), minutes, GetUploadTime(uploader) % 60ul));
                    }
                }

                // Runs on both paths, so the in-progress marker is removed whether the item
                // finished or was cancelled.
                progressDlg.RemoveLastProcessString();

                if (cancelled)
                {
                    // Leaves the item loop without the normal result recording, since the
                    // cancelled entries are already added.
                    break;
                }

                // The enum's default value is treated as success, so only other values are logged
                // as errors.
                if (result != default(UploadResult))
                {
                    sb = new StringBuilder();
                    AppendFormat(sb, StringCatalog.GetString(13126), result.ToString());
                    logWriter.Error(sb.ToString());
                }

                // Only true on the last item when that index is above 1; with 3 items it fires at
                // index 2, with 1 or 2 items it never fires.
                if (index > 1 && index == GetItemCount(task.Items) - 1)
                {
                    progressDlg.SetTotalProgress(100);
                    Sleep(300);
                }

                UploadResultInfo info = new UploadResultInfo();
                info.Id = task.Items[index].Id;
                task.Results.Add(info);
                task.Results[index].FileName = GetFileName(item.FileName);
                // Read from the uploader rather than from result, so it reflects the uploader's
                // state after completion.
                task.Results[index].Result = GetUploadResult(uploader);

                // The URL is stored only for a default (success) result with a non-empty link;
                // otherwise it keeps whatever UploadResultInfo initialises.
                if (GetUploadResult(uploader) == default(UploadResult) && !IsBlank(GetVideoLink(uploader)))
                {
                    task.Results[index].URL = GetVideoLink(uploader);
                }
            }

            // Clears any signal left over so it cannot release the first wait of a later batch on
            // this controller.
            ResetEvent(uploadCompleteEvent);
            // After this, late progress callbacks from the uploader are no longer forwarded to the
            // worker.
            currentWorker = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnUploaderProgress(object sender, object data)
        {
            if (data != null && data is ProgressData)
            {
                ProgressData progressData = (ProgressData)data;
                if (progressData != null)
                {
                    int progress = GetProgress(progressData);

                    if (currentWorker != null)
                    {
                        ReportProgress(currentWorker, progress, null);
                    }

                    if (detailsReceiver != null)
                    {
                        UpdateProgressDetails(detailsReceiver, progressData, null);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnUploadComplete(object sender, EventArgs e)
        {
            // Adds this item's share of total duration, truncated; with items of 60 and 180 out of
            // 240 it adds 25 then 75, but three equal items add 33 each, totalling 99.
            completedPercent += (int)(100d * ((double)currentTask.Items[currentItemIndex].Duration / (double)totalDuration));
            logWriter.Info(StringCatalog.GetString(13194));
            // Signalled after the bookkeeping so DoUpload sees the updated value when its wait
            // returns.
            SetEvent(uploadCompleteEvent);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (UploadFinished != null)
            {
                logWriter.Info(StringCatalog.GetString(13282));
                RaiseUploadFinished(UploadFinished, null);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (progressDlg != null)
            {
                // Only a percentage of -1 is acted on; every other value is ignored here.
                if (GetProgressPercentage(e) == -1)
                {
                    progressDlg.SetTotalProgress(-1);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CancelUpload()
        {
            CancelAsync(worker);
        }
#pragma warning restore 1591

        /// <summary>
        /// Each static helper below casts its object arguments to the expected type and forwards to
        /// one member; an argument of another type throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddDoWorkHandler(object e, object o)
        {
            ((BackgroundWorker)e).DoWork += (DoWorkEventHandler)o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddWorkerCompletedHandler(object e, object o)
        {
            ((BackgroundWorker)e).RunWorkerCompleted += (RunWorkerCompletedEventHandler)o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddProgressChangedHandler(object e, object o)
        {
            ((BackgroundWorker)e).ProgressChanged += (ProgressChangedEventHandler)o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetReportsProgress(object e, bool o)
        {
            ((BackgroundWorker)e).WorkerReportsProgress = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSupportsCancellation(object e, bool o)
        {
            ((BackgroundWorker)e).WorkerSupportsCancellation = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetItemCount(object e)
        {
            // A null list passes the cast but then throws NullReferenceException on Count.
            return ((List<UploadInfo>)e).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ConcatThree(object e, object o, object q)
        {
            return string.Concat(e, o, q);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string FormatString(object e, object o)
        {
            return string.Format((string)e, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunWorkerAsync(object e, object o)
        {
            ((BackgroundWorker)e).RunWorkerAsync(o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Sleep(int e)
        {
            Thread.Sleep(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetWorkerArgument(object e)
        {
            return ((DoWorkEventArgs)e).Argument;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMaxUploadSpeed(object e, float o)
        {
            ((Uploader)e).MaxUploadSpeed = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMaxUploadSpeedDelta(object e, float o)
        {
            ((Uploader)e).MaxUploadSpeedDelta = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsBlank(object e)
        {
            // Treats null and the empty string alike as blank.
            return string.IsNullOrEmpty((string)e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AppendFormat(object e, object o, object q)
        {
            // Returns the same builder, so callers may ignore the result.
            return ((StringBuilder)e).AppendFormat((string)o, q);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetProxy(object e, long o, object q, long r, object s, object t, object u)
        {
            ((Uploader)e).SetProxy(o, (string)q, r, (string)s, (string)t, (string)u);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddUploadCompleteHandler(object e, object o)
        {
            ((Uploader)e).OnCompleteHandler += (OnCompleteEventHandler)o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddUploadProgressHandler(object e, object o)
        {
            ((Uploader)e).OnProgressHandler += (OnProgressEventHandler)o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ConcatStrings(object e, object o)
        {
            return string.Concat((string)e, (string)o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ConcatObjects(object e, object o)
        {
            return string.Concat(e, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ConcatFour(object e, object o, object q, object r)
        {
            return string.Concat((string)e, (string)o, (string)q, (string)r);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool WaitOne(object e, int o)
        {
            // Returns true if the handle was signalled within o milliseconds, false on timeout.
            return ((WaitHandle)e).WaitOne(o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ulong GetUploadTime(object e)
        {
            return ((Uploader)e).UploadTime;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string FormatThree(object e, object o, object q, object r)
        {
            return string.Format((string)e, o, q, r);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string FormatTwo(object e, object o, object q)
        {
            return string.Format((string)e, o, q);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsCancellationPending(object e)
        {
            return ((BackgroundWorker)e).CancellationPending;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetFileName(object e)
        {
            // Strips the directory part, so a path ending in clips\a.mp4 yields a.mp4.
            return Path.GetFileName((string)e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CancelUploader(object e)
        {
            return ((Uploader)e).Cancel();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static UploadResult GetUploadResult(object e)
        {
            return ((Uploader)e).Result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetVideoLink(object e)
        {
            return ((Uploader)e).VideoLink;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ResetEvent(object e)
        {
            // Returns the bool from EventWaitHandle.Reset; the caller in DoUpload ignores it.
            return ((EventWaitHandle)e).Reset();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetProgress(object e)
        {
            return ((ProgressData)e).Progress;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReportProgress(object e, int o, object q)
        {
            ((BackgroundWorker)e).ReportProgress(o, q);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateProgressDetails(object e, object o, object q)
        {
            ((IUploadProgressDetailsReceiver)e).UpdateProgressDetails((ProgressData)o, q);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SetEvent(object e)
        {
            return ((EventWaitHandle)e).Set();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RaiseUploadFinished(object e, object o)
        {
            ((UploadFinishedHandler)e).Invoke((EventArgs)o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetProgressPercentage(object e)
        {
            return ((ProgressChangedEventArgs)e).ProgressPercentage;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CancelAsync(object e)
        {
            ((BackgroundWorker)e).CancelAsync();
        }
    }
}
