/*
 * Event handlers and overrides for the uploader's main form. At startup the saved culture is
 * applied, the file list columns are sized, the layout helper is set up once, and the first theme
 * that loads is applied; if none loads, themeLoader is set to null, and later theme changes then
 * skip loading. Culture and theme can be switched at run time, and localized strings are looked up
 * in two resource sets in turn. The upload flow requires a login, registers the program, runs the
 * upload, and then either offers shutdown or shows the results gathered in uploadResults.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Diagnostics;
using System.Text;
using System.Reflection;

using DVDVideoSoft;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Controls;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Utils;
using DVDVideoSoft.Utils.UploadTypes;
using DVDVideoSoft.VideoUtils;
using DVDVideoSoft.YouTubeUploader;

using DVDVideoSoft.Resources;

namespace FreeYouTubeUploader
{
	public partial class Main: DvsMain, IUploadProgressDetailsReceiver
	{
        /// <summary>
        /// Order matters: the culture is applied first, then column widths are measured, then the
        /// layout helper and theme are set up.
        /// </summary>
        private void            ApplyStartupTheme(object sender, EventArgs e)
        {
            locMgr.ApplyCultureForAll(locMgr.ReadCurrentCulture());

            using (Graphics graphics = fileListView.CreateGraphics())
                fileListView.Columns[1].Width = (int)(graphics.MeasureString("ColumnWidthSample", fileListView.Font).Width * 1.3);
            fileListView.Columns[0].Width = fileListView.Width - fileListView.Columns[1].Width - 4;

            // Init runs only once, even if this handler is raised again.
            if (!layoutAdjuster.Initialized)
            {
                layoutAdjuster.Init(this);
            }

            currentTheme = registry.GetValue(DvsMain.CurrentTheme_RN, DvsMain.DefaultThemeId);
            // Tries the stored theme, then the default one. Each must be listed as available and
            // must load successfully.
            if (availableThemes.Contains(currentTheme) && themeLoader.Load(currentTheme))
            {
                SetTheme(true);
            }
            else if (availableThemes.Contains(DvsMain.DefaultThemeId) && themeLoader.Load(DvsMain.DefaultThemeId))
            {
                SetTheme(true);
            }
            else
            {
                // With no loadable theme the loader is dropped, so ChangeTheme later applies the
                // theme without loading anything.
                themeLoader = null;
            }

            fileNameManager.renameFilesBack(true);
        }

        /// <summary>
        /// Consumes the pendingRefresh flag. When it is set, the flag is cleared and the buttons
        /// are updated once; otherwise nothing happens.
        /// </summary>
        private void            HandleIdleRefresh(object sender, EventArgs e)
        {
            if (pendingRefresh)
            {
                pendingRefresh = false;
                UpdateButtonStates();
            }
        }

        private void            HandleHelpRequested(object sender, HelpEventArgs hlpevent)
        {
            OnHelpRequested();
        }

        /// <summary>
        /// WriteCurrentCulture takes no argument, so it saves the culture the manager holds after
        /// the apply call. Keep this order.
        /// </summary>
        private void            ApplyAndSaveCulture(string culture)
        {
            locMgr.ApplyCultureForAll(culture);
            locMgr.WriteCurrentCulture();
        }

        private void            ChangeTheme(string themeId)
        {
            // The check avoids building the trace string when tracing is off.
            if (DvsMain.Log.IsTraceEnabled)
            {
                DvsMain.Log.Trace("Changing theme to: " + themeId);
            }

            // The result of Load is not checked here, so the theme is applied even if loading
            // fails. With no loader (no theme loaded at start) nothing is loaded.
            themeLoader?.Load(themeId);
            SetTheme(true);
        }

        private void            CheckForUpdates(object sender, EventArgs e)
        {
            updateChecker.checkForUpdate();
        }

        /// <summary>
        /// Rebuilds every culture-dependent text: the window title, the file-list hint kept in
        /// tagsHint, the privacy tooltip and the progress caption. It then reloads the categories.
        /// </summary>
        public override void    SetCulture(string culture)
        {
            Text = GetAppTitleWithVersion();

            StringBuilder sbTip = new StringBuilder();
            ToolTipTextHelper.Add(sbTip, "FileListTip", CommonData.FileListTipTitle, CommonData.FileListTipDragAndDrop, CommonData.FileListTipAddButton);

            tagsHint = sbTip.ToString();

            toolTip.ToolTipTitle = CommonData.Hint;

            StringBuilder sbPrivacyTip = new StringBuilder();
            ToolTipTextHelper.Add(sbPrivacyTip, "PrivacyTypePublic", StringResources.VideoPrivacyPublicDescription, StringResources.VideoPrivacyUnlistedDescription, StringResources.VideoPrivacyPrivateDescription);

            hintToolTip.SetToolTip(privacyBox, sbPrivacyTip.ToString());

            progressForm.SetCaptionBase((string)resourceManager.GetObject("SendingFiles"), true);

            LoadCategories();
        }

        protected override void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            base.OnFormClosing(sender, e);
        }
        /// <summary>
        /// Looks the id up in the shared CommonData resources first and falls back to this
        /// application's StringResources when that gives null or empty. A new ResourceManager is
        /// created on each call.
        /// </summary>
        protected override string   GetLocalizedString(string id)
        {
            string sResult = "";
            try
            {
                ResourceManager rmCommonDataBase = new ResourceManager(@"DVDVideoSoft.Resources.CommonData", typeof(CommonData).Assembly);

                sResult = (string)rmCommonDataBase.GetObject(id);

                if (string.IsNullOrEmpty(sResult))
                {
                    ResourceManager rmStringResources = new ResourceManager("FreeYouTubeUploader.StringResources", typeof(StringResources).Assembly);
                    sResult = (string)rmStringResources.GetObject(id);
                }
            }
            catch { }
            return sResult;
        }

        #region Preparations

        /// <summary>
        /// Never returns false: a missing converter is reported only by the exception.
        /// </summary>
        protected override bool CheckForPrerequisites()
        {
            bool bResult = true;
            if (!VideoFunctions.CheckForAVConverter())
            {
                throw new ModuleMissingException(@"AVConv.exe");
            }
            return bResult;
        }

        #endregion

        #region Main activity

        private void            OnUploadClicked(object sender, EventArgs e)
        {
            // Stale results are refreshed before the login and upload begin.
            UploadResultsHelper.RefreshUploadResults(uploadResults);

            // Keeps asking for a login until both the user name and the password are non-empty; if
            // the user cancels the login, the whole upload is abandoned and no results or shutdown
            // offer are shown.
            while (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password))
            {
                // A cancelled login returns at once, so no upload, results dialog or shutdown
                // offer follows.
                if (!CheckUserLogin())
                {
                    return;
                }
            }

            try
            {
                // Registration failure is logged and ignored; the upload still runs.
                RegistrProgram();
            }
            catch (Exception ex)
            {
                DvsMain.Log.Error("Failed to register the program in the system. The program will continue to work: " + ex.GetFullInfo());
            }

            RunUpload();

            // Stays true only if every result is Success, and also when the list is empty.
            bool bAllUploaded = true;

            foreach (UploadResultInfo ri in uploadResults)
            {
                bAllUploaded &= (ri.Result == UploadResult.Success);
            }

            // The offer screen needs at least one result and all of them successful. For example,
            // three results with one failure give false, and zero results also give false.
            m_bShowOfferScreen = uploadResults.Count <= 0 ? false : bAllUploaded;

            // When the shutdown option is set and all uploads succeeded, the results dialog is
            // skipped whether or not the warning is confirmed. Note that an empty result list also
            // passes this check.
            if (GetProvider().Get<bool>(Defs.PN.ShutDown.ToString()) && bAllUploaded)
            {
                DvsMain.Log.Debug("All files are already uploaded. Exiting");

                ShutDownWarningForm formShutDownWarningForm = new ShutDownWarningForm(this);
                if (DialogResult.OK == formShutDownWarningForm.ShowModal())
                {
                    // The offer flag is cleared before shutting down and closing, so no offer
                    // screen appears on the way out.
                    m_bShowOfferScreen = false;

                    DvsMain.Log.Debug("Shutdown warning form has been confirmed. Processing anyway");

                    Functions.Shutdown(false, true);

                    Close();
                }
                return;
            }

            // uploadResults is passed by reference to the results dialog, and UploadResultToText
            // formats each entry.
            processResultForm.DoDialog(this, ref uploadResults, UploadResultToText, StringResources.PleaseAllow);
        }
        /// <summary>
        /// Each selected file is added on its own, so one failure does not stop the rest. Every
        /// failure adds one line to sbErrors, and all of them are shown together in a single
        /// message.
        /// </summary>
        private void            HandleAddFiles(object sender, EventArgs e)
        {
            int i;

            inputFileDialog.RestoreDirectory = true;
            inputFileDialog.Multiselect = true;

            StringBuilder sbErrors = new StringBuilder();

            if (DialogResult.OK == inputFileDialog.ShowDialog())
            {
                for (i = 0; i < inputFileDialog.FileNames.Length; i++)
                {
                    String sFileName = inputFileDialog.FileNames[i];

                    try
                    {
                        AddItemToList(sFileName);
                    }
                    catch (FileAdditionException ex)
                    {
                        sbErrors.AppendFormat(StringResources.StringFileNameError, Functions.TruncateString(sFileName));

                        // Duplicate and invalid-name codes append a reason the user can read.
                        // Other codes only add the file name and are logged as unexpected.
                        switch (ex.ErrorCode)
                        {
                            case FileAdditionException.EErrorCode.kFileAlreadyExists:
                                sbErrors.Append(StringResources.IsAlreadyInTheList);
                                break;

                            case FileAdditionException.EErrorCode.kInvalidName:
                                sbErrors.Append(StringResources.SomeCharactersAreNotAllowed);
                                break;
                            default:
                                if (DvsMain.Log.IsErrorEnabled)
                                {
                                    DvsMain.Log.Error("Unexpected error:\r\n" + ex.GetFullInfo());
                                }
                                break;
                        }

                        if (DvsMain.Log.IsErrorEnabled)
                        {
                            DvsMain.Log.Error("FileAdditionException during adding file '" + sFileName + "' with error message: " + ex.GetFullInfo());
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions other than FileAdditionException show only the file name
                        // line, with no reason.
                        sbErrors.AppendFormat(StringResources.StringFileNameError, Functions.TruncateString(sFileName));
                        if (DvsMain.Log.IsErrorEnabled)
                        {
                            DvsMain.Log.Error("Exception during adding file '" + sFileName + "' with error message: " + ex.GetFullInfo());
                        }
                    }
                }
            }

            if (sbErrors.Length > 0)
            {
                MessageBox.Show(this, String.Concat(CommonData.FilesWereNotAdded, "\r\n", sbErrors.ToString()), FormTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            // This part also runs when the dialog is cancelled. If the list has items, the last
            // one is selected, focused and scrolled into view, and the layout is adjusted.
            UpdateSelection();

            if (fileListView.Items.Count > 0)
            {
                fileListView.SelectedItems.Clear();
                fileListView.Items[fileListView.Items.Count - 1].Selected = true;
                fileListView.Focus();
                fileListView.Items[fileListView.Items.Count - 1].Focused = true;
                fileListView.EnsureVisible(fileListView.Items.Count - 1);

                layoutAdjuster.Adjust();
            }
		}

        private void            HandleNoOp(object sender, EventArgs e)
        {
        }

        private void            OnLoginClicked(object sender, EventArgs e)
        {
            CheckUserLogin();
        }

        private void            RefreshFileListView(object sender, EventArgs e)
        {
            // Stop then Start restarts the timer, so its interval is counted again from now.
            pollTimer.Stop();
            pollTimer.Start();
            fileListView.Refresh(false);
        }

        private void            OnRefreshRequested(object sender, EventArgs e)
        {
            UpdateButtonStates();
        }

        /// <summary>
        /// When the remove button is not the form's AcceptButton, it is told not to draw itself as
        /// the default button.
        /// </summary>
        private void            UpdateButtonState(object sender, EventArgs e)
        {
            if (AcceptButton != removeButton)
            {
                removeButton.NotifyDefault(false);
            }
        }
        #endregion
    }
}
