/*
 * Uploads a batch of files in sequence on a background worker and drives a progress dialog with
 * per-file and overall percentages. StartUpload hands the request to the worker. doWork waits for
 * the dialog, then for each file calls the uploader and blocks on an auto-reset event until
 * UploadCompleted signals it or cancellation is requested. UploadProgress and UploadCompleted
 * share the current file index and the running total, which weights each file's percent by its
 * share of the summed sizes. Results are appended to the request's result list in file order.
 */
using System;
using System.IO;
using System.Text;
using DVDVideoSoft.Utils;
using DVDVideoSoft.YouTubeUploader;
using DVDVideoSoft.AppFxApi;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using DVDVideoSoft.SimpleLogger;

namespace YouTubeBatchUpload
{
    internal class BatchUploader
    {
        public delegate void UploadFinishedHandler (EventArgs e);
        public event UploadFinishedHandler Finished = null;
        private BackgroundWorker m_bwUploader;

        /// <summary>
        /// Static, so it is shared by every instance; doWork sets it to the running worker and
        /// clears it when the loop ends, and UploadProgress reports progress only while it is set.
        /// </summary>
        private static BackgroundWorker m_UploadWorker = null;
        private Log m_Log;
        private IProgressDlg m_dlg;
        private int m_iCurFile;
        private UploadRequest m_JobDetails;
        /// <summary>
        /// Sum of the whole-file shares of the files already completed, in percent; UploadCompleted
        /// adds to it and UploadProgress adds the current file's partial share on top.
        /// </summary>
        private int m_iTotalProgressValue = 0;
        private long m_iAllFilesSize = 0;
        private PropsProvider m_PropsProvider;
        /// <summary>
        /// Auto-reset, so each successful WaitOne in doWork consumes exactly one completion signal.
        /// </summary>
        private EventWaitHandle m_FileUploadEvent;

        public BatchUploader (PropsProvider propsProvider, Log log)
        {
            m_FileUploadEvent = new EventWaitHandle(false, EventResetMode.AutoReset);
            this.m_PropsProvider = propsProvider;
            this.m_Log = log;
            this.m_bwUploader = new BackgroundWorker();
            this.m_bwUploader.DoWork += new DoWorkEventHandler(this.doWork);
            this.m_bwUploader.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(this.workerCompleted);
            this.m_bwUploader.ProgressChanged += new ProgressChangedEventHandler(this.progressChanged);
            this.m_bwUploader.WorkerReportsProgress = true;
            this.m_bwUploader.WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// Always returns 0; RunWorkerAsync throws if the worker is still busy with an earlier
        /// batch.
        /// </summary>
        public int StartUpload(IProgressDlg dlg, UploadRequest jobDetails)
        {
            m_JobDetails = jobDetails;
            m_dlg = dlg;

            m_bwUploader.RunWorkerAsync(jobDetails);

            return (0);
        }

        private void doWork(object sender, DoWorkEventArgs e)
        {
            m_Log.Info("-CxAppBgWorkerUploadProcessor.doWork");
            // Polls every 100 ms until the dialog reports it is ready, so progress calls never
            // reach a dialog that cannot take them.
            while (!m_dlg.Ready)
            {
                Thread.Sleep(100);
            }

            m_Log.Info("-CxAppBgWorkerUploadProcessor.doWork after m_dlg.Ready");

            Trace.TraceInformation("BgWorkerUploadProcessor.DoUpload");
            m_UploadWorker = (BackgroundWorker)sender;

            UploadRequest jobDetails = (UploadRequest)e.Argument;

            Uploader uploader = new Uploader(m_PropsProvider, m_Log, jobDetails.clientId, jobDetails.clientSecret);

            if (jobDetails.useProxy)
            {
                uploader.SetProxy(0, jobDetails.proxyAddress, jobDetails.proxyPort,  jobDetails.proxyUserName, jobDetails.proxyPassword, "");
            }
            uploader.OnCompleteHandler += UploadCompleted;
            uploader.OnProgressHandler += UploadProgress;

            // Both bars start at 1, which UploadProgress never lowers because it ignores values of
            // 1 or less.
            m_dlg.SetProgress(1);
            m_dlg.SetTotalProgress(1);
            m_iTotalProgressValue = 0;
            m_iAllFilesSize = 0;
            for (int i = 0; i < jobDetails.fileUploadDetails.Count; ++i)
            {
                // A zero total makes the share divisions produce NaN or infinity.
                m_iAllFilesSize += (long)jobDetails.fileUploadDetails[i].Size();
            }

            for (int i = 0; i < jobDetails.fileUploadDetails.Count; ++i)
            {
                m_iCurFile = i;
                UploadItem fileSetting = jobDetails.fileUploadDetails[i];

                m_Log.Info("BgWorkerUploadProcessor.DoUpload: " + fileSetting.Path());

                m_dlg.AddProcessString(new ProcessingString(fileSetting.Path(), m_dlg.GetColor(ProgressColorKind.Current)));
                m_dlg.AddProcessString(new ProcessingString(ProcessingString.StringKind.InProgress));
                YTConstants.UploaderError uploadResult = uploader.Upload(fileSetting.UploadFilePath(), fileSetting.PlaylistName(), 
                                                                         fileSetting.Title(), fileSetting.Description(), 
                                                                         fileSetting.Tags(), fileSetting.Path());
                bool cancel = false;
                // Waits in 100 ms slices so a cancellation request is noticed within about that
                // time while the file is still uploading.
                do
                {
                    if (m_FileUploadEvent.WaitOne(100))
                    {
                        m_Log.Info("BgWorkerUploadProcessor.DoUpload file upload event received");
                        break;
                    }

                    if (m_UploadWorker.CancellationPending)
                    {
                        m_Log.Info("BgWorkerUploadProcessor.DoUpload while CancellationPending");

                        m_dlg.SetProgress(100);
                        m_dlg.SetTotalProgress(100);
                        // Marks the current file and every remaining one as cancelled, so the
                        // result list still has one entry per requested file.
                        for (int j = i; j < jobDetails.fileUploadDetails.Count; ++j)
                        {
                            jobDetails.UploadResultDetails.Add(new UploadResult());
                            jobDetails.UploadResultDetails[j].SetFilePath(Path.GetFileName(jobDetails.fileUploadDetails[j].Path()));
                            jobDetails.UploadResultDetails[j].SetResultCode(YTConstants.UploaderError.CancelUpload);
                        }

                        uploader.Cancel();
                        cancel = true;
                        break;
                    }
                } while (true);
                m_dlg.RemoveLastProcessString();

                if(cancel)
                {
                    break;
                }

                if (uploadResult != YTConstants.UploaderError.NoError)
                {
                    StringBuilder strLogMessage = new StringBuilder();
                    strLogMessage.AppendFormat("BgWorkerUploadProcessor.DoUpload: upload error = {0}.",
                        YTConstants.TranslateUploaderError(uploadResult, YTConstants.ErrorTranslationType.Raw));

                    m_Log.Error(strLogMessage.ToString());
                }

                // Applies only to the last file, and only when there are at least three files
                // (index 2 or more).
                if (i > 1 && i == (jobDetails.fileUploadDetails.Count - 1))
                {
                    m_dlg.SetTotalProgress(100);
                    System.Threading.Thread.Sleep(300);//	set delayed to see progress bar at the end of files loop
                }

                jobDetails.UploadResultDetails.Add(new UploadResult());
                // Indexing by i matches the entry just added only if the result list started
                // empty.
                jobDetails.UploadResultDetails[i].SetFilePath(Path.GetFileName(fileSetting.Path()));
                jobDetails.UploadResultDetails[i].SetResultCode(uploader.ResultCode);
                if (uploader.ResultCode == YTConstants.UploaderError.NoError && !string.IsNullOrEmpty(uploader.VideoLink))
                {
                    jobDetails.UploadResultDetails[i].SetVideoLink(uploader.VideoLink);
                }
            }
            // Clears any completion signal left over, so a later batch does not get past its first
            // wait early.
            m_FileUploadEvent.Reset();
            m_UploadWorker = null;
        }

        private void UploadProgress (object sender, object progressValue)
        {
            int percentComplete = (int)progressValue;

            if (m_UploadWorker != null)
            {
                m_UploadWorker.ReportProgress(percentComplete);
            }

            if (m_dlg != null && percentComplete > 1)
            {
                m_dlg.SetProgress(percentComplete);
                
                // Example: files of 300 and 100 bytes give a total of 400; while the first is 50%
                // done, totalPerc is 0 + 50 × 0.75 = 37. Once the first finishes, the running
                // total is 75, and the second at 40% gives 75 + 40 × 0.25 = 85.
                int totalPerc = m_iTotalProgressValue + (int)((double)percentComplete * (((double)(m_JobDetails.fileUploadDetails[m_iCurFile].Size())) / (m_iAllFilesSize)));
                if (totalPerc > 1)
                {
                    m_dlg.SetTotalProgress((totalPerc <= 100) ? totalPerc : 100);
                }
            }
        }

        
        private void UploadCompleted (object sender, EventArgs e)
        {
            // Adds this file's whole share, truncated to an int; truncation can leave the sum a
            // little under 100, which the final SetTotalProgress(100) covers.
            m_iTotalProgressValue += (int)(((double)100) *
                (((double)(m_JobDetails.fileUploadDetails[m_iCurFile].Size())) /
                (double)(m_iAllFilesSize)));

            m_Log.Info("BgWorkerUploadProcessor.UploadCompleted calling m_FileUploadEvent.Set");

            m_FileUploadEvent.Set();
        }

        private void workerCompleted (object sender, RunWorkerCompletedEventArgs e)
        {
            if (Finished != null)
            {
                m_Log.Info("BgWorkerEncoderProcessor.workerCompleted invoke DoOnceAfterProcessingComplete callback");
                // Passes null rather than an EventArgs instance, so handlers must not depend on
                // the argument.
                Finished(null);
            }
        }

        /// <summary>
        /// Runs on the context captured by RunWorkerAsync, and only a reported value of -1 has any
        /// effect; it is forwarded to the dialog's total progress.
        /// </summary>
        private void progressChanged (object sender, ProgressChangedEventArgs e)
        {
            if (m_dlg != null && e.ProgressPercentage == -1)
            {
                m_dlg.SetTotalProgress(-1);
            }
        }

        public void Cancel()
        {
            // Only requests cancellation; doWork picks it up in its wait loop, records the
            // remaining files as cancelled and stops the uploader.
            m_bwUploader.CancelAsync();
        }

    }
}
