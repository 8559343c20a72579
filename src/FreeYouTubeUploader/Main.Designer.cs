namespace FreeYouTubeUploader
{
    partial class Main
    {

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
			this.fileListMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.addMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.moveDownMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.moveUpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.itemsMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.addFilesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.noOpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.restartMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fileListView = new DVDVideoSoft.Controls.SkinListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.passwordBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.descriptionBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.channelNameBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.saveButton = new System.Windows.Forms.Button();
			this.themeDetailLabel = new System.Windows.Forms.Label();
			this.formatComboBox = new System.Windows.Forms.ComboBox();
			this.addCommentsBox = new System.Windows.Forms.ComboBox();
			this.qualityComboBox = new System.Windows.Forms.ComboBox();
			this.categoryBox = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.themeValueLabel = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.checkButton = new System.Windows.Forms.Button();
			this.moveUpButton = new System.Windows.Forms.Button();
			this.actionButton = new System.Windows.Forms.Button();
			this.moveDownButton = new System.Windows.Forms.Button();
			this.clearAllButton = new System.Windows.Forms.Button();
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
            this.addMenuItem,
            this.menuSeparator1,
            this.moveDownMenuItem,
            this.exportMenuItem,
            this.moveUpMenuItem,
            this.menuSeparator2,
            this.itemsMenu,
            this.addFilesMenuItem,
            this.noOpMenuItem,
            this.restartMenuItem});
			this.fileListMenu.Name = "eCVGNUinR";
			resources.ApplyResources(this.fileListMenu, "eCVGNUinR");
			this.fileListMenu.Opening += new System.ComponentModel.CancelEventHandler(this.OnItemsMenuOpening);
			// 
			// addMenuItem
			// 
			this.addMenuItem.Name = "WZWY5OFUUh";
			resources.ApplyResources(this.addMenuItem, "WZWY5OFUUh");
			this.addMenuItem.Click += new System.EventHandler(this.HandleAddFiles);
			// 
			// menuSeparator1
			// 
			this.menuSeparator1.Name = "TYKYfYDUkN";
			resources.ApplyResources(this.menuSeparator1, "TYKYfYDUkN");
			// 
			// moveDownMenuItem
			// 
			this.moveDownMenuItem.Name = "RMyYTtUf6B";
			resources.ApplyResources(this.moveDownMenuItem, "RMyYTtUf6B");
			this.moveDownMenuItem.Click += new System.EventHandler(this.CheckAllItems);
			// 
			// exportMenuItem
			// 
			this.exportMenuItem.Name = "QyiY0eKf9y";
			resources.ApplyResources(this.exportMenuItem, "QyiY0eKf9y");
			this.exportMenuItem.Click += new System.EventHandler(this.OnRemoveSelectedClick);
			// 
			// moveUpMenuItem
			// 
			this.moveUpMenuItem.Name = "vsyY9vVGeA";
			resources.ApplyResources(this.moveUpMenuItem, "vsyY9vVGeA");
			this.moveUpMenuItem.Click += new System.EventHandler(this.OnRefreshProgress);
			// 
			// menuSeparator2
			// 
			this.menuSeparator2.Name = "H9tYGsyy6A";
			resources.ApplyResources(this.menuSeparator2, "H9tYGsyy6A");
			// 
			// itemsMenu
			// 
			this.itemsMenu.Name = "Dx3YmP55Rh";
			resources.ApplyResources(this.itemsMenu, "Dx3YmP55Rh");
			this.itemsMenu.Click += new System.EventHandler(this.ExportListToFile);
			// 
			// addFilesMenuItem
			// 
			this.addFilesMenuItem.Name = "Um7YbuvSMi";
			resources.ApplyResources(this.addFilesMenuItem, "Um7YbuvSMi");
			this.addFilesMenuItem.Click += new System.EventHandler(this.OnAddFilesClicked);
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
			// passwordBox
			// 
			resources.ApplyResources(this.passwordBox, "xrfYSVwcvU");
			this.passwordBox.Name = "xrfYSVwcvU";
			this.passwordBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnTagsKeyPress);
			this.passwordBox.Leave += new System.EventHandler(this.OnTagsChanged);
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
			// channelNameBox
			// 
			resources.ApplyResources(this.channelNameBox, "eqjYUoS5sH");
			this.channelNameBox.Name = "eqjYUoS5sH";
			this.channelNameBox.Leave += new System.EventHandler(this.OnTitleChanged);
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
			// saveButton
			// 
			resources.ApplyResources(this.saveButton, "CkkYWvms9G");
			this.saveButton.Name = "CkkYWvms9G";
			this.saveButton.Click += new System.EventHandler(this.SaveSettings);
			// 
			// themeDetailLabel
			// 
			this.themeDetailLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.themeDetailLabel, "U04Yu6Jvc3");
			this.themeDetailLabel.Name = "U04Yu6Jvc3";
			// 
			// formatComboBox
			// 
			this.formatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.formatComboBox.FormattingEnabled = true;
			this.formatComboBox.Items.AddRange(new object[] {
            resources.GetString("Fn4YraIrxB.Items"),
            resources.GetString("Fn4YraIrxB.Items1"),
            resources.GetString("Fn4YraIrxB.Items2")});
			resources.ApplyResources(this.formatComboBox, "Fn4YraIrxB");
			this.formatComboBox.Name = "Fn4YraIrxB";
			this.formatComboBox.Leave += new System.EventHandler(this.OnListingChanged);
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
			// qualityComboBox
			// 
			this.qualityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.qualityComboBox.FormattingEnabled = true;
			this.qualityComboBox.Items.AddRange(new object[] {
            resources.GetString("euEYBl8ZZ6.Items"),
            resources.GetString("euEYBl8ZZ6.Items1")});
			resources.ApplyResources(this.qualityComboBox, "euEYBl8ZZ6");
			this.qualityComboBox.Name = "euEYBl8ZZ6";
			this.qualityComboBox.Leave += new System.EventHandler(this.OnRatingChanged);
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
			// checkButton
			// 
			resources.ApplyResources(this.checkButton, "a9RYoRtm9v");
			this.checkButton.Name = "a9RYoRtm9v";
			this.checkButton.Click += new System.EventHandler(this.OnCheckRequested);
			// 
			// moveUpButton
			// 
			resources.ApplyResources(this.moveUpButton, "VSkYKnLEyB");
			this.moveUpButton.Name = "VSkYKnLEyB";
			this.moveUpButton.Click += new System.EventHandler(this.OnRemoveSelectedClicked);
			// 
			// actionButton
			// 
			resources.ApplyResources(this.actionButton, "LdJYH8sPWI");
			this.actionButton.Name = "LdJYH8sPWI";
			this.actionButton.Click += new System.EventHandler(this.OnRemoveSelectedClick);
			// 
			// moveDownButton
			// 
			resources.ApplyResources(this.moveDownButton, "sZ6YPTgwrU");
			this.moveDownButton.Name = "sZ6YPTgwrU";
			this.moveDownButton.Click += new System.EventHandler(this.OnMoveSelectedItems);
			// 
			// clearAllButton
			// 
			resources.ApplyResources(this.clearAllButton, "MoFYMuE4Dg");
			this.clearAllButton.Name = "MoFYMuE4Dg";
			this.clearAllButton.Click += new System.EventHandler(this.ConfirmUploadsBeforeExit);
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
			this.Controls.Add(this.clearAllButton);
			this.Controls.Add(this.moveUpButton);
			this.Controls.Add(this.addFilesButton);
			this.Controls.Add(this.saveButton);
			this.Controls.Add(this.actionButton);
			this.Controls.Add(this.themeDetailLabel);
			this.Controls.Add(this.themeValueLabel);
			this.Controls.Add(this.checkButton);
			this.Controls.Add(this.channelNameBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.passwordBox);
			this.Controls.Add(this.addCommentsBox);
			this.Controls.Add(this.qualityComboBox);
			this.Controls.Add(this.descriptionBox);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.formatComboBox);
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
