/*
 * Helper members of the main form that apply the theme, combine upload progress, load proxy
 * settings, format the time-left text, hand out sequence numbers and read per-account login data
 * from the current user's registry. UpdateProgressDetails moves itself onto the UI thread and adds
 * up file sizes across pendingUploads, using uploadResults to count finished items. It builds a
 * combined ProgressData, which FormatTimeLeft turns into text for the progress form.
 * LoadProxyOptions picks system, manual or empty proxy settings from a stored integer.
 * NextSequenceNumber guards the shared sequenceNumber counter with syncRoot.
 */
using System;
using System.Text;
using System.Windows.Forms;

using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Controls;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Utils;
using DVDVideoSoft.Utils.UploadTypes;
using DVDVideoSoft.YouTubeUploader;

using AppDefs = DVDVideoSoft.AppFxApi.Defs;

namespace FreeYouTubeUploader
{
    /// <summary>
    /// Main form class
    /// </summary>
    public partial class Main : DvsMain, IUploadProgressDetailsReceiver
    {
        public override void SetTheme(bool createBackgrounds)
        {
            // With no theme loader nothing changes, not even the base theme. Borders are set
            // first, then the layout is adjusted, then the base theme and theme info are
            // refreshed.
            if (themeLoader != null) {
                descriptionBox.BorderStyle = fileListView.BorderStyle = tagsBox.BorderStyle = titleBox.BorderStyle = (themeLoader.IsBorderless) ? BorderStyle.None : BorderStyle.Fixed3D;

                if (layoutAdjuster.Initialized) {
                    layoutAdjuster.Adjust(themeLoader.IsBorderless, true);
                }

                base.SetTheme(createBackgrounds);
                RefreshThemeInfo(true);
            }
        }

        private void OnPollTimerTick(object sender, EventArgs e)
        {
            // The timer is disabled before UpdateSelection, so each enable gives exactly one
            // selection update.
            pollTimer.Enabled = false;
            UpdateSelection();
        }

        public void UpdateProgressDetails(ProgressData itemProgressData, object parameter)
        {
            // Invoke blocks the calling thread until the UI thread runs this same method, where
            // InvokeRequired is false and execution continues below.
            if (InvokeRequired)
            {
                this.Invoke(new UpdateProgressDetailsHandler(UpdateProgressDetails), itemProgressData, parameter);
                return;
            }

            // Updates are dropped silently unless there is a visible progress form that implements
            // IProgressDetailsReceiver and the data is not null.
            if(null == progressForm)
            {
                return;
            }

            if(!progressForm.Visible)
            {
                return;
            }

            IProgressDetailsReceiver receiver = progressForm as IProgressDetailsReceiver;
            if(receiver == null)
            {
                return;
            }

            if(itemProgressData == null)
            {
                return;
            }

            long nTotalSize = 0;

            long nUploaded = 0;

            if(null != pendingUploads)
            {
                // Every non-null pending upload adds its FileSize to the total. The item being
                // reported adds only its completed fraction, items listed in uploadResults add
                // their full size, and all others add nothing.
                foreach(UploadInfo oInfo in pendingUploads)
                {
                    if(oInfo == null)
                    {
                        continue;
                    }

                    nTotalSize += oInfo.FileSize;
                    
                    if (oInfo.Id == itemProgressData.Id)
                    {
                        // Float arithmetic; e.g. Progress 40 on a 500000-byte file adds 200000.
                        nUploaded += (long)((float)itemProgressData.Progress * (float)oInfo.FileSize / 100f);
                        continue;
                    }

                    if (null != uploadResults)
                    {
                        foreach (UploadResultInfo oUploadedInfo in uploadResults)
                        {
                            if (oInfo.Id == oUploadedInfo.Id)
                            {
                                nUploaded += oInfo.FileSize;
                                break;
                            }
                        }
                    }
                }
            }

            // An empty total would make the percentage below divide by zero, so the update is
            // skipped.
            if (nTotalSize <= 0)
            {
                return;
            }

            if (nUploaded > nTotalSize)
            {
                return;
            }
            
            // The negated comparison also rejects a NaN speed, which keeps nSecondsLeft finite.
            if (!(itemProgressData.Speed > 1e-07))
            {
                return;
            }

            // Example: total 2000000, uploaded 500000 and speed 100000 give 15 seconds left and 25
            // percent.
            float nSecondsLeft = (nTotalSize - nUploaded) / itemProgressData.Speed;
            float nPercents = nUploaded * 100f / nTotalSize;

            ProgressData pd = new ProgressData();

            pd.Progress         = (int)nPercents;
            pd.Speed            = itemProgressData.Speed;
            pd.RemainingSeconds = (int)nSecondsLeft;

            // The current item's own percentage goes to the per-file bar and the combined
            // percentage goes to the total bar.
            progressForm.SetProgress(itemProgressData.Progress);
            progressForm.SetTotalProgress((int)nPercents);

            receiver.UpdateProgressDetails(FormatTimeLeft(pd), null);
        }

        private string EscapeSpecialCharacters(string text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return text;
            }

            // Five catalog string pairs are replaced in order, so each replacement works on the
            // output of the ones before it.
            StringBuilder sbtrc = new StringBuilder(text);
            sbtrc.Replace(LocalizedText.StringCatalog.GetString(7434), LocalizedText.StringCatalog.GetString(7440));
            sbtrc.Replace(LocalizedText.StringCatalog.GetString(7446), LocalizedText.StringCatalog.GetString(7452));
            sbtrc.Replace(LocalizedText.StringCatalog.GetString(7458), LocalizedText.StringCatalog.GetString(7464));
            sbtrc.Replace(LocalizedText.StringCatalog.GetString(7470), LocalizedText.StringCatalog.GetString(7476));
            sbtrc.Replace(LocalizedText.StringCatalog.GetString(7482), LocalizedText.StringCatalog.GetString(7488));

            return sbtrc.ToString();
        }

        private ProxyOptions GetSystemProxyOptions()
        {
            string strHost = null;
            int nPort;

            int nResult = SystemHelper.GetProxySettings(out strHost, out nPort);
            // Result 1 is not logged as an error, but only result 0 keeps the returned host and
            // port.
            if((0 != nResult) && (1 != nResult))
            {
                Log.Error(LocalizedText.StringCatalog.GetString(7494) + nResult.ToString());
            }

            ProxyOptions pResult = new ProxyOptions(strHost);
            pResult.m_nPort = nPort;
            // For any nonzero result the proxy is cleared to an empty address and port 0.
            if (0 != nResult)
            {
                pResult.m_strAddress    = "";
                pResult.m_nPort         = 0;
            }

            return pResult;
        }

        private ProxyOptions LoadProxyOptions()
        {
            ProxyOptions oProxy = new ProxyOptions();
            try
            {
                // A stored value of 1 selects the system proxy and 2 selects the manually entered
                // settings. Any other value, including the default 0, selects no proxy.
                int nType = GetProvider().Get<int>(AppDefs.PN.UseProxy.ToString(), 0);
                if (1 == nType)
                {
                    oProxy = GetSystemProxyOptions();
                }
                else if (2 == nType)
                {
                    oProxy.m_strUser = GetProvider().GetString(AppDefs.PN.ProxyUserName.ToString());
                    oProxy.m_strPw = GetProvider().GetString(AppDefs.PN.ProxyPassword.ToString());
                    // 80 is passed as the default for port text that does not convert.
                    oProxy.m_nPort = FormattingFunctions.StrToIntDef(GetProvider().GetString(AppDefs.PN.ProxyPort.ToString()), 80);
                    oProxy.m_strAddress = GetProvider().GetString(AppDefs.PN.ProxyAddress.ToString());
                }
                else
                {
                    oProxy.m_strAddress     = "";
                    oProxy.m_nPort          = 0;
                }
            }
            catch (Exception e)
            {
                // On an exception, whatever oProxy holds at that point is still returned, and the
                // error is logged only when error logging is enabled.
                if (Log.IsErrorEnabled) Log.Error(LocalizedText.StringCatalog.GetString(7550) + e);
            }
            return oProxy;
        }

        private string FormatTimeLeft(ProgressData progress)
        {
            // Returns an empty string for null progress or a negative speed.
            if(null == progress)
            {
                return "";
            }

            if(progress.Speed < 0)
            {
                return "";
            }

            int nHours, nMins, nSecs;

            // Example: 3725 seconds gives 1 h, 2 min and 5 s.
            nHours  = progress.RemainingSeconds / 3600;
            nMins   = (progress.RemainingSeconds - nHours * 3600) / 60;
            nSecs   = progress.RemainingSeconds - nHours * 3600 - nMins * 60;

            StringBuilder s = new StringBuilder();

            s.Append(LocalizedText.StringCatalog.GetString(7608));
            // The speed is divided by 1000 before formatting.
            s.AppendFormat(LocalizedText.StringCatalog.GetString(7626), progress.Speed / 1000f);

            // Only the two largest nonzero units are shown: hours hide seconds, and a zero minor
            // unit is left out. When all three are zero, only the speed part is returned.
            if(nHours > 0)
            {
                s.Append(LocalizedText.StringCatalog.GetString(7656));
                s.AppendFormat(LocalizedText.StringCatalog.GetString(7696), nHours);

                if(nMins > 0)
                {
                    s.AppendFormat(LocalizedText.StringCatalog.GetString(7722), nMins);
                }
            }
            else if(nMins > 0)
            {
                s.Append(LocalizedText.StringCatalog.GetString(7746));
                s.AppendFormat(LocalizedText.StringCatalog.GetString(7786), nMins);

                if(nSecs > 0)
                {
                    s.AppendFormat(LocalizedText.StringCatalog.GetString(7808), nSecs);
                }
            }
            else if(nSecs > 0)
            {
                s.Append(LocalizedText.StringCatalog.GetString(7832));
                s.AppendFormat(LocalizedText.StringCatalog.GetString(7872), nSecs);
            }

            return s.ToString();
        }

        private ulong NextSequenceNumber()
        {
            ulong nResult = 0;

            // The lock makes the increment and the read one step, so concurrent callers get
            // distinct values, each one greater than the previous.
            lock(syncRoot)
            {
                ++sequenceNumber;
                nResult = sequenceNumber;
            }
           
            return nResult;
        }

        private YoutubeLoginData LoadLoginData(string accountName)
        {
            // Both an empty account name and a registry key that fails to open give null rather
            // than an empty object.
            if(String.IsNullOrEmpty(accountName))
            {
                return null;
            }

            string strKeyName = appRegKey + LocalizedText.StringCatalog.GetString(7894) + accountName;

            Regedit ry = new Regedit(Regedit.HKEY.HKEY_CURRENT_USER, strKeyName, false);
            if(!ry.Open(false))
            {
                return null;
            }

            YoutubeLoginData result = new YoutubeLoginData();
            // Missing registry values come back as empty strings because of the "" default.
            result.UserName = ry.GetValue(AppDefs.PN.UserName.ToString(), "");
            result.Password = ry.GetValue(AppDefs.PN.Password.ToString(), "");

            // An empty stored password skips ecdc.make and stays empty.
            if (!String.IsNullOrEmpty(result.Password))
            {
                result.Password = ecdc.make(result.Password, passwordEncryptionKey, false);
            }

            return result;
        }

        private ExtendedYoutubeLoginData LoadExtendedLoginData(string accountName)
        {
            if (String.IsNullOrEmpty(accountName))
            {
                return null;
            }

            // Same flow as LoadLoginData, but the key path uses a different catalog segment and
            // UserId is also read from the UserChannelName value.
            string strKeyName = appRegKey + LocalizedText.StringCatalog.GetString(7918) + accountName;

            Regedit ry = new Regedit(Regedit.HKEY.HKEY_CURRENT_USER, strKeyName, false);
            if (!ry.Open(false))
            {
                return null;
            }

            ExtendedYoutubeLoginData result = new ExtendedYoutubeLoginData();
            result.UserName = ry.GetValue(AppDefs.PN.UserName.ToString(), "");
            result.Password = ry.GetValue(AppDefs.PN.Password.ToString(), "");
            result.UserId   = ry.GetValue(RegistryKeys.UserChannelName.ToString(), "");

            // An empty stored password is left as is; otherwise it is passed through ecdc.make
            // with passwordEncryptionKey, just as in LoadLoginData.
            if (!String.IsNullOrEmpty(result.Password))
            {
                result.Password = ecdc.make(result.Password, passwordEncryptionKey, false);
            }

            return result;
        }
    }
}
