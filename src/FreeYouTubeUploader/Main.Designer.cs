namespace FreeYouTubeUploader
{
    partial class Main
    {

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
			this.fileListMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.addFilesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.selectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.removeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.clearListMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.exportListMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.importListMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.noOpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.restartMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fileListView = new DVDVideoSoft.Controls.SkinListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.tagsBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.descriptionBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.titleBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.optionsButton = new System.Windows.Forms.Button();
			this.themeDetailLabel = new System.Windows.Forms.Label();
			this.privacyBox = new System.Windows.Forms.ComboBox();
			this.addCommentsBox = new System.Windows.Forms.ComboBox();
			this.commentRatingBox = new System.Windows.Forms.ComboBox();
			this.categoryBox = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.themeValueLabel = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.loginButton = new System.Windows.Forms.Button();
			this.moveUpButton = new System.Windows.Forms.Button();
			this.removeButton = new System.Windows.Forms.Button();
			this.moveDownButton = new System.Windows.Forms.Button();
			this.uploadButton = new System.Windows.Forms.Button();
			this.addFilesButton = new System.Windows.Forms.Button();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.inputFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.pollTimer = new System.Windows.Forms.Timer(this.components);
			this.secondaryTimer = new System.Windows.Forms.Timer(this.components);
			this.fileListMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// fileListMenu
			// 
			this.fileListMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addFilesMenuItem,
            this.menuSeparator1,
            this.selectAllMenuItem,
            this.removeMenuItem,
            this.clearListMenuItem,
            this.menuSeparator2,
            this.exportListMenuItem,
            this.importListMenuItem,
            this.noOpMenuItem,
            this.restartMenuItem});
			this.fileListMenu.Name = "eCVGNUinR";
			resources.ApplyResources(this.fileListMenu, "eCVGNUinR");
			this.fileListMenu.Opening += new System.ComponentModel.CancelEventHandler(this.OnItemsMenuOpening);
			// 
			// addFilesMenuItem
			// 
			this.addFilesMenuItem.Name = "WZWY5OFUUh";
			resources.ApplyResources(this.addFilesMenuItem, "WZWY5OFUUh");
			this.addFilesMenuItem.Click += new System.EventHandler(this.HandleAddFiles);
			// 
			// menuSeparator1
			// 
			this.menuSeparator1.Name = "TYKYfYDUkN";
			resources.ApplyResources(this.menuSeparator1, "TYKYfYDUkN");
			// 
			// selectAllMenuItem
			// 
			this.selectAllMenuItem.Name = "RMyYTtUf6B";
			resources.ApplyResources(this.selectAllMenuItem, "RMyYTtUf6B");
			this.selectAllMenuItem.Click += new System.EventHandler(this.OnSelectAllClicked);
			// 
			// removeMenuItem
			// 
			this.removeMenuItem.Name = "QyiY0eKf9y";
			resources.ApplyResources(this.removeMenuItem, "QyiY0eKf9y");
			this.removeMenuItem.Click += new System.EventHandler(this.OnRemoveSelectedClick);
			// 
			// clearListMenuItem
			// 
			this.clearListMenuItem.Name = "vsyY9vVGeA";
			resources.ApplyResources(this.clearListMenuItem, "vsyY9vVGeA");
			this.clearListMenuItem.Click += new System.EventHandler(this.OnClearListClicked);
			// 
			// menuSeparator2
			// 
			this.menuSeparator2.Name = "H9tYGsyy6A";
			resources.ApplyResources(this.menuSeparator2, "H9tYGsyy6A");
			// 
			// exportListMenuItem
			// 
			this.exportListMenuItem.Name = "Dx3YmP55Rh";
			resources.ApplyResources(this.exportListMenuItem, "Dx3YmP55Rh");
			this.exportListMenuItem.Click += new System.EventHandler(this.ExportListToFile);
			// 
			// importListMenuItem
			// 
			this.importListMenuItem.Name = "Um7YbuvSMi";
			resources.ApplyResources(this.importListMenuItem, "Um7YbuvSMi");
			this.importListMenuItem.Click += new System.EventHandler(this.OnImportListClicked);
			// 
			// noOpMenuItem
			// 
			this.noOpMenuItem.Name = "V0fY1HGNaE";
			resources.ApplyResources(this.noOpMenuItem, "V0fY1HGNaE");
			this.noOpMenuItem.Click += new System.EventHandler(this.OnNoOpClicked);
			// 
			// restartMenuItem
			// 
			this.restartMenuItem.Name = "wnUY6iWiPJ";
			resources.ApplyResources(this.restartMenuItem, "wnUY6iWiPJ");
			this.restartMenuItem.Click += new System.EventHandler(this.OnRestartClicked);
			// 
			// fileListView
			// 
			this.fileListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
			this.fileListView.ContextMenuStrip = this.fileListMenu;
			this.fileListView.DrawBackgroundImage = true;
			resources.ApplyResources(this.fileListView, "n8mYXZ820g");
			this.fileListView.FullRowSelect = true;
			this.fileListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.fileListView.HideSelection = false;
			this.fileListView.Name = "n8mYXZ820g";
			this.fileListView.UseCompatibleStateImageBehavior = false;
			this.fileListView.View = System.Windows.Forms.View.Details;
			this.fileListView.SelectedIndexChanged += new System.EventHandler(this.RefreshFileListView);
			this.fileListView.Enter += new System.EventHandler(this.OnRefreshRequested);
			this.fileListView.Leave += new System.EventHandler(this.UpdateButtonState);
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "S4YYNjH73E");
			// 
			// tagsBox
			// 
			resources.ApplyResources(this.tagsBox, "xrfYSVwcvU");
			this.tagsBox.Name = "xrfYSVwcvU";
			this.tagsBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnTagsKeyPress);
			this.tagsBox.Leave += new System.EventHandler(this.OnTagsChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "ywjYjUUwLX");
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Name = "ywjYjUUwLX";
			// 
			// descriptionBox
			// 
			resources.ApplyResources(this.descriptionBox, "o02Yi4Wica");
			this.descriptionBox.Name = "o02Yi4Wica";
			this.descriptionBox.Leave += new System.EventHandler(this.OnDescriptionChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "DXcYvnXbA6");
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Name = "DXcYvnXbA6";
			// 
			// titleBox
			// 
			resources.ApplyResources(this.titleBox, "eqjYUoS5sH");
			this.titleBox.Name = "eqjYUoS5sH";
			this.titleBox.Leave += new System.EventHandler(this.OnTitleChanged);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "SofYOQWcLc");
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Name = "SofYOQWcLc";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "MpDYIqTXyS");
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Name = "MpDYIqTXyS";
			// 
			// optionsButton
			// 
			resources.ApplyResources(this.optionsButton, "CkkYWvms9G");
			this.optionsButton.Name = "CkkYWvms9G";
			this.optionsButton.Click += new System.EventHandler(this.OnOptionsClicked);
			// 
			// themeDetailLabel
			// 
			this.themeDetailLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.themeDetailLabel, "U04Yu6Jvc3");
			this.themeDetailLabel.Name = "U04Yu6Jvc3";
			// 
			// privacyBox
			// 
			this.privacyBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.privacyBox.FormattingEnabled = true;
			this.privacyBox.Items.AddRange(new object[] {
            resources.GetString("Fn4YraIrxB.Items"),
            resources.GetString("Fn4YraIrxB.Items1"),
            resources.GetString("Fn4YraIrxB.Items2")});
			resources.ApplyResources(this.privacyBox, "Fn4YraIrxB");
			this.privacyBox.Name = "Fn4YraIrxB";
			this.privacyBox.Leave += new System.EventHandler(this.OnListingChanged);
			// 
			// addCommentsBox
			// 
			this.addCommentsBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.addCommentsBox.FormattingEnabled = true;
			this.addCommentsBox.Items.AddRange(new object[] {
            resources.GetString("mmIYV07fbL.Items"),
            resources.GetString("mmIYV07fbL.Items1"),
            resources.GetString("mmIYV07fbL.Items2")});
			resources.ApplyResources(this.addCommentsBox, "mmIYV07fbL");
			this.addCommentsBox.Name = "mmIYV07fbL";
			this.addCommentsBox.Leave += new System.EventHandler(this.OnCommentsChanged);
			// 
			// commentRatingBox
			// 
			this.commentRatingBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.commentRatingBox.FormattingEnabled = true;
			this.commentRatingBox.Items.AddRange(new object[] {
            resources.GetString("euEYBl8ZZ6.Items"),
            resources.GetString("euEYBl8ZZ6.Items1")});
			resources.ApplyResources(this.commentRatingBox, "euEYBl8ZZ6");
			this.commentRatingBox.Name = "euEYBl8ZZ6";
			this.commentRatingBox.Leave += new System.EventHandler(this.OnRatingChanged);
			// 
			// categoryBox
			// 
			this.categoryBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.categoryBox.FormattingEnabled = true;
			resources.ApplyResources(this.categoryBox, "OlEYpXeqW2");
			this.categoryBox.Name = "OlEYpXeqW2";
			this.categoryBox.Leave += new System.EventHandler(this.OnCategoryChanged);
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "aNMYwTe0FK");
			this.label5.BackColor = System.Drawing.Color.Transparent;
			this.label5.Name = "aNMYwTe0FK";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "CuVY2ChU1V");
			this.label6.BackColor = System.Drawing.Color.Transparent;
			this.label6.Name = "CuVY2ChU1V";
			// 
			// themeValueLabel
			// 
			this.themeValueLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.themeValueLabel, "NpWYFEMYnu");
			this.themeValueLabel.Name = "NpWYFEMYnu";
			// 
			// label7
			// 
			this.label7.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label7, "MaTYyCcrVF");
			this.label7.Name = "MaTYyCcrVF";
			// 
			// loginButton
			// 
			resources.ApplyResources(this.loginButton, "a9RYoRtm9v");
			this.loginButton.Name = "a9RYoRtm9v";
			this.loginButton.Click += new System.EventHandler(this.OnLoginClicked);
			// 
			// moveUpButton
			// 
			resources.ApplyResources(this.moveUpButton, "VSkYKnLEyB");
			this.moveUpButton.Name = "VSkYKnLEyB";
			this.moveUpButton.Click += new System.EventHandler(this.OnMoveUpClicked);
			// 
			// removeButton
			// 
			resources.ApplyResources(this.removeButton, "LdJYH8sPWI");
			this.removeButton.Name = "LdJYH8sPWI";
			this.removeButton.Click += new System.EventHandler(this.OnRemoveSelectedClick);
			// 
			// moveDownButton
			// 
			resources.ApplyResources(this.moveDownButton, "sZ6YPTgwrU");
			this.moveDownButton.Name = "sZ6YPTgwrU";
			this.moveDownButton.Click += new System.EventHandler(this.OnMoveDownClicked);
			// 
			// uploadButton
			// 
			resources.ApplyResources(this.uploadButton, "MoFYMuE4Dg");
			this.uploadButton.Name = "MoFYMuE4Dg";
			this.uploadButton.Click += new System.EventHandler(this.OnUploadClicked);
			// 
			// addFilesButton
			// 
			resources.ApplyResources(this.addFilesButton, "wTvYahdu6J");
			this.addFilesButton.Name = "wTvYahdu6J";
			this.addFilesButton.Click += new System.EventHandler(this.HandleAddFiles);
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.DefaultExt = LocalizedText.StringCatalog.GetString(9186);
			resources.ApplyResources(this.saveFileDialog, "KrIYnSClxh");
			// 
			// openFileDialog
			// 
			this.openFileDialog.DefaultExt = LocalizedText.StringCatalog.GetString(9236);
			resources.ApplyResources(this.openFileDialog, "nt1YRGRGRo");
			// 
			// pollTimer
			// 
			this.pollTimer.Tick += new System.EventHandler(this.OnPollTimerTick);
			// 
			// Main
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.fileListView);
			this.Controls.Add(this.moveDownButton);
			this.Controls.Add(this.uploadButton);
			this.Controls.Add(this.moveUpButton);
			this.Controls.Add(this.addFilesButton);
			this.Controls.Add(this.optionsButton);
			this.Controls.Add(this.removeButton);
			this.Controls.Add(this.themeDetailLabel);
			this.Controls.Add(this.themeValueLabel);
			this.Controls.Add(this.loginButton);
			this.Controls.Add(this.titleBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tagsBox);
			this.Controls.Add(this.addCommentsBox);
			this.Controls.Add(this.commentRatingBox);
			this.Controls.Add(this.descriptionBox);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.privacyBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.categoryBox);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label3);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "Main";
			this.Activated += new System.EventHandler(this.HandleIdleRefresh);
			this.Load += new System.EventHandler(this.ApplyStartupTheme);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.HandleHelpRequested);
			this.fileListMenu.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
    }
}
