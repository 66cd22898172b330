/*
 * A modal dialog that hosts one picker control, chosen by the requested physical object type, and
 * reports the name picked in it. The picker's name-changed event keeps the form's copy of the name
 * current and enables OK only while a name is chosen; activating an item in the picker accepts the
 * dialog at once. Asteroids, Star, DestroyedStar, Planet and Storm each get a picker; any other
 * type leaves the form with no picker, a null name and OK disabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Genesis.SE5;

namespace Genesis.Forms
{
	class SelectObjectSingleForm : Form
	{
		#region data
		private IContainer components;
		private Panel panel2;
		private Button _btnCancel;
		private Button _btnOK;
		private string _selectedObjectName;
		public string SelectedObjectName
		{
			get { return _selectedObjectName; }
			// The value reaches the picker only when one exists; without a picker it is dropped
			// and the getter keeps returning null.
			set
			{
				if (_selector != null)
					_selectedObjectName = _selector.SelectedObjectName = value;
			}
		}
		#endregion

		#region creation and disposal
		public SelectObjectSingleForm(Genesis.SE5.GameData gameData, ImageList planetImages, Genesis.SE5.StellarObjectPhysicalType objType)
		{
			InitializeComponent();
			Control control;

			// Both star types share one picker; a type not listed here leaves _selector null.
			switch (objType)
			{
				case Genesis.SE5.StellarObjectPhysicalType.Asteroids:
					_selector = new SelectFieldControl();
					break;
				case Genesis.SE5.StellarObjectPhysicalType.Star:
				case Genesis.SE5.StellarObjectPhysicalType.DestroyedStar:
					_selector = new SelectStarControl();
					break;
				case Genesis.SE5.StellarObjectPhysicalType.Planet:
					_selector = new SelectPlanetControl();
					break;
				case Genesis.SE5.StellarObjectPhysicalType.Storm:
					_selector = new SelectStormControl();
					break;
			}
			if (_selector != null)
			{
				_selector.SelectedObjectNameChanged += new EventHandler(OnSelectedObjectNameChanged);
				_selector.ItemActivate += new EventHandler(OnItemActivated);
				// Handlers are attached before binding, so a name change the picker raises while
				// it binds is already seen by the form.
				_selector.SetBinding(gameData, planetImages);
				control = (Control)_selector;
				control.Dock = DockStyle.Fill;
				Controls.Add(control);
			}
		}
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Reads whatever the picker has selected after binding, so OK reflects a selection
			// restored before the form is shown.
			SetToSelected();
		}

		private void OnSelectedObjectNameChanged(object sender, EventArgs e) { SetToSelected(); }

		private void SetToSelected()
		{
			if (_selector != null)
				_selectedObjectName = _selector.SelectedObjectName;
			_btnOK.Enabled = (_selectedObjectName != null);
		}
		/// <summary>
		/// Closing is done by the button's DialogResult of OK, which ends a modal dialog without
		/// help from this handler.
		/// </summary>
		private void OnClickOK(object sender, EventArgs e) { }

		private void OnItemActivated(object sender, EventArgs e)
		{
			// Refreshes the name first so SelectedObjectName is current when the caller reads it
			// after the OK result.
			SetToSelected();
			DialogResult = DialogResult.OK;
			Close();
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectObjectSingleForm));
			this.panel2 = new System.Windows.Forms.Panel();
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this.panel2.SuspendLayout();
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
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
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
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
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
			// SelectObjectSingleForm
			// 
			this.AcceptButton = this._btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(632, 453);
			this.Controls.Add(this.panel2);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectObjectSingleForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select stellar object type";
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		private IStellarObjectSelectControl _selector;

	}
}
