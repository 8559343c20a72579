/*
 * Renames files in place so their names pass the header-value check of WebHeaderCollection,
 * replacing each rejected character with an underscore, and later moves them back. Each rename is
 * recorded in memory as original full path to new full path, and the whole map is rewritten to an
 * fn_map subkey under the given HKEY_CURRENT_USER key, one value per pair in the form
 * original|new. Files go back one at a time by their new name, all together on Dispose, or, after
 * an earlier session ended without restoring them, from the map read back out of the registry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

using Microsoft.Win32;

using DVDVideoSoft.AppFx;
using DVDVideoSoft.Utils;

namespace FreeYouTubeUploader
{
    public class HttpSafeFileNamesMgr : IDisposable
    {
        protected static ILogWriter Log = Logger.GetLogger("");

        bool m_bDisposed;
        /// <summary>
        /// Original full path to renamed full path; Add throws on a path already present, so a file
        /// must be renamed back before it can be added again.
        /// </summary>
        IDictionary<string, string> m_oModifiedNames;
        string m_strRegKey;
        RegistryKey m_oCurrentUserRegKey;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the first forced call restores files, and it uses the in-memory map alone, leaving
        /// the registry map as it was written.
        /// </summary>
        void Dispose(bool bForce)
        {
            if (!m_bDisposed && bForce)
            {
                renameFilesBack(false);
            }
            m_bDisposed = true;
        }

        public HttpSafeFileNamesMgr(string strRegKey)
        {
            m_oModifiedNames = new Dictionary<string, string>();
            m_oCurrentUserRegKey = Registry.CurrentUser;
            m_strRegKey = strRegKey;
        }

        /// <summary>
        /// Each character is tested alone, so the result keeps the input's length: a five-character
        /// name with one rejected character comes back as five characters with '_' in that slot. An
        /// empty name gives an empty string.
        /// </summary>
        public static string makeHttpSafeFileName(string strFileNameOnly)
        {
            StringBuilder oResult = new StringBuilder();
            for (int i = 0; i < strFileNameOnly.Length; i++)
            {
                char chNext = strFileNameOnly[i];
                if (isFileNameHttpSafe(new string(chNext, 1)))
                {
                    oResult.Append(chNext);
                }
                else
                    oResult.Append('_');
            }
            return oResult.ToString();
        }

        /// <summary>
        /// renames the file to the http-safe name and returns the renamed
        /// file name.
        /// </summary>
        public string addAndReturnNewName(string strFullFileName)
        {
            string strDirName = Path.GetDirectoryName(strFullFileName);
            string strTestFileName = Path.Combine(strDirName, "~httpsafe.tmp");
            string strNewName = null;
            bool bNoExceptions = false;
            string strKeyName = null;

            try
            {
                // make sure we are allowed to write to the directory
                File.Create(strTestFileName).Dispose();
            }
            catch
            {
                Log.Error("Failed to create file " + strDirName);
                return null;
            }
            try
            {
                File.Delete(strTestFileName);
            }
            catch // we only created it to check the write permission
            {
            }
            strNewName = makeHttpSafeFileName(Path.GetFileName(strFullFileName));

            // A path ending in a separator yields an empty name, so the move is skipped and the
            // empty string is returned; a failed move returns null instead.
            if (!String.IsNullOrEmpty(strNewName))
            {
                strNewName = Path.Combine(strDirName, strNewName);

                try
                {
                    File.Move(strFullFileName, strNewName);
                    bNoExceptions = true;
                }
                catch (Exception e)
                {
                    strNewName = null; // there was a problem; return a null strNewName
                    Log.Error("Failed to rename file, loc 1, message: " + e.Message);
                }
            }

            if (!bNoExceptions)
                return strNewName;

            // Reached only after a successful move, so the map holds only files that were actually
            // renamed.
            m_oModifiedNames.Add(strFullFileName, strNewName);

            strKeyName = m_strRegKey + "\\" + RegKeyName.fn_map.ToString();

            // now update the registry
            try
            {
                // delete the current key if it exists
                if (Regedit.DoesKeyExist(Regedit.HKEY.HKEY_CURRENT_USER, strKeyName))
                    m_oCurrentUserRegKey.DeleteSubKeyTree(strKeyName);

                // The subkey is dropped and rebuilt from the full map so value names run 0, 1, 2
                // and match the current entries. Registry errors are swallowed, which leaves the
                // rename recorded in memory only.
                RegistryKey oRegKeyMap = m_oCurrentUserRegKey.CreateSubKey(strKeyName);
                int i = 0;
                foreach (KeyValuePair<string, string> oMapName in m_oModifiedNames)
                {
                    oRegKeyMap.SetValue((i++).ToString(), oMapName.Key + "|" + oMapName.Value);
                }
                oRegKeyMap.Close();
            }
            catch
            {
            }
            return strNewName;
        }

        public void renameFileBack(string strDecoratedFileName)
        {
            string strOriginalFileName = null;

            // Lookup is by new name, compared case-insensitively, as a linear scan of the map.
            foreach (KeyValuePair<string, string> oEntry in m_oModifiedNames)
            {
                if (String.Compare(oEntry.Value, strDecoratedFileName, true) == 0)
                {
                    strOriginalFileName = oEntry.Key;
                    break;
                }
            }

            if (String.IsNullOrEmpty(strOriginalFileName))
                return;

            try
            {
                File.Move(strDecoratedFileName, strOriginalFileName);
            }
            catch (System.Exception e)
            {
                Log.Error("failed to rename file back. Error message: " + e.Message
                    + ". Original name: " + strOriginalFileName);
            }

            // The entry is dropped even when the move failed. The registry map is not rewritten
            // here, so it keeps the pair until the next addAndReturnNewName or a last-session
            // restore.
            m_oModifiedNames.Remove(strOriginalFileName);
        }

        public void renameFilesBack(bool checkForFilesFromTheLastSession = false)
        {
            if (checkForFilesFromTheLastSession)
            {
                // Replaces the in-memory map with the pairs stored in the registry; CreateSubKey
                // opens the key or makes an empty one, so a missing map leaves nothing to restore.
                m_oModifiedNames.Clear();

                RegistryKey oRegKey = m_oCurrentUserRegKey.CreateSubKey(
                    m_strRegKey + "\\" + RegKeyName.fn_map.ToString());

                foreach (string strValueName in oRegKey.GetValueNames())
                {
                    string strRegKeyEntry = oRegKey.GetValue(strValueName) as string;
                    string[] oStringToStringEntry = strRegKeyEntry.Split(new char[] { '|' });
                    m_oModifiedNames.Add(new KeyValuePair<string, string>(oStringToStringEntry[0], oStringToStringEntry[1]));
                    try
                    {
                        // Each value is deleted as soon as it is read, before its file is moved,
                        // so a pair whose move fails below is not read again next session.
                        oRegKey.DeleteValue(strValueName);
                    }
                    catch
                    {
                    }
                }
                oRegKey.Close();
            }

            // Move failures are only logged; the map is cleared either way.
            foreach (KeyValuePair<string, string> oNamePair in m_oModifiedNames)
            {
                try
                {
                    File.Move(oNamePair.Value, oNamePair.Key);
                }
                catch (System.Exception e)
                {
                    Log.Error("Failed to rename file back. Error message: " + e.Message +
                        ". Original name: " + oNamePair.Key);
                }
            }

            m_oModifiedNames.Clear();
        }

        public static bool isFileNameHttpSafe(string strFileName)
        {
            try
            {
                (new WebHeaderCollection()).Add("GET: " + Path.GetFileName(strFileName));
            }
            catch (System.ArgumentException)
            {
                return false;
            }
            return true;
        }

        private enum RegKeyName
        {
            fn_map = 0,
        }
    }
}
