namespace Genesis
{
	partial class MainForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.mainMenu = new System.Windows.Forms.MenuStrip();
			this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFileNew = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuFileSave = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFileCompile = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuFileMod = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this.menuFileExit = new System.Windows.Forms.ToolStripMenuItem();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPageQuadrant = new System.Windows.Forms.TabPage();
			this._quadrantView = new Genesis.Forms.QuadrantEditControl();
			this.tabPageSystem = new System.Windows.Forms.TabPage();
			this._systemView = new Genesis.Forms.SystemEditControl();
			this._dlgOpen = new System.Windows.Forms.OpenFileDialog();
			this._dlgSave = new System.Windows.Forms.SaveFileDialog();
			this.mainMenu.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.tabPageQuadrant.SuspendLayout();
			this.tabPageSystem.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.menuFile});
			this.mainMenu.Location = new System.Drawing.Point(0, 0);
			this.mainMenu.Name = "mainMenu";
			this.mainMenu.Size = new System.Drawing.Size(723, 24);
			this.mainMenu.TabIndex = 0;
			this.mainMenu.Text = "menuStrip1";
			// 
			// menuFile
			// 
			this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.menuFileNew,
				this.menuFileOpen,
				this.toolStripMenuItem1,
				this.menuFileSave,
				this.menuFileSaveAs,
				this.menuFileCompile,
				this.toolStripMenuItem2,
				this.menuFileMod,
				this.toolStripMenuItem3,
				this.menuFileExit});
			this.menuFile.Name = "menuFile";
			this.menuFile.Size = new System.Drawing.Size(35, 20);
			this.menuFile.Text = "&File";
			// 
			// menuFileNew
			// 
			this.menuFileNew.Name = "menuFileNew";
			this.menuFileNew.Size = new System.Drawing.Size(196, 22);
			this.menuFileNew.Text = "&New";
			this.menuFileNew.ToolTipText = "Create a new empty map";
			this.menuFileNew.Click += new System.EventHandler(this.OnClickFileNew);
			// 
			// menuFileOpen
			// 
			this.menuFileOpen.Name = "menuFileOpen";
			this.menuFileOpen.Size = new System.Drawing.Size(196, 22);
			this.menuFileOpen.Text = "&Open...";
			this.menuFileOpen.ToolTipText = "Open an uncompiled map file";
			this.menuFileOpen.Click += new System.EventHandler(this.OnClickFileOpen);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(193, 6);
			// 
			// menuFileSave
			// 
			this.menuFileSave.Enabled = false;
			this.menuFileSave.Name = "menuFileSave";
			this.menuFileSave.Size = new System.Drawing.Size(196, 22);
			this.menuFileSave.Text = "&Save";
			this.menuFileSave.ToolTipText = "Save the current map to a text file";
			this.menuFileSave.Click += new System.EventHandler(this.OnClickFileSave);
			// 
			// menuFileSaveAs
			// 
			this.menuFileSaveAs.Enabled = false;
			this.menuFileSaveAs.Name = "menuFileSaveAs";
			this.menuFileSaveAs.Size = new System.Drawing.Size(196, 22);
			this.menuFileSaveAs.Text = "Save &as...";
			this.menuFileSaveAs.ToolTipText = "Save the current map to a specific location";
			this.menuFileSaveAs.Click += new System.EventHandler(this.OnClickFileSaveAs);
			// 
			// menuFileCompile
			// 
			this.menuFileCompile.Name = "menuFileCompile";
			this.menuFileCompile.Size = new System.Drawing.Size(196, 22);
			this.menuFileCompile.Text = "Launch map &compiler...";
			this.menuFileCompile.ToolTipText = "Compile the current map for use with Space Empires 5";
			this.menuFileCompile.Click += new System.EventHandler(this.OnClickFileCompile);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(193, 6);
			// 
			// menuFileMod
			// 
			this.menuFileMod.Name = "menuFileMod";
			this.menuFileMod.Size = new System.Drawing.Size(196, 22);
			this.menuFileMod.Text = "Choose &mod...";
			this.menuFileMod.Click += new System.EventHandler(this.OnClickMod);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(193, 6);
			// 
			// menuFileExit
			// 
			this.menuFileExit.Name = "menuFileExit";
			this.menuFileExit.Size = new System.Drawing.Size(196, 22);
			this.menuFileExit.Text = "E&xit";
			this.menuFileExit.ToolTipText = "Exit the program";
			this.menuFileExit.Click += new System.EventHandler(this.OnClickFileExit);
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabPageQuadrant);
			this.tabControl.Controls.Add(this.tabPageSystem);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(0, 24);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(723, 585);
			this.tabControl.TabIndex = 1;
			this.tabControl.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
			// 
			// tabPageQuadrant
			// 
			this.tabPageQuadrant.Controls.Add(this._quadrantView);
			this.tabPageQuadrant.Location = new System.Drawing.Point(4, 22);
			this.tabPageQuadrant.Name = "tabPageQuadrant";
			this.tabPageQuadrant.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageQuadrant.Size = new System.Drawing.Size(715, 559);
			this.tabPageQuadrant.TabIndex = 0;
			this.tabPageQuadrant.Text = "Quadrant view";
			this.tabPageQuadrant.ToolTipText = "Edit the map at the quadrant level, creating systems and warps.";
			this.tabPageQuadrant.UseVisualStyleBackColor = true;
			// 
			// _quadrantView
			// 
			this._quadrantView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._quadrantView.IsDirty = false;
			this._quadrantView.Location = new System.Drawing.Point(3, 3);
			this._quadrantView.Name = "_quadrantView";
			this._quadrantView.Size = new System.Drawing.Size(709, 553);
			this._quadrantView.TabIndex = 0;
			this._quadrantView.SystemActivated += new System.EventHandler(this.OnSystemActivated);
			this._quadrantView.IsDirtyChanged += new System.EventHandler(this.OnDirtyChanged);
			// 
			// tabPageSystem
			// 
			this.tabPageSystem.Controls.Add(this._systemView);
			this.tabPageSystem.Location = new System.Drawing.Point(4, 22);
			this.tabPageSystem.Name = "tabPageSystem";
			this.tabPageSystem.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageSystem.Size = new System.Drawing.Size(715, 559);
			this.tabPageSystem.TabIndex = 1;
			this.tabPageSystem.Text = "System view";
			this.tabPageSystem.ToolTipText = "Edit the map at the system level, creating planets and other stellar objects.";
			this.tabPageSystem.UseVisualStyleBackColor = true;
			// 
			// _systemView
			// 
			this._systemView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._systemView.IsDirty = false;
			this._systemView.Location = new System.Drawing.Point(3, 3);
			this._systemView.Name = "_systemView";
			this._systemView.Size = new System.Drawing.Size(709, 553);
			this._systemView.TabIndex = 0;
			this._systemView.IsDirtyChanged += new System.EventHandler(this.OnDirtyChanged);
			// 
			// _dlgOpen
			// 
			this._dlgOpen.DefaultExt = "txt";
			this._dlgOpen.Filter = "Space Empires Map File (*.txt)|*.txt";
			this._dlgOpen.Title = "Open map file";
			// 
			// _dlgSave
			// 
			this._dlgSave.DefaultExt = "txt";
			this._dlgSave.Filter = "Space Empires Map Files (*.txt)|*.txt";
			this._dlgSave.Title = "Save map as";
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(723, 609);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.mainMenu);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.mainMenu;
			this.Name = "MainForm";
			this.Text = "SE5 Genesis";
			this.mainMenu.ResumeLayout(false);
			this.mainMenu.PerformLayout();
			this.tabControl.ResumeLayout(false);
			this.tabPageQuadrant.ResumeLayout(false);
			this.tabPageSystem.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.MenuStrip mainMenu;
		private System.Windows.Forms.ToolStripMenuItem menuFile;
		private System.Windows.Forms.ToolStripMenuItem menuFileNew;
		private System.Windows.Forms.ToolStripMenuItem menuFileOpen;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem menuFileSave;
		private System.Windows.Forms.ToolStripMenuItem menuFileSaveAs;
		private System.Windows.Forms.ToolStripMenuItem menuFileCompile;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem menuFileExit;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tabPageQuadrant;
		private System.Windows.Forms.TabPage tabPageSystem;
		private Genesis.Forms.QuadrantEditControl _quadrantView;
		private Genesis.Forms.SystemEditControl _systemView;
		private System.Windows.Forms.OpenFileDialog _dlgOpen;
		private System.Windows.Forms.SaveFileDialog _dlgSave;
		private System.Windows.Forms.ToolStripMenuItem menuFileMod;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
	}
}
