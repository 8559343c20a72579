/*
 * Manages the list of videos queued for upload and the edit fields bound to the chosen entry.
 * AddItemToList checks and possibly renames a path, rejects duplicates, reads the video's length
 * and size, and stores an UploadInfo with default permissions as the new list item's Tag.
 * selectedIndex is shared state: AddItemToList and UpdateSelection set it, and
 * GetUploadInfoFromView falls back to it when the list has no selection. UpdateSelection refreshes
 * the buttons first, then fills title, description, tags, category and permission boxes through
 * ShowUploadInfo. RefreshThemeInfo shows or hides two labels from a theme property and reruns the
 * layout.
 */
#region Using Directives
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Controls;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Utils;
using DVDVideoSoft.Utils.UploadTypes;
using DVDVideoSoft.Utils.UploadTypes.YouTubePermissions;
using DVDVideoSoft.YouTubeUploader;
using DVDVideoSoft.VideoUtils;
#endregion //Using Directives

namespace FreeYouTubeUploader
{
	public partial class Main : DvsMain, IUploadProgressDetailsReceiver
	{
		//=============================================================================

		#region Methods

		//=============================================================================

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool AddItemToList(string strFileName)
		{
			// A name failing the HTTP-safe check is replaced by one from fileNameManager, and the
			// duplicate check and the list item both use the replacement; an empty replacement
			// aborts with kInvalidName.
			if (!HttpSafeFileNamesMgr.isFileNameHttpSafe(strFileName))
			{
				string strFixedName = fileNameManager.addAndReturnNewName(strFileName);
				if (string.IsNullOrEmpty(strFixedName))
				{
					throw new FileAdditionException(FileAdditionException.EErrorCode.kInvalidName);
				}

				strFileName = strFixedName;
			}

			foreach (ListViewItem item in fileListView.Items)
			{
				// Matching ignores case, so "A.mp4" and "a.mp4" count as the same file.
				if (string.Compare(item.Text, strFileName, true) == 0)
				{
					throw new FileAdditionException(FileAdditionException.EErrorCode.kFileAlreadyExists);
				}
			}

			double duration = VideoFunctions.GetDuration(strFileName);
			string strDuration;
			// A duration of -1 means the length could not be read, and a localized placeholder is
			// shown instead of a time.
			if (duration == -1)
			{
				strDuration = LocalizedText.StringCatalog.GetString(7224);
			}
			else
			{
				// Seconds become 100-nanosecond ticks (10^7 per second); e.g. 90.5 s gives
				// 905,000,000 ticks, "00:01:30.5000000", cut to "00:01:30".
				TimeSpan span = new TimeSpan((long)(duration * Math.Pow(10, 7)));
				strDuration = span.ToString().Substring(0, 8);
			}

			ListViewItem itemCurrent = fileListView.Items.Add(strFileName);
			itemCurrent.SubItems.Add(strDuration);

			// The UploadInfo is kept as the item's Tag, which is where GetUploadInfoFromView and
			// UpdateSelection read it back.
			UploadInfo info = new UploadInfo(strFileName, GetFileBaseName(strFileName));
			info.Permissions.Add(new VideoCanBeListed());
			info.Permissions.Add(new UsersCanAddComments());
			info.Permissions.Add(new UsersCanRateVideoComments());
			info.Permissions.Add(new UsersCanRateVideo());
			info.Permissions.Add(new UsersCanAddVideoResponses());
			info.Permissions.Add(new UsersCanEmbedVideo());
			info.Permissions.Add(new ShowVideoOnNonWebPlatforms());

			// If the size cannot be read it stays 0; the failure is only logged and the item is
			// still added.
			long lFileSize = 0;
			try
			{
				lFileSize = new FileInfo(strFileName).Length;
			}
			catch (Exception)
			{
				if (Log.IsErrorEnabled)
				{
					Log.Error("Can't receive file size for " + strFileName + LocalizedText.StringCatalog.GetString(7300) + expireDate.ToString());
				}
			}

			info.Id = NextSequenceNumber();
			info.Category = categoryBox.SelectedIndex;
			info.FileSize = lFileSize;
			itemCurrent.Tag = info;
			// Pointing selectedIndex at the new item lets GetUploadInfoFromView return it while
			// nothing is selected.
			selectedIndex = itemCurrent.Index;
			// Whole seconds of the video, -1 when its length can't be read.
			info.Duration = (int)duration;

			if (Log.IsInfoEnabled)
			{
				StringBuilder sb = new StringBuilder();
				// Bytes to MiB, e.g. 5,242,880 bytes gives 5.0.
				double dFileSize = lFileSize / 1024d / 1024d;
				sb.AppendFormat(LocalizedText.StringCatalog.GetString(7308), strFileName, duration.ToString(), dFileSize);
				Log.Info(sb.ToString());
			}

			ShowUploadInfo(info);
			return true;
		}
		//=============================================================================

		[MethodImpl(MethodImplOptions.NoInlining)]
		private UploadInfo GetUploadInfoFromView()
		{
			// An actual selection wins; the first selected item is used even when several are
			// selected.
			if (fileListView.SelectedItems.Count > 0)
			{
				return (UploadInfo)fileListView.SelectedItems[0].Tag;
			}

			// -1 means no remembered entry, so there is nothing to edit.
			if (selectedIndex == -1)
			{
				return null;
			}

			if (fileListView.Items.Count <= 0)
			{
				return null;
			}

			return (UploadInfo)fileListView.Items[selectedIndex].Tag;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowUploadInfo(UploadInfo info)
		{
			// With no entry the text fields are cleared and category reset to 0, while the
			// permission boxes keep their last values.
			if (info == null)
			{
				tagsBox.Text = string.Empty;
				descriptionBox.Text = string.Empty;
				titleBox.Text = string.Empty;
				categoryBox.SelectedIndex = 0;
				return;
			}

			titleBox.Text = info.Title;
			descriptionBox.Text = info.Desc;
			tagsBox.Text = info.Tags;
			categoryBox.SelectedIndex = info.Category;

			if (info.Permissions == null)
			{
				return;
			}

			foreach (var perm in info.Permissions)
			{
				// Each permission is shown only if its box has enough entries; privacy maps
				// allowed to 0, unlisted to 1 and any other value to 2.
				if (perm.IsNameEqual(VideoCanBeListed.PermissionName))
				{
					if (privacyBox.Items.Count > 2)
					{
						if (perm.IsValueEqual(VideoCanBeListed.PermissionAllowed))
						{
							privacyBox.SelectedIndex = 0;
						}
						else if (perm.IsValueEqual(VideoCanBeListed.PermissionUnlisted))
						{
							privacyBox.SelectedIndex = 1;
						}
						else
						{
							privacyBox.SelectedIndex = 2;
						}
					}
				}
				else if (perm.IsNameEqual(UsersCanAddComments.PermissionName))
				{
					if (addCommentsBox.Items.Count > 2)
					{
						if (perm.IsValueEqual(UsersCanAddComments.PermissionAllowed))
						{
							addCommentsBox.SelectedIndex = 0;
						}
						else if (perm.IsValueEqual(UsersCanAddComments.PermissionModerated))
						{
							addCommentsBox.SelectedIndex = 1;
						}
						else
						{
							addCommentsBox.SelectedIndex = 2;
						}
					}
				}
				else if (perm.IsNameEqual(UsersCanRateVideoComments.PermissionName))
				{
					// Comment rating has two states: allowed is 0, anything else is 1; permissions
					// with other names are not shown here.
					if (commentRatingBox.Items.Count > 1)
					{
						if (perm.IsValueEqual(UsersCanRateVideoComments.PermissionAllowed))
						{
							commentRatingBox.SelectedIndex = 0;
						}
						else
						{
							commentRatingBox.SelectedIndex = 1;
						}
					}
				}
			}
		}

		//=============================================================================

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateSelection()
		{
			// Only a single selection is edited; with none or several, selectedIndex becomes -1
			// and the fields are cleared.
			selectedIndex = -1;
			UploadInfo info = null;
			int count = fileListView.Items.Count;
			if (count != 0 && fileListView.SelectedItems.Count == 1)
			{
				selectedIndex = fileListView.SelectedItems[0].Index;
				info = fileListView.SelectedItems[0].Tag as UploadInfo;
			}

			UpdateButtonStates();
			ShowUploadInfo(info);
		}

		//=============================================================================

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateButtonStates()
		{
			removeButton.Enabled = (fileListView.SelectedIndices.Count > 0);
			uploadButton.Enabled = (fileListView.Items.Count > 0);
			moveDownButton.Enabled = fileListView.Items.Count > 1 && fileListView.SelectedItems.Count == 1;
			moveUpButton.Enabled = moveDownButton.Enabled;

			// Move down is disabled if any selected item is last, e.g. with 3 items and indices 1
			// and 2 selected.
			moveDownButton.Enabled = fileListView.SelectedIndices.Count != 0 && fileListView.Items.Count > 1;
			foreach (int index in fileListView.SelectedIndices)
			{
				if (index == fileListView.Items.Count - 1)
				{
					moveDownButton.Enabled = false;
				}
			}

			// Move up is likewise disabled if any selected item is first.
			moveUpButton.Enabled = fileListView.SelectedIndices.Count != 0 && fileListView.Items.Count > 1;
			foreach (int index in fileListView.SelectedIndices)
			{
				if (index == 0)
				{
					moveUpButton.Enabled = false;
				}
			}
		}

		//=============================================================================

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RefreshThemeInfo(bool themeChanged)
		{
			string strValues = null;
			if (themeLoader != null)
			{
				strValues = themeLoader.GetProperty("FreeUploaderExtentControls");
			}

			// The labels show when the property is missing or empty, or holds anything but a false
			// value; Adjust then recomputes the layout for the changed visibility.
			themeValueLabel.Visible = string.IsNullOrEmpty(strValues) || !FormattingFunctions.IsFalseValue(strValues);
			themeDetailLabel.Visible = themeValueLabel.Visible;
			layoutAdjuster.Adjust();
		}

		//=============================================================================
		#endregion
	}
}
