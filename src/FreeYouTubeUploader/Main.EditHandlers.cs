/*
 * Event handlers for the main form that copy edits from the title, description, category,
 * permission and tag controls into the UploadInfo returned by GetUploadInfoFromView, and that
 * manage the file list's context menu. Each edit handler first fetches that UploadInfo and does
 * nothing to it when there is none. Permission handlers map a combo box index to a permission
 * value and merge it through VideoPermissionsHelper.UpdatePermissions. Handlers that change the
 * file list then call layoutAdjuster.Adjust and UpdateSelection so the layout and
 * selection-dependent state follow the list.
 */
#region Using directives

using DVDVideoSoft.Utils;
using DVDVideoSoft.Utils.UploadTypes;
using DVDVideoSoft.Utils.UploadTypes.YouTubePermissions;
using DVDVideoSoft.YouTubeUploader;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;

#endregion Using directives

namespace FreeYouTubeUploader
{
    public partial class Main : DVDVideoSoft.AppFx.DvsMain, IUploadProgressDetailsReceiver
    {
        #region Event Handlers

        private void OnDescriptionChanged(object sender, EventArgs e)
        {
            UploadInfo uploadInfo = GetUploadInfoFromView();
            if (uploadInfo != null)
            {
                string text = ((TextBox)sender).Text;
                string escaped = EscapeSpecialCharacters(text);
                // The box is rewritten only when escaping actually altered the text, so ordinary
                // typing leaves the control's contents untouched.
                if (string.Compare(text, escaped) != 0)
                {
                    descriptionBox.Text = escaped;
                }

                // Round-tripping through UTF-8 returns the same text for well-formed strings,
                // while unpaired surrogates come back as the replacement character U+FFFD.
                string eng = Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(escaped));

                uploadInfo.Desc = eng;
            }
        }

        private void OnTitleChanged(object sender, EventArgs e)
        {
            UploadInfo uploadInfo = GetUploadInfoFromView();
            if (uploadInfo != null)
            {
                string text = ((TextBox)sender).Text;
                string escaped = EscapeSpecialCharacters(text);
                if (string.Compare(text, escaped) != 0)
                {
                    titleBox.Text = escaped;
                }

                // Same UTF-8 round trip as the description, so the stored title holds only
                // encodable characters.
                string eng = Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(escaped));

                uploadInfo.Title = eng;
            }
        }

        private void OnCategoryChanged(object sender, EventArgs e)
        {
            UploadInfo uploadInfo = GetUploadInfoFromView();
            if (uploadInfo != null)
            {
                // The raw selected index is stored, so the category combo's item order must match
                // what UploadInfo.Category expects; with nothing selected this stores -1.
                uploadInfo.Category = ((ComboBox)sender).SelectedIndex;
            }
        }

        private void OnListingChanged(object sender, EventArgs e)
        {
            UploadInfo uploadInfo = GetUploadInfoFromView();
            if (uploadInfo == null)
            {
                return;
            }

            VideoCanBeListed permSelf = new VideoCanBeListed();
            int permInt = privacyBox.SelectedIndex;
            // An index outside 0 to 2, such as -1 with nothing selected, skips every case and
            // passes permSelf with whatever Value it was constructed with.
            switch (permInt)
            {
                case 0:
                    permSelf.Value = VideoCanBeListed.PermissionAllowed;
                    break;
                case 1:
                    permSelf.Value = VideoCanBeListed.PermissionUnlisted;
                    break;
                case 2:
                    permSelf.Value = VideoCanBeListed.PermissionDenied;
                    break;
            }

            VideoPermissionsHelper.UpdatePermissions(uploadInfo.Permissions, permSelf);
        }

        private void OnCommentsChanged(object sender, EventArgs e)
        {
            UploadInfo uploadInfo = GetUploadInfoFromView();
            if (uploadInfo == null)
            {
                return;
            }

            UsersCanAddComments permSelf = new UsersCanAddComments();
            int permInt = addCommentsBox.SelectedIndex;
            // Same index mapping as the listing box, with the middle entry meaning moderated
            // comments.
            switch (permInt)
            {
                case 0:
                    permSelf.Value = UsersCanAddComments.PermissionAllowed;
                    break;
                case 1:
                    permSelf.Value = UsersCanAddComments.PermissionModerated;
                    break;
                case 2:
                    permSelf.Value = UsersCanAddComments.PermissionDenied;
                    break;
            }

            VideoPermissionsHelper.UpdatePermissions(uploadInfo.Permissions, permSelf);
        }

        private void OnRatingChanged(object sender, EventArgs e)
        {
            UploadInfo uploadInfo = GetUploadInfoFromView();
            if (uploadInfo == null)
            {
                return;
            }

            UsersCanRateVideoComments permSelf = new UsersCanRateVideoComments();
            int permInt = commentRatingBox.SelectedIndex;
            // This box has only two meaningful indexes, allowed and denied.
            switch (permInt)
            {
                case 0:
                    permSelf.Value = UsersCanRateVideoComments.PermissionAllowed;
                    break;
                case 1:
                    permSelf.Value = UsersCanRateVideoComments.PermissionDenied;
                    break;
            }

            VideoPermissionsHelper.UpdatePermissions(uploadInfo.Permissions, permSelf);
        }

        private void UpdateTooltip(bool show)
        {
            // Passing null to SetToolTip removes the hint, so false both clears and hides it.
            string text = show ? tagsHint : null;
            toolTip.SetToolTip(tagsBox, text);

            if (text != null)
            {
                // The hint is placed relative to the form, 3 pixels right of the tags box's left
                // edge and 24 below its bottom, and disappears after 2000 ms.
                toolTip.Show(toolTip.GetToolTip(tagsBox), this, tagsBox.Left + 3, tagsBox.Top + tagsBox.Height + 24, 2000);
            }
        }

        private void OnTagsKeyPress(object sender, KeyPressEventArgs e)
        {
            // Quotes and control characters such as Backspace (8) or Enter (13) return before the
            // hint logic, leaving the tooltip unchanged.
            if (e.KeyChar == '"')
            {
                return;
            }

            if (e.KeyChar < ' ')
            {
                return;
            }

            // Marking the comma as handled keeps it out of the box and shows the hint, since
            // commas are not typed as separators here.
            e.Handled = e.KeyChar == ',';

            // KeyPress fires before the key reaches the box, so this tokenizes the text as it was
            // before the key; a null result counts as invalid and shows the hint.
            IList<string> tokensNew = YouTubeHelper.TokenizeTags(tagsBox.Text);
            bool empty = tokensNew == null;

            UpdateTooltip(empty || e.Handled);
        }

        private void OnTagsChanged(object sender, EventArgs e)
        {
            // Empty text skips validation and goes straight to tokenizing, which lets a cleared
            // box reset the stored tags.
            if (tagsBox.Text != string.Empty)
            {
                List<string> invalidTags = YouTubeHelper.CheckTags(tagsBox.Text.Trim());
                UpdateTooltip(invalidTags.Count > 0);
                // With invalid tags, focus stays in the box and neither the displayed text nor
                // UploadInfo.Tags is updated.
                if (invalidTags.Count > 0)
                {
                    tagsBox.Focus();
                    return;
                }
            }

            IList<string> tokens = YouTubeHelper.TokenizeTags(tagsBox.Text.Trim());
            if (tokens == null)
            {
                tagsBox.Focus();
                return;
            }

            // The box is rewritten in the display format, while UploadInfo receives a separate
            // transport-format string built from the same tokens.
            tagsBox.Text = YouTubeHelper.MakeTagsString(tokens);

            UploadInfo uploadInfo = GetUploadInfoFromView();
            if (uploadInfo != null)
            {
                uploadInfo.Tags = YouTubeHelper.MakeTagsStringInTransportFormat(tokens);
            }
        }

        private void OnRemoveSelectedClick(object sender, EventArgs e)
        {
            fileListView.BeginUpdate();

            // The count is captured first because removing an item shrinks SelectedItems; index 0
            // is always the next selected item, so three selected items take three removals at
            // [0].
            int count = fileListView.SelectedItems.Count;
            for (int i = 0; i < count; i++)
            {
                fileListView.SelectedItems[0].Remove();
            }

            // After removal, the focused item is reselected and scrolled into view; otherwise the
            // last remaining item becomes focused and selected.
            if (fileListView.Focused && fileListView.FocusedItem != null)
            {
                fileListView.FocusedItem.Selected = true;
                fileListView.FocusedItem.EnsureVisible();
            }
            else if (fileListView.Items.Count != 0)
            {
                ListViewItem last = fileListView.Items[fileListView.Items.Count - 1];
                last.Focused = true;
                last.Selected = true;
            }

            // EndUpdate pairs with BeginUpdate above so the list redraws once after all removals.
            fileListView.EndUpdate();
            fileListView.Focus();
            layoutAdjuster.Adjust();
            UpdateSelection();
        }

        private void OnItemsMenuOpening(object sender, CancelEventArgs e)
        {
            // Remove is enabled only when exactly one item is selected; Export list, Clear list
            // and Select all whenever the list has items.
            removeMenuItem.Enabled = (fileListView.SelectedItems.Count == 1);
            exportListMenuItem.Enabled = (fileListView.Items.Count > 0);
            clearListMenuItem.Enabled = exportListMenuItem.Enabled;
            selectAllMenuItem.Enabled = exportListMenuItem.Enabled;
        }

        private void OnClearListClicked(object sender, EventArgs e)
        {
            fileListView.Items.Clear();
            layoutAdjuster.Adjust();
            UpdateSelection();
        }

        private void ExportListToFile(object sender, EventArgs e)
        {
            if (saveFileDialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < fileListView.Items.Count; i++)
            {
                // Each item's text is formatted through localized string 7038, one format call per
                // item in list order.
                sb.AppendFormat(LocalizedText.StringCatalog.GetString(7038), fileListView.Items[i].Text);
            }

            // The chosen file is created or overwritten with the whole list in one write.
            StreamWriter writer = new StreamWriter(saveFileDialog.FileName);
            writer.Write(sb.ToString());
            writer.Close();
        }

        #endregion Event Handlers
    }
}
