/*
 * Shows a dialog that lists several stellar objects and lets the user pick one of them. The
 * constructor fills a detail list with each object's name, its index in the parent system's
 * ObjectList, and its type name, and tags each row with the object itself. Activating a row stores
 * that object, sets DialogResult to OK and closes the form. Cancel or Escape closes with Cancel,
 * and SelectedObject stays null.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

using Genesis.SE5;

namespace Genesis.Forms
{
	internal class SelectObjectForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Label _lblInstructions;
		private System.Windows.Forms.ListView _list;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;

		StellarObject _selected = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Genesis.Forms.SelectObjectForm));
			this.panel1 = new System.Windows.Forms.Panel();
			this._btnCancel = new System.Windows.Forms.Button();
			this._lblInstructions = new System.Windows.Forms.Label();
			this._list = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this._btnCancel);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 187);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(483, 32);
			this.panel1.TabIndex = 1;
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(403, 4);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(75, 23);
			this._btnCancel.TabIndex = 1;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.UseVisualStyleBackColor = true;
			// 
			// _lblInstructions
			// 
			this._lblInstructions.Dock = System.Windows.Forms.DockStyle.Top;
			this._lblInstructions.Location = new System.Drawing.Point(0, 0);
			this._lblInstructions.Name = "_lblInstructions";
			this._lblInstructions.Size = new System.Drawing.Size(483, 23);
			this._lblInstructions.TabIndex = 2;
			this._lblInstructions.Text = "There are multiple objects in the target hex.  Choose one of the following objec" +
    "ts to select.";
			// 
			// _list
			// 
			this._list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
			this._list.Dock = System.Windows.Forms.DockStyle.Fill;
			this._list.FullRowSelect = true;
			this._list.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this._list.HideSelection = false;
			this._list.Location = new System.Drawing.Point(0, 23);
			this._list.MultiSelect = false;
			this._list.Name = "_list";
			this._list.Size = new System.Drawing.Size(483, 164);
			this._list.TabIndex = 3;
			this._list.UseCompatibleStateImageBehavior = false;
			this._list.View = System.Windows.Forms.View.Details;
			this._list.ItemActivate += new System.EventHandler(this.OnItemActivate);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Name";
			this.columnHeader1.Width = 168;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "ID";
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Type";
			this.columnHeader3.Width = 240;
			// 
			// SelectObjectForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(483, 219);
			this.Controls.Add(this._list);
			this.Controls.Add(this._lblInstructions);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SelectObjectForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Select Object";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public SelectObjectForm(SolarSystem parentSystem , List<StellarObject> objects)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			_list.BeginUpdate();
			foreach ( StellarObject obj in objects )
			{
				// The ID column shows the object's position in parentSystem.ObjectList, not a
				// field of the object.
				ListViewItem item = new ListViewItem(new string[]{ obj.Name , parentSystem.ObjectList.IndexOf(obj).ToString() , obj.StellarObjectType.Name });
				item.Tag = obj;
				_list.Items.Add(item);
			}
			_list.EndUpdate();

			// Position near the mouse (which is probably where the user double-clicked to get to this form).
			Point ptCursor = Control.MousePosition;
			// StartPosition is Manual, so this Location is used as given. The top-left corner
			// lands 50 px left of and 70 px above the cursor; a cursor at (400,300) places it at
			// (350,230).
			Location = new Point(ptCursor.X - 50 , ptCursor.Y - 70);
		}

		void OnItemActivate(object sender , EventArgs e)
		{
			// MultiSelect is off, so the first selected item is the activated row.
			_selected = (StellarObject)_list.SelectedItems[0].Tag;
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Null until a row has been activated.
		/// </summary>
		public StellarObject SelectedObject { get { return _selected; } }
	}
}
