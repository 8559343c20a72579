/*
 * Handles the main window's list commands and startup wiring for an upload queue. Import, move up,
 * move down and select all edit the rows of fileListView directly. The options command copies
 * current settings into the shared provider from GetProvider, shows an options form that is
 * created on first use, and writes the results back. InitializeComponents builds the secondary
 * forms and registers them with locMgr. It then creates the UploadController with its speed
 * settings and finished handler, and calls LoadCategories, which fills categoryBox and restores
 * the saved choice.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.IO;
using DVDVideoSoft;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Controls;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Utils;
using DVDVideoSoft.AppFxApi;
using static DVDVideoSoft.AppFxApi.Defs;
using DVDVideoSoft.Utils.UploadTypes;
using DVDVideoSoft.YouTubeUploader;
using UploadWorker;

namespace FreeYouTubeUploader
{
    public partial class Main : DvsMain, IUploadProgressDetailsReceiver
    {
        private void OnImportListClicked(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                // Accepting the dialog first runs the clear-list handler, so an import replaces
                // the current list instead of appending to it.
                OnClearListClicked(sender, e);

                TextReader reader = new StreamReader(openFileDialog.FileName);
                string line;

                // Each line goes to AddItemToList as one entry. Reading stops at end of file or at
                // the first empty line, so any lines after a blank one are not added.
                while (!String.IsNullOrEmpty(line = reader.ReadLine()))
                {
                    AddItemToList(line);
                }

                reader.Close();
            }
        }

        private void OnMoveUpClicked(object sender, EventArgs e)
        {
            fileListView.BeginUpdate();

            // With no selection, or with the first selected item already at the top, nothing moves.
            if (fileListView.SelectedIndices.Count == 0 || fileListView.SelectedIndices[0] < 1)
            {
                fileListView.EndUpdate();
                return;
            }

            // Selected indices are visited in ascending order, and each item swaps places with the
            // row above it; both rows are replaced with clones rather than moved. For one selected
            // item at index 3, it ends at index 2 and the former index-2 item at index 3.
            foreach (int nIndex in fileListView.SelectedIndices)
            {
                ListViewItem item = fileListView.Items[nIndex].Clone() as ListViewItem;

                fileListView.Items[nIndex] = fileListView.Items[nIndex - 1].Clone() as ListViewItem;
                fileListView.Items[nIndex - 1] = item;
                fileListView.EndUpdate();

                // Selection and focus follow the moved item to its new row, and that row is
                // scrolled into view.
                fileListView.Items[nIndex].Selected = false;
                fileListView.Items[nIndex - 1].Focused = true;
                fileListView.Items[nIndex - 1].Selected = true;
                fileListView.Items[nIndex - 1].EnsureVisible();
            }

            fileListView.Focus();
        }

        private void OnMoveDownClicked(object sender, EventArgs e)
        {
            fileListView.BeginUpdate();

            int nSelectedItemsCount = fileListView.SelectedIndices.Count;

            // With no selection, or with the last selected item already at the bottom, nothing moves.
            if (nSelectedItemsCount == 0 ||
                fileListView.SelectedIndices[nSelectedItemsCount - 1] > fileListView.Items.Count - 2)
            {
                fileListView.EndUpdate();
                return;
            }

            // Walking from the last selected index upward keeps a lower selected item from being
            // swapped with one that has just moved down into its place. The guard above needs the
            // last selected index to be at most Count - 2: with 5 items, a selection ending at
            // index 4 leaves the list unchanged.
            for (int i = nSelectedItemsCount - 1; i >= 0; i--)
            {
                int index = fileListView.SelectedIndices[i];
                ListViewItem item = fileListView.Items[index].Clone() as ListViewItem;

                fileListView.Items[index] = fileListView.Items[index + 1].Clone() as ListViewItem;
                fileListView.Items[index + 1] = item;
                fileListView.EndUpdate();

                fileListView.Items[index].Selected = false;
                fileListView.Items[index + 1].Focused = true;
                fileListView.Items[index + 1].Selected = true;
                fileListView.Items[index + 1].EnsureVisible();
            }

            fileListView.Focus();
        }

        private void OnOptionsClicked(object sender, EventArgs e)
        {
            Log.Debug(LocalizedText.StringCatalog.GetString(7052));

            // The options dialog reads its initial state from the provider, so the theme list,
            // theme name, version, update result and log level are placed there first. The log
            // level comes from the registry, with 5 when no value is stored, and the proxy
            // password is set to empty before the dialog is shown.
            GetProvider().Set(PN.AvailableThemes.ToString(), availableThemes);
            GetProvider().Set(PN.CurrentTheme.ToString(), themeLoader != null ? themeLoader.Name : "");
            GetProvider().Set(PN.VersionStr.ToString(), versionStr);
            GetProvider().Set(PN.CheckUpdateResult.ToString(), updateChecker.Result);
            GetProvider().Set(PN.LogLevel.ToString(), Regedit.ReadInt(false, Programs.DVS_REG_ROOT + PN.Logger.ToString(), PN.LogLevel.ToString(), 5));
            GetProvider().Set(PN.AppTitleWithVersion.ToString(), GetAppTitleWithVersion());
            GetProvider().Set(PN.ProxyPassword.ToString(), "");

            GetOptionsForm();

            // Provider values are written back only on OK. A non-negative MaxUploadSpeed is then
            // applied to an existing uploader, while a negative value leaves the current limit as
            // it is.
            if (GetOptionsForm().ShowModal(GetProvider()) == DialogResult.OK)
            {
                WriteProviderValues();

                float maxUploadSpeed = GetOptionsForm().MaxUploadSpeed;

                if (maxUploadSpeed >= 0f && uploader != null)
                {
                    SetMaxUploadSpeed(uploader, maxUploadSpeed);
                }
            }

            Log.Debug(LocalizedText.StringCatalog.GetString(7096));
        }

        private void OnSelectAllClicked(object sender, EventArgs e)
        {
            foreach (ListViewItem lvi in fileListView.Items)
            {
                lvi.Selected = true;
            }
        }

        private void OnNoOpClicked(object sender, EventArgs e)
        {
        }

        private void OnRestartClicked(object sender, EventArgs e)
        {
            Restart(true);
        }

        private OptionsForm GetOptionsForm()
        {
            // The form is built once and reused. Its culture, theme and update-check events are
            // subscribed only here, so repeated calls never attach the handlers twice.
            if (optionsForm == null)
            {
                optionsForm = new OptionsForm();
                optionsForm.Icon = this.Icon;
                optionsForm.CultureChanged += new VoidStringDelegate(ApplyAndSaveCulture);
                optionsForm.AppThemeChanged += new VoidStringDelegate(ChangeTheme);
                optionsForm.CheckUpdatesClicked += new EventHandler<EventArgs>(CheckForUpdates);

                locMgr.Add(optionsForm);
            }

            return optionsForm;
        }

        private void InitializeComponents()
        {
            // The second column is sized to the measured width of one catalog string plus 10
            // pixels, and the first column takes the remaining width minus 4. For a 500-pixel list
            // and an 80-pixel measurement, the columns become 406 and 90.
            using (Graphics graphics = fileListView.CreateGraphics())
                fileListView.Columns[1].Width = (int)graphics.MeasureString(LocalizedText.StringCatalog.GetString(7140), fileListView.Font).Width + 10;
            fileListView.Columns[0].Width = fileListView.Width - fileListView.Columns[1].Width - 4;

            // The progress form gets StopUploadWorker as its stop handler.
            progressForm = new FormProgress(new FormProgress.StopProgressHandler(StopUploadWorker), this);
            loginForm = new FormLogin();
            processResultForm = new ProcessResultForm(GetUserUploadsUrl(), Log);

            this.Icon = Properties.Resources.FormIcon;
            loginForm.Icon = this.Icon;
            progressForm.Icon = this.Icon;
            processResultForm.Icon = this.Icon;

            locMgr.Add(loginForm);
            locMgr.Add(progressForm);
            locMgr.Add(optionsForm);
            locMgr.Add(processResultForm);

            uploadResults = new List<UploadResultInfo>(0);
            pendingUploads = new List<UploadInfo>(0);

            // The uploader shares the provider that the options dialog fills, and OnUploadFinished
            // is registered as its finished handler.
            uploader = new UploadController(Log, GetProvider());
            // The uploader starts with a value of 0 here. OnOptionsClicked later passes the speed
            // chosen in the options dialog through the same call.
            SetMaxUploadSpeed(uploader, 0f);
            SetMaxUploadSpeedDelta(uploader, 1f);
            AddUploadFinishedHandler(uploader, new UploadController.UploadFinishedHandler(OnUploadFinished));

            LoadCategories();

            addCommentsBox.SelectedIndex = 0;
            privacyBox.SelectedIndex = 0;
            commentRatingBox.SelectedIndex = 0;

            toolTip = new ToolTip(components);
            hintToolTip = new ToolTip();

            inputFileDialog.Filter = GetInputFileFilter();

            moveUpButton.Image = DVDVideoSoft.DialogForms.Properties.Resources.Up;
            moveDownButton.Image = DVDVideoSoft.DialogForms.Properties.Resources.Down;
        }

        private void LoadCategories()
        {
            categoryBox.Items.Clear();

            IList<string> categories = LoadVideoCategories(LocaleUtils.DefaultLocaleName);
            ResourceManager resources = new ResourceManager("FreeYouTubeUploader.StringResources", Assembly.GetExecutingAssembly());

            foreach (string category in categories)
            {
                // Two catalog strings are removed from each category name to form a resource key.
                // When StringResources has no entry for that key, the raw category name is shown
                // instead.
                string displayName = resources.GetString(category.Replace(LocalizedText.StringCatalog.GetString(7160), "").Replace(LocalizedText.StringCatalog.GetString(7166), ""));
                categoryBox.Items.Add(String.IsNullOrEmpty(displayName) ? category : displayName);
            }

            int nIndex = 0;

            // A saved index that is missing or cannot be converted is ignored, and nIndex stays 0.
            try
            {
                nIndex = Convert.ToInt32(propman[LocalizedText.StringCatalog.GetString(7174)]);
            }
            catch
            {
            }

            // A saved index past the end falls back to the first item: with 5 categories, a saved
            // 7 selects index 0. An empty box gets no selection.
            if (nIndex < categoryBox.Items.Count)
            {
                categoryBox.SelectedIndex = nIndex;
            }
            else if (categoryBox.Items.Count > 0)
            {
                categoryBox.SelectedIndex = 0;
            }
        }
    }
}
