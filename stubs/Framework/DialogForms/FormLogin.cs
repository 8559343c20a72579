// Stand-in for the framework the program was written against: the account (login) dialog.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.YouTubeUploader;

namespace DVDVideoSoft.DialogForms
{
    public class FormLogin : LocalizableForm
    {
        private class Account
        {
            public string User, Password, Channel;
            public override string ToString() { return Channel == "" ? User : User + " (" + Channel + ")"; }
        }

        private readonly Label lblAccounts, lblUserName, lblPassword, lblChannel, lblError;
        private readonly ComboBox cmbAccounts;
        private readonly TextBox txtUserName, txtPassword, txtChannel;
        private readonly CheckBox chkRememberMe;
        private readonly Button btnOK, btnCancel;

        // The accounts after the last accepted dialog: the given ones plus the one entered.
        public static List<YoutubeLoginData> YoutubeAccounts { get; private set; }
        public static List<ExtendedYoutubeLoginData> ExtendedYoutubeAccounts { get; private set; }

        public FormLogin()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(362, 232);
            lblAccounts = Ui.Add<Label>(this, "lblAccounts", 12, 15, 115, 16);
            cmbAccounts = Ui.Add<ComboBox>(this, "cmbAccounts", 130, 12, 220, 21);
            cmbAccounts.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbAccounts.SelectedIndexChanged += delegate
            {
                Account a = cmbAccounts.SelectedItem as Account;
                if (a == null)
                    return;
                txtUserName.Text = a.User;
                txtPassword.Text = a.Password;
                txtChannel.Text = a.Channel;
            };
            lblUserName = Ui.Add<Label>(this, "lblUserName", 12, 45, 115, 16);
            txtUserName = Ui.Add<TextBox>(this, "txtUserName", 130, 42, 220, 20);
            lblPassword = Ui.Add<Label>(this, "lblPassword", 12, 75, 115, 16);
            txtPassword = Ui.Add<TextBox>(this, "txtPassword", 130, 72, 220, 20);
            txtPassword.UseSystemPasswordChar = true;
            lblChannel = Ui.Add<Label>(this, "lblChannel", 12, 105, 115, 16);
            txtChannel = Ui.Add<TextBox>(this, "txtChannel", 130, 102, 220, 20);
            chkRememberMe = Ui.Add<CheckBox>(this, "chkRememberMe", 130, 130, 220, 20);
            lblError = Ui.Add<Label>(this, "lblError", 12, 158, 338, 30);
            lblError.ForeColor = Color.Red;
            btnOK = Ui.Add<Button>(this, "btnOK", 194, 195, 75, 25);
            btnOK.Click += delegate
            {
                if (txtUserName.Text.Trim() == "" || txtPassword.Text == "")
                    lblError.Text = Texts.Get("LoginRequired");
                else
                    DialogResult = DialogResult.OK;
            };
            btnCancel = Ui.Add<Button>(this, "btnCancel", 275, 195, 75, 25);
            btnCancel.DialogResult = DialogResult.Cancel;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ApplyTexts();
        }

        // On OK the ref values hold what was entered; Cancel changes nothing. The last argument is not used.
        public static DialogResult DoDialog(List<YoutubeLoginData> accounts, List<ExtendedYoutubeLoginData> extendedAccounts,
            ref bool rememberMe, ref string userName, ref string channel, ref string password, IWin32Window owner, bool unused)
        {
            List<YoutubeLoginData> plain = new List<YoutubeLoginData>(accounts ?? new List<YoutubeLoginData>());
            List<ExtendedYoutubeLoginData> extended =
                new List<ExtendedYoutubeLoginData>(extendedAccounts ?? new List<ExtendedYoutubeLoginData>());
            using (FormLogin form = new FormLogin())
            {
                Form ownerForm = owner as Form;
                if (ownerForm != null)
                    form.Icon = ownerForm.Icon;
                foreach (YoutubeLoginData a in plain)
                    form.cmbAccounts.Items.Add(new Account { User = a.UserName, Password = a.Password ?? "", Channel = "" });
                foreach (ExtendedYoutubeLoginData a in extended)
                    form.cmbAccounts.Items.Add(new Account { User = a.UserName, Password = a.Password ?? "", Channel = a.UserId ?? "" });
                form.txtUserName.Text = userName;
                form.txtPassword.Text = password;
                form.txtChannel.Text = channel;
                form.chkRememberMe.Checked = rememberMe;
                if (form.ShowDialog(owner) != DialogResult.OK)
                    return DialogResult.Cancel;

                userName = form.txtUserName.Text.Trim();
                password = form.txtPassword.Text;
                channel = form.txtChannel.Text.Trim();
                rememberMe = form.chkRememberMe.Checked;
            }
            string name = userName;
            plain.RemoveAll(a => a.UserName == name);
            extended.RemoveAll(a => a.UserName == name);
            if (channel == "")
                plain.Add(new YoutubeLoginData { UserName = name, Password = password });
            else
                extended.Add(new ExtendedYoutubeLoginData { UserName = name, Password = password, UserId = channel });
            YoutubeAccounts = plain;
            ExtendedYoutubeAccounts = extended;
            return DialogResult.OK;
        }

        public override void SetCulture(string culture)
        {
            base.SetCulture(culture);
            ApplyTexts();
        }

        private void ApplyTexts()
        {
            Text = Texts.Get("LoginCaption");
            lblAccounts.Text = Texts.Get("LoginAccounts");
            lblUserName.Text = Texts.Get("LoginUserName");
            lblPassword.Text = Texts.Get("LoginPassword");
            lblChannel.Text = Texts.Get("LoginChannel");
            chkRememberMe.Text = Texts.Get("LoginRememberMe");
            btnOK.Text = Texts.Get("OK");
            btnCancel.Text = Texts.Get("Cancel");
            if (lblError.Text != "")
                lblError.Text = Texts.Get("LoginRequired");
        }
    }
}
