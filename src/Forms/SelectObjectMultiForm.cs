/*
 * Dialog with four tabs, each hosting a selection control for one kind of stellar object, all
 * bound to the same game data and image list. Whenever the tab or a control's selection changes,
 * the form copies the active tab's selected name and enables OK only when that name is not null.
 * Confirming with OK, or activating an item, stores each control's defaults and the current tab in
 * a static field, so the next dialog opens on that tab.
 */
using System;
using System.Windows.Forms;
using Genesis.SE5;

namespace Genesis.Forms
{
	internal class SelectObjectMultiForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.TabControl _tabControl;
		private System.Windows.Forms.TabPage tabPagePlanet;
		private System.Windows.Forms.TabPage tabPageStar;
		private System.Windows.Forms.TabPage tabPageField;
		private System.Windows.Forms.TabPage tabPageStorm;
		private SelectPlanetControl _selectPlanet;
		private SelectStarControl _selectStar;
		private SelectFieldControl _selectField;
		private SelectStormControl _selectStorm;

		/// <summary>
		/// Shared by every instance; it starts at 0, the Planets tab.
		/// </summary>
		private static int DefaultTabIndex;
		/// <summary>
		/// Null while nothing is chosen on the active tab, which keeps OK disabled.
		/// </summary>
		private string _selectedObjectName;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectObjectMultiForm));
			this.panel2 = new System.Windows.Forms.Panel();
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._tabControl = new System.Windows.Forms.TabControl();
			this.tabPagePlanet = new System.Windows.Forms.TabPage();
			this._selectPlanet = new Genesis.Forms.SelectPlanetControl();
			this.tabPageStar = new System.Windows.Forms.TabPage();
			this._selectStar = new Genesis.Forms.SelectStarControl();
			this.tabPageField = new System.Windows.Forms.TabPage();
			this._selectField = new Genesis.Forms.SelectFieldControl();
			this.tabPageStorm = new System.Windows.Forms.TabPage();
			this._selectStorm = new Genesis.Forms.SelectStormControl();
			this.panel2.SuspendLayout();
			this._tabControl.SuspendLayout();
			this.tabPagePlanet.SuspendLayout();
			this.tabPageStar.SuspendLayout();
			this.tabPageField.SuspendLayout();
			this.tabPageStorm.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this._btnCancel);
			this.panel2.Controls.Add(this._btnOK);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 421);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(632, 32);
			this.panel2.TabIndex = 1;
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(552, 4);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(75, 23);
			this._btnCancel.TabIndex = 1;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.UseVisualStyleBackColor = true;
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.Enabled = false;
			this._btnOK.Location = new System.Drawing.Point(472, 4);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 23);
			this._btnOK.TabIndex = 0;
			this._btnOK.Text = "OK";
			this._btnOK.UseVisualStyleBackColor = true;
			this._btnOK.Click += new System.EventHandler(this.OnClickOK);
			// 
			// _tabControl
			// 
			this._tabControl.Controls.Add(this.tabPagePlanet);
			this._tabControl.Controls.Add(this.tabPageStar);
			this._tabControl.Controls.Add(this.tabPageField);
			this._tabControl.Controls.Add(this.tabPageStorm);
			this._tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tabControl.Location = new System.Drawing.Point(0, 0);
			this._tabControl.Name = "_tabControl";
			this._tabControl.SelectedIndex = 0;
			this._tabControl.Size = new System.Drawing.Size(632, 421);
			this._tabControl.TabIndex = 2;
			this._tabControl.SelectedIndexChanged += new System.EventHandler(this.OnSelectedTabIndexChanged);
			// 
			// tabPagePlanet
			// 
			this.tabPagePlanet.Controls.Add(this._selectPlanet);
			this.tabPagePlanet.Location = new System.Drawing.Point(4, 22);
			this.tabPagePlanet.Name = "tabPagePlanet";
			this.tabPagePlanet.Padding = new System.Windows.Forms.Padding(3);
			this.tabPagePlanet.Size = new System.Drawing.Size(624, 395);
			this.tabPagePlanet.TabIndex = 0;
			this.tabPagePlanet.Text = "Planets";
			this.tabPagePlanet.UseVisualStyleBackColor = true;
			// 
			// _selectPlanet
			// 
			this._selectPlanet.Dock = System.Windows.Forms.DockStyle.Fill;
			this._selectPlanet.Location = new System.Drawing.Point(3, 3);
			this._selectPlanet.Name = "_selectPlanet";
			this._selectPlanet.SelectedObjectName = null;
			this._selectPlanet.Size = new System.Drawing.Size(618, 389);
			this._selectPlanet.TabIndex = 0;
			this._selectPlanet.ItemActivate += new System.EventHandler(this.OnItemActivated);
			this._selectPlanet.SelectedObjectNameChanged += new System.EventHandler(this.OnSelectedObjectNameChanged);
			// 
			// tabPageStar
			// 
			this.tabPageStar.Controls.Add(this._selectStar);
			this.tabPageStar.Location = new System.Drawing.Point(4, 22);
			this.tabPageStar.Name = "tabPageStar";
			this.tabPageStar.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageStar.Size = new System.Drawing.Size(624, 395);
			this.tabPageStar.TabIndex = 1;
			this.tabPageStar.Text = "Stars";
			this.tabPageStar.UseVisualStyleBackColor = true;
			// 
			// _selectStar
			// 
			this._selectStar.Dock = System.Windows.Forms.DockStyle.Fill;
			this._selectStar.Location = new System.Drawing.Point(3, 3);
			this._selectStar.Name = "_selectStar";
			this._selectStar.SelectedObjectName = null;
			this._selectStar.Size = new System.Drawing.Size(618, 389);
			this._selectStar.TabIndex = 0;
			this._selectStar.ItemActivate += new System.EventHandler(this.OnItemActivated);
			this._selectStar.SelectedObjectNameChanged += new System.EventHandler(this.OnSelectedObjectNameChanged);
			// 
			// tabPageField
			// 
			this.tabPageField.Controls.Add(this._selectField);
			this.tabPageField.Location = new System.Drawing.Point(4, 22);
			this.tabPageField.Name = "tabPageField";
			this.tabPageField.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageField.Size = new System.Drawing.Size(624, 395);
			this.tabPageField.TabIndex = 2;
			this.tabPageField.Text = "Asteroids";
			this.tabPageField.UseVisualStyleBackColor = true;
			// 
			// _selectField
			// 
			this._selectField.Dock = System.Windows.Forms.DockStyle.Fill;
			this._selectField.Location = new System.Drawing.Point(3, 3);
			this._selectField.Name = "_selectField";
			this._selectField.SelectedObjectName = null;
			this._selectField.Size = new System.Drawing.Size(618, 389);
			this._selectField.TabIndex = 0;
			this._selectField.ItemActivate += new System.EventHandler(this.OnItemActivated);
			this._selectField.SelectedObjectNameChanged += new System.EventHandler(this.OnSelectedObjectNameChanged);
			// 
			// tabPageStorm
			// 
			this.tabPageStorm.Controls.Add(this._selectStorm);
			this.tabPageStorm.Location = new System.Drawing.Point(4, 22);
			this.tabPageStorm.Name = "tabPageStorm";
			this.tabPageStorm.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageStorm.Size = new System.Drawing.Size(624, 395);
			this.tabPageStorm.TabIndex = 3;
			this.tabPageStorm.Text = "Storms";
			this.tabPageStorm.UseVisualStyleBackColor = true;
			// 
			// _selectStorm
			// 
			this._selectStorm.Dock = System.Windows.Forms.DockStyle.Fill;
			this._selectStorm.Location = new System.Drawing.Point(3, 3);
			this._selectStorm.Name = "_selectStorm";
			this._selectStorm.SelectedObjectName = null;
			this._selectStorm.Size = new System.Drawing.Size(618, 389);
			this._selectStorm.TabIndex = 0;
			this._selectStorm.ItemActivate += new System.EventHandler(this.OnItemActivated);
			this._selectStorm.SelectedObjectNameChanged += new System.EventHandler(this.OnSelectedObjectNameChanged);
			// 
			// SelectObjectMultiForm
			// 
			this.AcceptButton = this._btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(632, 453);
			this.Controls.Add(this._tabControl);
			this.Controls.Add(this.panel2);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectObjectMultiForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select stellar object type";
			this.panel2.ResumeLayout(false);
			this._tabControl.ResumeLayout(false);
			this.tabPagePlanet.ResumeLayout(false);
			this.tabPageStar.ResumeLayout(false);
			this.tabPageField.ResumeLayout(false);
			this.tabPageStorm.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		public SelectObjectMultiForm(GameData gameData, ImageList planetImages)
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			this._tabControl.SelectedIndex = SelectObjectMultiForm.DefaultTabIndex;
			
			// Planets
			this._selectPlanet.SetBinding(gameData, planetImages);

			// Stars
			this._selectStar.SetBinding(gameData, planetImages);

			// Asteroid Fields
			this._selectField.SetBinding(gameData, planetImages);

			// Storms
			this._selectStorm.SetBinding(gameData, planetImages);
		}
	
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// OK starts disabled in the designer; this sets it from whichever tab is shown once
			// the form loads.
			this.SetToSelected();
		}

		private void OnSelectedObjectNameChanged(object sender, EventArgs e)
		{
			this.SetToSelected();
		}

		private void OnSelectedTabIndexChanged(object sender, EventArgs e)
		{
			this.SetToSelected();
		}

		/// <summary>
		/// A tab other than the four leaves the previous name in place.
		/// </summary>
		private void SetToSelected()
		{
			TabPage tabPage = this._tabControl.TabPages[this._tabControl.SelectedIndex];
			if (tabPage == tabPagePlanet)
			{
				_selectedObjectName = _selectPlanet.SelectedObjectName;
			}
			else if (tabPage == tabPageStar)
			{
				_selectedObjectName = _selectStar.SelectedObjectName;
			}
			else if (tabPage == tabPageField)
			{
				_selectedObjectName = _selectField.SelectedObjectName;
			}
			else if (tabPage == tabPageStorm)
			{
				_selectedObjectName = _selectStorm.SelectedObjectName;
			}

			_btnOK.Enabled = _selectedObjectName != null;
		}

		public string SelectedObjectName
		{
			get { return _selectedObjectName; }
		}

		/// <summary>
		/// The button's DialogResult of OK closes the dialog; this handler only saves the defaults.
		/// </summary>
		private void OnClickOK(object sender, EventArgs e)
		{
			StoreDefaults();
		}

		private void StoreDefaults()
		{
			_selectPlanet.StoreDefaults();
			_selectStar.StoreDefaults();
			_selectField.StoreDefaults();
			_selectStorm.StoreDefaults();
			DefaultTabIndex = this._tabControl.SelectedIndex;
		}

		/// <summary>
		/// Activating an item accepts the dialog directly: the name is refreshed from the active
		/// tab first so SelectedObjectName is current, then defaults are saved as OK would.
		/// </summary>
		private void OnItemActivated(object sender, EventArgs e)
		{
			this.SetToSelected();
			this.DialogResult = DialogResult.OK;
			StoreDefaults();
			this.Close();
		}
	}
}
