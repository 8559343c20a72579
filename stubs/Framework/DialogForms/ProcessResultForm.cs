// Stand-in for the framework the program was written against: the upload results dialog.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Utils;
using DVDVideoSoft.Utils.UploadTypes;

namespace DVDVideoSoft.DialogForms
{
    public class ProcessResultForm : LocalizableForm
    {
        private readonly string userUploadsUrl;
        private readonly Label lblMessage;
        private readonly Panel pnlResults;
        private readonly LinkLabel lnkUploads;
        private readonly Button btnOK;

        public ProcessResultForm(string userUploadsUrl, ILogWriter log)
        {
            this.userUploadsUrl = userUploadsUrl;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(520, 320);
            lblMessage = Ui.Add<Label>(this, "lblMessage", 12, 10, 496, 40);
            pnlResults = Ui.Add<Panel>(this, "pnlResults", 12, 55, 496, 200);
            pnlResults.AutoScroll = true;
            pnlResults.BorderStyle = BorderStyle.Fixed3D;
            lnkUploads = Ui.Add<LinkLabel>(this, "lnkUploads", 12, 264, 300, 16);
            lnkUploads.LinkClicked += delegate { FileUtils.ShellOpen(this.userUploadsUrl); };
            btnOK = Ui.Add<Button>(this, "btnOK", 433, 285, 75, 25);
            btnOK.DialogResult = DialogResult.OK;
            AcceptButton = CancelButton = btnOK;
            ApplyTexts();
        }

        // One row per result: file name, then the text for its result, or for a success (null text)
        // an "uploaded" text and the video's link. Rows are named lblFile<i>, lblResult<i>, lnkUrl<i>.
        public bool DoDialog(IWin32Window owner, ref List<UploadResultInfo> results, Func<UploadResult, string> resultText, string message)
        {
            lblMessage.Text = message;
            while (pnlResults.Controls.Count > 0)
                pnlResults.Controls[0].Dispose();
            int i = 0;
            foreach (UploadResultInfo r in results)
            {
                int y = 4 + i * 22;
                Ui.Add<Label>(pnlResults, "lblFile" + i, 4, y, 200, 18).Text = r.FileName;
                string text = resultText(r.Result);
                Label result = Ui.Add<Label>(pnlResults, "lblResult" + i, 208, y, 90, 18);
                result.Text = text ?? Texts.Get("ResultsUploaded");
                if (text == null && !string.IsNullOrEmpty(r.URL))
                {
                    LinkLabel link = Ui.Add<LinkLabel>(pnlResults, "lnkUrl" + i, 302, y, 170, 18);
                    link.Text = r.URL;
                    string url = r.URL;
                    link.LinkClicked += delegate { FileUtils.ShellOpen(url); };
                }
                else
                {
                    result.Width = 264;
                }
                i++;
            }
            foreach (Control c in pnlResults.Controls)
                ((Label)c).AutoEllipsis = true;
            DialogResult = DialogResult.None; // Mono keeps the last result of a reused form
            return ShowDialog(owner) == DialogResult.OK;
        }

        public override void SetCulture(string culture)
        {
            base.SetCulture(culture);
            ApplyTexts();
        }

        private void ApplyTexts()
        {
            Text = Texts.Get("ResultsCaption");
            lnkUploads.Text = Texts.Get("ResultsMyUploads");
            btnOK.Text = Texts.Get("OK");
        }
    }
}
