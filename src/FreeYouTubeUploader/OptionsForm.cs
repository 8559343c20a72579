/*
 * Loads stored options into the dialog's controls and writes them back. It hands its language,
 * theme and log-level combos to OptionsFormBase through three overrides. DoSetControlValues copies
 * values from provider into the controls, and RememberControlValues writes them back. The proxy
 * mode is stored as the proxy combo's index, taken from the order FillProxyCombo adds its three
 * items; only index 2 enables the address, port and credential boxes. The upload speed limit does
 * not go through provider: Shown copies mMaxUploadSpeed into its text box and FormClosed parses
 * the box back into it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Utils;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Resources;

namespace FreeYouTubeUploader
{
    //Implements the options form.

    public partial class OptionsForm : OptionsFormBase
    {
        public OptionsForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The language, theme and log-level overrides each return the designer's combo for the
        /// base class to work with.
        /// </summary>
        protected override ComboBox GetLanguageCombo()
        {
            return this.cmbLanguage;
        }

        protected override ComboBox GetThemeCombo()
        {
            return this.cmbTheme;
        }

        protected override ComboBox GetLogLevelCombo()
        {
            return this.cmbLogLevel;
        }

        /*
         Sets form values from the provider.
         */
        protected override void DoSetControlValues()
        {
            //Language
            string sCurCulture = provider.GetString(Defs.PN.CurrentCulture.ToString());
            // Stays -1 if no item's Value matches the stored culture, which leaves the language
            // combo with nothing selected.
            int iSelCulture = -1;
            int i;
            for (i = 0; i < this.cmbLanguage.Items.Count; i++)
            {
                if (((ComboBoxItem<String>)this.cmbLanguage.Items[i]).Value == sCurCulture)
                {
                    iSelCulture = i;
                    break;
                }
            }

            if (this.cmbLanguage.SelectedIndex != iSelCulture)
            {
                // The handler is detached while the stored culture is selected, so loading it
                // doesn't run the change handler as if the user had picked a language. It is
                // reattached right after.
                this.cmbLanguage.SelectedIndexChanged -= this.cmbLanguage_SelectedIndexChanged;
                this.cmbLanguage.SelectedIndex = iSelCulture;
                this.cmbLanguage.SelectedIndexChanged += this.cmbLanguage_SelectedIndexChanged;
            }

            this.chkShutDown.Checked = provider.Get(Defs.PN.ShutDown.ToString(), false);

            //Log level
            this.cmbLogLevel.SelectedIndex = this.GetComboIndexByLogLevel(provider.Get<int>(Defs.PN.LogLevel.ToString(), 0));

            //proxy server
            this.FillProxyCombo();
            // Clamped to the combo's range, so a stored 5 or -1 selects index 0.
            int nUseProxy = provider.Get<int>(Defs.PN.UseProxy.ToString(), 0);
            this.cmbProxy.SelectedIndex = (nUseProxy >= 0
                                           && nUseProxy < this.cmbProxy.Items.Count)
                                              ? nUseProxy
                                              : 0;
            this.txtProxyAddress.Text = provider.Get<string>(Defs.PN.ProxyAddress.ToString());
            int nProxyPort = provider.Get<int>(Defs.PN.ProxyPort.ToString());
            // A stored port of 0 shows as an empty box. RememberControlValues turns an empty box
            // back into 0.
            this.txtProxyPort.Text = nProxyPort != 0 ? nProxyPort.ToString() : "";
            this.txtProxyUserName.Text = provider.Get<string>(Defs.PN.ProxyUserName.ToString());
            this.txtProxyPassword.Text = provider.Get<string>(Defs.PN.ProxyPassword.ToString());

            // Must come after the proxy selection above, because which boxes are enabled depends
            // on the selected index.
            this.EnableProxyControls();

            this.PopulateDocLinks();
        }

        /*
         This method must be public.
         */
        public override void RememberControlValues()
        {
            //Language
            provider.Set(Defs.PN.CurrentCulture.ToString(), this.GetCultureFromCombo());

            provider.Set(Defs.PN.ShutDown.ToString(), this.chkShutDown.Checked);

            //Theme
            provider.Set(Defs.PN.CurrentTheme.ToString(), this.GetThemeFromCombo());

            provider.Set(Defs.PN.LogLevel.ToString(), this.GetLogLevelFromCombo());

            // The mode picked in the combo: a manual one (2) needs a valid address.
            int nUseProxy = this.cmbProxy.SelectedIndex;

            //Validate proxy address if it is specified
            if (nUseProxy == 2
                && !FormattingFunctions.IsProxyNameValid(this.txtProxyAddress.Text))
            {
                // Manual mode with an invalid address falls back to index 0, in both the setting
                // and the combo, and the port box is cleared.
                provider.Set(Defs.PN.UseProxy.ToString(), 0);
                this.cmbProxy.SelectedIndex = 0;
                this.txtProxyPort.Text = "";
            }

            provider.Set(Defs.PN.UseProxy.ToString(), this.cmbProxy.SelectedIndex);

            // With an empty address box, the stored address, port, user name and password keep
            // their previous values.
            if (String.IsNullOrEmpty(this.txtProxyAddress.Text))
                return;

            provider.Set(Defs.PN.ProxyAddress.ToString(), this.txtProxyAddress.Text);

            int nProxyPort;
            // A failed parse leaves nProxyPort at 0, so "80a" or an empty box stores 0.
            int.TryParse(this.txtProxyPort.Text, out nProxyPort);
            provider.Set(Defs.PN.ProxyPort.ToString(), nProxyPort);
            provider.Set(Defs.PN.ProxyUserName.ToString(), this.txtProxyUserName.Text);
            provider.Set(Defs.PN.ProxyPassword.ToString(), this.txtProxyPassword.Text);
        }

        private void btnCheckUpdates_Click(object sender, EventArgs e)
        {
            this.OnCheckUpdatesClick();
        }

        private void OptionsForm_Shown(object sender, EventArgs e)
        {
            this.txtMaxUploadSpeed.Text = this.mMaxUploadSpeed > 0
                                               ? this.mMaxUploadSpeed.ToString()
                                               : "";
        }

        private void FillProxyCombo()
        {
            // Keeps the current selection across the refill. When nothing is selected yet (-1), it
            // starts from the stored UseProxy value.
            int nUseProxy = this.cmbProxy.SelectedIndex;
            if (nUseProxy == -1)
                nUseProxy = provider.Get<int>(Defs.PN.UseProxy.ToString(), 0);

            // Items are rebuilt in a fixed order, and each item's index is the mode value that
            // gets stored. Reordering the items changes what stored values mean.
            this.cmbProxy.Items.Clear();

            this.cmbProxy.Items.Add(CommonData.NoProxy);
            this.cmbProxy.Items.Add(CommonData.SystemProxy);
            this.cmbProxy.Items.Add(CommonData.ManualProxy);

            this.cmbProxy.SelectedIndex = (nUseProxy >= 0
                                           && nUseProxy < this.cmbProxy.Items.Count)
                                              ? nUseProxy
                                              : 0;
        }

        private void PopulateDocLinks()
        {
            this.llbWebLinks.Links.Clear();

            string sRootUrl = LocaleUtils.FormatDvsStringWithCultureName(DvsUrls.CompanyRootUrlLangTemplate, false, 0);
            // The catalog string is appended only when the root URL doesn't already end in '/',
            // before the guides part is joined on.
            if (sRootUrl[sRootUrl.Length - 1] != '/')
                sRootUrl = sRootUrl + LocalizedText.StringCatalog.GetString(342);

            string sGuidesUrl = sRootUrl + DvsUrls.GuidesUrlPart + LocalizedText.StringCatalog.GetString(348);
            // The full URL is kept as LinkData, and llbWebLinks_LinkClicked passes it to
            // ShellOpen.
            this.llbWebLinks.Links.Add(0, sGuidesUrl.Length, sGuidesUrl);
        }

        private void llbWebLinks_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            FileUtils.ShellOpen(e.Link.LinkData as string);
        }


        /// <summary>
        /// Holds the speed limit outside provider. 0 shows as an empty box.
        /// </summary>
        private float mMaxUploadSpeed = 0.0f;

        private void btnOpenLogDir_Click(object sender, EventArgs e)
        {
            string sAppDataDir;

            sAppDataDir = FileUtils.GetDvsPath(DVDVideoSoft.Utils.FileUtils.DvsFolderType.AppData, Defs.AppName);

            // Creates the folder if it is missing, so it can be opened before anything has been
            // written there. Does nothing if the folder exists.
            Directory.CreateDirectory(sAppDataDir);

            FileUtils.OpenDirectory(sAppDataDir);
        }

        private void EnableProxyControls()
        {
            bool bEnable;

            // Only the manual mode, index 2, enables the address, port and credential boxes.
            bEnable = (this.cmbProxy.SelectedIndex == 2);

            this.lblProxyAddress.Enabled = bEnable;
            this.txtProxyAddress.Enabled = bEnable;
            this.lblProxyPort.Enabled = bEnable;
            this.txtProxyPort.Enabled = bEnable;
            this.lblProxyName.Enabled = bEnable;
            this.txtProxyUserName.Enabled = bEnable;
            this.lblProxyPassword.Enabled = bEnable;
            this.txtProxyPassword.Enabled = bEnable;
        }

        private void cmbProxy_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.EnableProxyControls();
        }

        public override void SetCulture(string culture)
        {
            base.SetCulture(culture);

            // After the base switches culture, the proxy combo's items are rebuilt while the
            // selected index is kept.
            this.FillProxyCombo();
        }

        private void OptionsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            String sSpeed = this.txtMaxUploadSpeed.Text;
            // An empty box resets the limit to 0.
            if (String.IsNullOrEmpty(sSpeed))
            {
                this.mMaxUploadSpeed = 0.0f;
                return;
            }

            try
            {
                // Double.Parse follows the current culture. Text that fails to parse, or that
                // falls outside [0, 1e9), leaves mMaxUploadSpeed at its previous value. For
                // example, "abc" or "-5" keep the old value, while "2.5" stores 2.5.
                double fSpeed = Double.Parse(sSpeed);
                if (fSpeed >= 0 && fSpeed < 1000000000) //1GBy/sec
                {
                    this.mMaxUploadSpeed = (float)fSpeed;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Because Shown reads this value and FormClosed overwrites it, set it before showing the
        /// form and read it after the form closes.
        /// </summary>
        public float MaxUploadSpeed
        {
            get { return this.mMaxUploadSpeed; }
            set { this.mMaxUploadSpeed = value; }
        }
    }
}
