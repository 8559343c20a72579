using System;
using System.ComponentModel;
using System.Windows.Forms;
using DVDVideoSoft.Controls;
using DVDVideoSoft.DialogForms;

namespace FreeYouTubeUploader
{
    public partial class OptionsForm
    {
        private System.ComponentModel.IContainer components;
        private Button btnOK;
        private Button btnCheckUpdates;
        private ComboBox cmbLanguage;
        private ComboBox cmbTheme;
        private TabControl tabControl;
        private TabPage tabGeneral;
        private Label lblSeparator;
        private CheckBox chkShutDown;
        private Button btnOpenLogDir;
        private ComboBox cmbLogLevel;
        private Label lblLogLevel;
        private Label lblTheme;
        private Label lblLanguage;
        private TabPage tabProxy;
        private Label lblProxyPassword;
        private Label lblProxyName;
        private TextBox txtProxyPassword;
        private TextBox txtProxyUserName;
        private Label lblProxyPort;
        private TextBox txtProxyAddress;
        private TextBox txtProxyPort;
        private Label lblProxyAddress;
        private Button btnCancel;
        private ComboBox cmbProxy;
        private LinkLabel llbWebLinks;
        private TextBox txtMaxUploadSpeed;
        private Label lblMaxUploadSpeed;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsForm));
            this.btnOK = new System.Windows.Forms.Button();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.txtMaxUploadSpeed = new System.Windows.Forms.TextBox();
            this.lblMaxUploadSpeed = new System.Windows.Forms.Label();
            this.lblSeparator = new System.Windows.Forms.Label();
            this.chkShutDown = new System.Windows.Forms.CheckBox();
            this.btnOpenLogDir = new System.Windows.Forms.Button();
            this.cmbLogLevel = new System.Windows.Forms.ComboBox();
            this.lblLogLevel = new System.Windows.Forms.Label();
            this.cmbTheme = new System.Windows.Forms.ComboBox();
            this.lblTheme = new System.Windows.Forms.Label();
            this.cmbLanguage = new System.Windows.Forms.ComboBox();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.btnCheckUpdates = new System.Windows.Forms.Button();
            this.tabProxy = new System.Windows.Forms.TabPage();
            this.llbWebLinks = new System.Windows.Forms.LinkLabel();
            this.cmbProxy = new System.Windows.Forms.ComboBox();
            this.lblProxyPassword = new System.Windows.Forms.Label();
            this.lblProxyName = new System.Windows.Forms.Label();
            this.txtProxyPassword = new System.Windows.Forms.TextBox();
            this.txtProxyUserName = new System.Windows.Forms.TextBox();
            this.lblProxyPort = new System.Windows.Forms.Label();
            this.txtProxyAddress = new System.Windows.Forms.TextBox();
            this.txtProxyPort = new System.Windows.Forms.TextBox();
            this.lblProxyAddress = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.tabProxy.SuspendLayout();
            this.SuspendLayout();

            // btnOK
            //
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;

            // tabControl
            //
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this.tabGeneral);
            this.tabControl.Controls.Add(this.tabProxy);
            this.tabControl.HotTrack = true;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;

            // tabGeneral
            //
            this.tabGeneral.BackColor = System.Drawing.Color.Transparent;
            this.tabGeneral.Controls.Add(this.txtMaxUploadSpeed);
            this.tabGeneral.Controls.Add(this.lblMaxUploadSpeed);
            this.tabGeneral.Controls.Add(this.lblSeparator);
            this.tabGeneral.Controls.Add(this.chkShutDown);
            this.tabGeneral.Controls.Add(this.btnOpenLogDir);
            this.tabGeneral.Controls.Add(this.cmbLogLevel);
            this.tabGeneral.Controls.Add(this.lblLogLevel);
            this.tabGeneral.Controls.Add(this.cmbTheme);
            this.tabGeneral.Controls.Add(this.lblTheme);
            this.tabGeneral.Controls.Add(this.cmbLanguage);
            this.tabGeneral.Controls.Add(this.lblLanguage);
            this.tabGeneral.Controls.Add(this.btnCheckUpdates);
            resources.ApplyResources(this.tabGeneral, "tabGeneral");
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.UseVisualStyleBackColor = true;

            // txtMaxUploadSpeed
            //
            resources.ApplyResources(this.txtMaxUploadSpeed, "uk7Ac6E4p");
            this.txtMaxUploadSpeed.Name = "uk7Ac6E4p";

            // lblMaxUploadSpeed
            //
            resources.ApplyResources(this.lblMaxUploadSpeed, "kosTv46IM");
            this.lblMaxUploadSpeed.Name = "kosTv46IM";

            // lblSeparator
            //
            this.lblSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.lblSeparator, "UKFalromn");
            this.lblSeparator.Name = "UKFalromn";

            // chkShutDown
            //
            resources.ApplyResources(this.chkShutDown, "SLDgov28D");
            this.chkShutDown.Name = "SLDgov28D";
            this.chkShutDown.UseVisualStyleBackColor = true;

            // btnOpenLogDir
            //
            resources.ApplyResources(this.btnOpenLogDir, "JcpZr9NAw");
            this.btnOpenLogDir.Name = "JcpZr9NAw";
            this.btnOpenLogDir.UseVisualStyleBackColor = true;
            this.btnOpenLogDir.Click += new System.EventHandler(this.btnOpenLogDir_Click);

            // cmbLogLevel
            //
            this.cmbLogLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLogLevel.FormattingEnabled = true;
            resources.ApplyResources(this.cmbLogLevel, "HlgO8lf6V");
            this.cmbLogLevel.Name = "HlgO8lf6V";

            // lblLogLevel
            //
            resources.ApplyResources(this.lblLogLevel, "LxkrwOCwW");
            this.lblLogLevel.Name = "LxkrwOCwW";

            // cmbTheme
            //
            this.cmbTheme.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTheme.FormattingEnabled = true;
            resources.ApplyResources(this.cmbTheme, "cmbTheme");
            this.cmbTheme.Name = "cmbTheme";

            // lblTheme
            //
            resources.ApplyResources(this.lblTheme, "ySkcjxyEK");
            this.lblTheme.Name = "ySkcjxyEK";

            // cmbLanguage
            //
            this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLanguage.FormattingEnabled = true;
            resources.ApplyResources(this.cmbLanguage, "cmbLanguage");
            this.cmbLanguage.Name = "cmbLanguage";

            // lblLanguage
            //
            resources.ApplyResources(this.lblLanguage, "hKy50u8YU");
            this.lblLanguage.Name = "hKy50u8YU";

            // btnCheckUpdates
            //
            resources.ApplyResources(this.btnCheckUpdates, "yhVGfCmbu");
            this.btnCheckUpdates.Name = "yhVGfCmbu";
            this.btnCheckUpdates.UseVisualStyleBackColor = true;
            this.btnCheckUpdates.Click += new System.EventHandler(this.btnCheckUpdates_Click);

            // tabProxy
            //
            this.tabProxy.Controls.Add(this.llbWebLinks);
            this.tabProxy.Controls.Add(this.cmbProxy);
            this.tabProxy.Controls.Add(this.lblProxyPassword);
            this.tabProxy.Controls.Add(this.lblProxyName);
            this.tabProxy.Controls.Add(this.txtProxyPassword);
            this.tabProxy.Controls.Add(this.txtProxyUserName);
            this.tabProxy.Controls.Add(this.lblProxyPort);
            this.tabProxy.Controls.Add(this.txtProxyAddress);
            this.tabProxy.Controls.Add(this.txtProxyPort);
            this.tabProxy.Controls.Add(this.lblProxyAddress);
            resources.ApplyResources(this.tabProxy, "tabProxy");
            this.tabProxy.Name = "tabProxy";
            this.tabProxy.UseVisualStyleBackColor = true;

            // llbWebLinks
            //
            resources.ApplyResources(this.llbWebLinks, "n4yNjOiiF");
            this.llbWebLinks.Name = "n4yNjOiiF";
            this.llbWebLinks.TabStop = true;
            this.llbWebLinks.UseCompatibleTextRendering = true;
            this.llbWebLinks.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbWebLinks_LinkClicked);

            // cmbProxy
            //
            this.cmbProxy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProxy.FormattingEnabled = true;
            resources.ApplyResources(this.cmbProxy, "QKbXFopxE");
            this.cmbProxy.Name = "QKbXFopxE";
            this.cmbProxy.SelectedIndexChanged += new System.EventHandler(this.cmbProxy_SelectedIndexChanged);

            // lblProxyPassword
            //
            resources.ApplyResources(this.lblProxyPassword, "DEx0Z1j7N");
            this.lblProxyPassword.Name = "DEx0Z1j7N";

            // lblProxyName
            //
            resources.ApplyResources(this.lblProxyName, "fgg9YDlge");
            this.lblProxyName.Name = "fgg9YDlge";

            // txtProxyPassword
            //
            resources.ApplyResources(this.txtProxyPassword, "S0WmvQw2D");
            this.txtProxyPassword.Name = "S0WmvQw2D";

            // txtProxyUserName
            //
            resources.ApplyResources(this.txtProxyUserName, "e0LbqkiMe");
            this.txtProxyUserName.Name = "e0LbqkiMe";

            // lblProxyPort
            //
            resources.ApplyResources(this.lblProxyPort, "hIbnJpNRL");
            this.lblProxyPort.Name = "hIbnJpNRL";

            // txtProxyAddress
            //
            resources.ApplyResources(this.txtProxyAddress, "p8uRMVrd6");
            this.txtProxyAddress.Name = "p8uRMVrd6";

            // txtProxyPort
            //
            resources.ApplyResources(this.txtProxyPort, "m6oK9fhu5");
            this.txtProxyPort.Name = "m6oK9fhu5";

            // lblProxyAddress
            //
            resources.ApplyResources(this.lblProxyAddress, "NtvPdQYrf");
            this.lblProxyAddress.Name = "NtvPdQYrf";

            // btnCancel
            //
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;

            // OptionsForm
            //
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Name = "OptionsForm";
            this.ShowInTaskbar = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OptionsForm_FormClosed);
            this.Shown += new System.EventHandler(this.OptionsForm_Shown);
            this.tabControl.ResumeLayout(false);
            this.tabGeneral.ResumeLayout(false);
            this.tabGeneral.PerformLayout();
            this.tabProxy.ResumeLayout(false);
            this.tabProxy.PerformLayout();
            this.ResumeLayout(false);

        }

    }
}
