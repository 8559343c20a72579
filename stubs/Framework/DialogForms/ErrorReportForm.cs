// Stand-in for the framework the program was written against: the error report and shutdown warning dialogs.
using System.Drawing;
using System.Windows.Forms;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.DialogForms
{
    public class ErrorReportForm : Form
    {
        private readonly LinkLabel lnkProgramPage;

        // The program's page under the site's root, opened by the link under the message; no link
        // when null or empty.
        public string ProgramPageUrlSubstring { get; set; }

        public ErrorReportForm(string caption, string message)
        {
            Text = caption ?? Texts.Get("ErrorCaption");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(400, 150);
            Ui.Add<Label>(this, "lblMessage", 12, 12, 376, 80).Text = message;
            lnkProgramPage = Ui.Add<LinkLabel>(this, "lnkProgramPage", 12, 98, 280, 16);
            lnkProgramPage.Text = Texts.Get("ErrorProgramPage");
            lnkProgramPage.LinkClicked += delegate { FileUtils.ShellOpen(LocaleUtils.FormatDvsStringWithCultureName(DvsUrls.CompanyRootUrlLangTemplate, false, 0) + ProgramPageUrlSubstring); };
            Button ok = Ui.Add<Button>(this, "btnOK", 313, 115, 75, 25);
            ok.Text = Texts.Get("OK");
            ok.DialogResult = DialogResult.OK;
            AcceptButton = CancelButton = ok;
        }

        public DialogResult ShowModal(IWin32Window owner)
        {
            lnkProgramPage.Visible = !string.IsNullOrEmpty(ProgramPageUrlSubstring);
            return ShowDialog(owner);
        }
    }

    public class ShutDownWarningForm : Form
    {
        private readonly Form owner;

        public ShutDownWarningForm(Form owner)
        {
            this.owner = owner;
            Text = Texts.Get("ShutDownCaption");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 110);
            Ui.Add<Label>(this, "lblMessage", 12, 12, 336, 50).Text = Texts.Get("ShutDownText");
            Button ok = Ui.Add<Button>(this, "btnOK", 192, 75, 75, 25);
            ok.Text = Texts.Get("OK");
            ok.DialogResult = DialogResult.OK;
            Button cancel = Ui.Add<Button>(this, "btnCancel", 273, 75, 75, 25);
            cancel.Text = Texts.Get("Cancel");
            cancel.DialogResult = DialogResult.Cancel;
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public DialogResult ShowModal() { return ShowDialog(owner); }
    }
}
