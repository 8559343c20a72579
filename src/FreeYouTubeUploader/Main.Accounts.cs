/*
 * Keeps two lists of YouTube login accounts, loginAccounts and extendedLoginAccounts, in the
 * current user's registry below appRegKey. The extended form also stores UserId under the
 * UserChannelName value name. Loading walks the subkeys of a catalog-named key and adds each
 * record that can be read to the matching list. Saving writes one subkey per account, named by its
 * user name. The SaveAll methods first delete the stored subtree, so the registry holds only what
 * the lists hold at that moment.
 */
namespace FreeYouTubeUploader
{
    using System;
    using System.Runtime;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Microsoft.Win32;

    using DVDVideoSoft.VideoUtils;
    using DVDVideoSoft.Utils;
    using DVDVideoSoft.Resources;
    using DVDVideoSoft.AppFx;
    using DVDVideoSoft.AppFxApi;
    using DVDVideoSoft.YouTubeUploader;

    #region Main Class

	public partial class Main : DvsMain, IUploadProgressDetailsReceiver
	{
        /// <summary>
        /// Returns true whenever the key opens, even if it has no subkeys or no record loads.
        /// Returns false only when Open fails. Records are appended and the list is not cleared
        /// here, so a second call adds the same accounts again.
        /// </summary>
        private bool LoadLogins()
        {
            string keyPath = String.Concat(appRegKey, LocalizedText.StringCatalog.GetString(7946));
            Regedit regedit = new Regedit(
                    Regedit.HKEY.HKEY_CURRENT_USER,
                    keyPath,
                    true);
            if (regedit.Open(false))
            {
                IList<string> subkeyNames = regedit.GetSubkeyNames();
                if (subkeyNames != null)
                {
                    foreach (string str in subkeyNames)
                    {
                        // LoadLoginData gets each subkey name, and a null result skips that subkey
                        // rather than stopping the loop.
                        YoutubeLoginData data = LoadLoginData(str);
                        if (data != null)
                            loginAccounts.Add(data);
                    }
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same flow as LoadLogins, but it fills extendedLoginAccounts through
        /// LoadExtendedLoginData.
        /// </summary>
        private bool LoadExtendedLogins()
        {
            string keyPath = String.Concat(appRegKey, LocalizedText.StringCatalog.GetString(7968));
            Regedit regedit = new Regedit(
                    Regedit.HKEY.HKEY_CURRENT_USER,
                    keyPath,
                    true);
            if (regedit.Open(false))
            {
                IList<string> subkeyNames = regedit.GetSubkeyNames();
                if (subkeyNames != null)
                {
                    foreach (string str in subkeyNames)
                    {
                        ExtendedYoutubeLoginData data = LoadExtendedLoginData(str);
                        if (data != null)
                            extendedLoginAccounts.Add(data);
                    }
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// The user name is part of the subkey path, so a null or empty name is skipped. An account
        /// whose key cannot be opened is dropped without any error.
        /// </summary>
        private void SaveLogin(YoutubeLoginData data)
        {
            if (data != null && !string.IsNullOrEmpty(data.UserName))
            {
                Regedit regedit = new Regedit(
                    Regedit.HKEY.HKEY_CURRENT_USER,
                    String.Concat(appRegKey, LocalizedText.StringCatalog.GetString(7994), data.UserName),
                    true);
                if (regedit.Open(true))
                {
                    regedit.SetValue(
                        Defs.PN.UserName.ToString(),
                        data.UserName);
                    // The password is not stored as given. It is first passed through ecdc.make
                    // with passwordEncryptionKey and true.
                    regedit.SetValue(
                        Defs.PN.Password.ToString(),
                        ecdc.make(data.Password, passwordEncryptionKey, true));
                    regedit.Close();
                }
            }
        }

        /// <summary>
        /// Writes the same two values as SaveLogin, plus UserId under the UserChannelName name.
        /// </summary>
        private void SaveExtendedLogin(ExtendedYoutubeLoginData data)
        {
            if (data != null && !string.IsNullOrEmpty(data.UserName))
            {
                Regedit regedit = new Regedit(
                    Regedit.HKEY.HKEY_CURRENT_USER,
                    String.Concat(appRegKey, LocalizedText.StringCatalog.GetString(8018), data.UserName),
                    true);
                if (regedit.Open(true))
                {
                    regedit.SetValue(
                        Defs.PN.UserName.ToString(),
                        data.UserName);
                    regedit.SetValue(
                        Defs.PN.Password.ToString(),
                        ecdc.make(data.Password, passwordEncryptionKey, true));
                    regedit.SetValue(
                        Main.RegistryKeys.UserChannelName.ToString(),
                        data.UserId);
                    regedit.Close();
                }
            }
        }

        /// <summary>
        /// Any exception is logged only when error logging is on and is never rethrown. That
        /// includes the one DeleteSubKeyTree throws when the subtree does not exist, and the null
        /// dereference when appRegKey itself is missing.
        /// </summary>
        private void DeleteStoredLogins()
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(appRegKey, true))
                    key.DeleteSubKeyTree(LocalizedText.StringCatalog.GetString(8046));
            }
            catch (Exception e)
            {
                if (Log.IsErrorEnabled)
                    Log.Error(String.Concat(LocalizedText.StringCatalog.GetString(8066), e.ToString()));
            }
        }

        private void DeleteStoredExtendedLogins()
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(appRegKey, true))
                    key.DeleteSubKeyTree(LocalizedText.StringCatalog.GetString(8128));
            }
            catch (Exception e)
            {
                if (Log.IsErrorEnabled)
                    Log.Error(String.Concat(LocalizedText.StringCatalog.GetString(8152), e.ToString()));
            }
        }

        /// <summary>
        /// Deleting before saving removes accounts that are no longer in the list. Reversing the
        /// order would erase the records just written. If the delete fails, for example on a first
        /// save with nothing stored, it is only logged and saving goes on.
        /// </summary>
        private void SaveAllLogins()
        {
            if (loginAccounts != null)
            {
                DeleteStoredLogins();
                foreach (YoutubeLoginData data in loginAccounts)
                    SaveLogin(data);
            }
        }
        /// <summary>
        /// Clears the extended subtree and then rewrites every entry of extendedLoginAccounts. The
        /// guard above tests loginAccounts, not the extended list.
        /// </summary>
        private void SaveAllExtendedLogins()
        {
            if (loginAccounts != null)
            {
                DeleteStoredExtendedLogins();
                foreach (ExtendedYoutubeLoginData data in extendedLoginAccounts)
                    SaveExtendedLogin(data);
            }
        }
	}

	#endregion

}
