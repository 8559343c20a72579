// Stand-in for the framework the program was written against: the modal progress window.
using System;
using System.Drawing;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;

namespace DVDVideoSoft.DialogForms
{
    public class FormProgress : LocalizableForm, IProgressDlg, IProgressDetailsReceiver
    {
        public delegate void StopProgressHandler();

        private readonly StopProgressHandler stop;
        private readonly Form owner;
        private readonly Label lblFile, lblTotal, lblDetails;
        private readonly ProgressBar pbFile, pbTotal;
        private readonly ListView lvProcess;
        private readonly Button btnStop;
        private volatile bool ready;
        private string captionBase;
        private int percent;
        private bool showInCaption, showDetails = true;
        private ProgressDisplayMode mode = ProgressDisplayMode.ProgressDetailed;

        public FormProgress(StopProgressHandler stop, Form owner)
        {
            this.stop = stop;
            this.owner = owner;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            lblFile = Ui.Add<Label>(this, "lblFile", 12, 10, 392, 16);
            pbFile = Ui.Add<ProgressBar>(this, "pbFile", 12, 28, 392, 18);
            lblTotal = Ui.Add<Label>(this, "lblTotal", 12, 0, 392, 16);
            pbTotal = Ui.Add<ProgressBar>(this, "pbTotal", 12, 0, 392, 18);
            lvProcess = Ui.Add<ListView>(this, "lvProcess", 12, 0, 392, 90);
            lvProcess.View = View.Details;
            lvProcess.HeaderStyle = ColumnHeaderStyle.None;
            lvProcess.Columns.Add("", 370);
            lblDetails = Ui.Add<Label>(this, "lblDetails", 12, 0, 392, 16);
            btnStop = Ui.Add<Button>(this, "btnStop", 329, 0, 75, 25);
            btnStop.Click += delegate { btnStop.Enabled = false; stop(); };
            CancelButton = btnStop;
            btnStop.DialogResult = DialogResult.None; // Mono's CancelButton setter gives it Cancel, which closed the window at once
            ApplyTexts();
            Relayout();
        }

        public bool Ready { get { return ready; } }

        public ProgressDisplayMode DisplayMode
        {
            get { return mode; }
            set { mode = value; OnUi(Relayout); }
        }

        public bool ShowProgressInCaption
        {
            get { return showInCaption; }
            set { showInCaption = value; OnUi(UpdateCaption); }
        }

        public bool ShowProgressDetails
        {
            get { return showDetails; }
            set { showDetails = value; OnUi(Relayout); }
        }

        // Places the window at x, y when useXY is set, else by the given start position.
        public void SetPosition(bool useXY, FormStartPosition position, int x, int y)
        {
            StartPosition = useXY ? FormStartPosition.Manual : position;
            if (useXY)
                Location = new Point(x, y);
        }

        public void SetCaptionBase(string caption, bool apply)
        {
            captionBase = caption;
            if (apply)
                OnUi(UpdateCaption);
        }

        // Shows the window modally (over parent, or the owner given at construction) until
        // HideAndClear closes it. The second argument is not used.
        public void ShowProgressForm(Form parent, bool unused)
        {
            Clear();
            btnStop.Enabled = true;
            ShowDialog(parent ?? owner);
        }

        public void HideAndClear()
        {
            OnUi(delegate
            {
                ready = false;
                Clear();
                if (Visible)
                    DialogResult = DialogResult.OK;
            });
        }

        public void SetProgress(int value) { OnUi(delegate { pbFile.Value = Clamp(value); }); }

        // A negative value (unknown total) leaves the bar as it is.
        public void SetTotalProgress(int value)
        {
            if (value < 0)
                return;
            OnUi(delegate
            {
                pbTotal.Value = percent = Clamp(value);
                UpdateCaption();
            });
        }

        public void AddProcessString(ProcessingString line, bool replaceLast = false)
        {
            OnUi(delegate
            {
                if (replaceLast && lvProcess.Items.Count > 0)
                    lvProcess.Items.RemoveAt(lvProcess.Items.Count - 1);
                ListViewItem item = lvProcess.Items.Add(line.Text);
                item.ForeColor = line.Color;
                item.EnsureVisible();
            });
        }

        public void RemoveLastProcessString()
        {
            OnUi(delegate
            {
                if (lvProcess.Items.Count > 0)
                    lvProcess.Items.RemoveAt(lvProcess.Items.Count - 1);
            });
        }

        public Color GetColor(ProgressColorKind kind) { return Color.RoyalBlue; }

        public void UpdateProgressDetails(string details, object parameter) { OnUi(delegate { lblDetails.Text = details; }); }

        public override void SetCulture(string culture)
        {
            base.SetCulture(culture);
            ApplyTexts();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            ready = true;
        }

        private void OnUi(Action action)
        {
            if (InvokeRequired)
                BeginInvoke(action);
            else
                action();
        }

        private static int Clamp(int value) { return Math.Max(0, Math.Min(100, value)); }

        private void Clear()
        {
            pbFile.Value = pbTotal.Value = percent = 0;
            lvProcess.Items.Clear();
            lblDetails.Text = "";
            UpdateCaption();
        }

        private void ApplyTexts()
        {
            lblFile.Text = Texts.Get("ProgressFile");
            lblTotal.Text = Texts.Get("ProgressTotal");
            btnStop.Text = Texts.Get("Stop");
            UpdateCaption();
        }

        private void UpdateCaption()
        {
            string caption = captionBase ?? Texts.Get("ProgressCaption");
            Text = showInCaption ? percent + "% - " + caption : caption;
        }

        // Simple mode shows the file bar only; the total bar and the details line take room only when shown.
        private void Relayout()
        {
            bool detailed = mode == ProgressDisplayMode.ProgressDetailed;
            lblTotal.Visible = pbTotal.Visible = detailed;
            lblDetails.Visible = showDetails;
            int y = 54;
            if (detailed)
            {
                lblTotal.Top = y;
                pbTotal.Top = y + 18;
                y += 44;
            }
            lvProcess.Top = y;
            y += 96;
            if (showDetails)
            {
                lblDetails.Top = y;
                y += 20;
            }
            btnStop.Top = y;
            ClientSize = new Size(416, y + 35);
        }
    }
}
