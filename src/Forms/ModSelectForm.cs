/*
 * Builds a dialog that lists the mod folders found under the "GameTypes" resource path. Each
 * folder is shown by the "Mod Name" read from its Mod_Definition.txt, and folders without that
 * file are skipped. The constructor fills the list and selects the first entry. SelectedMod reads
 * or sets the selection by folder name, and double-clicking an entry closes the dialog with OK.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Genesis.SE5;
using Genesis.SE5.Data;

namespace Genesis.Forms
{
	internal class ModSelectForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.Label _lblInstructions;
		private System.Windows.Forms.ListBox _listMods;

		public ModSelectForm(SE5Resources resources)
		{
			InitializeComponent();
			_listMods.BeginUpdate();
			string[] foldernames = Directory.GetDirectories(resources.GetResourcePath("GameTypes"));
			foreach (string foldername in foldernames)
			{
				// basename is the text after the last slash or backslash, so
				// "...\GameTypes\Balance" gives "Balance". name starts equal to it, so a
				// definition with no "Mod Name" key keeps the folder name.
				string name, basename = name = foldername.Substring(foldername.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
				string modfile = Path.Combine(foldername, "Mod_Definition.txt");
				if (File.Exists(modfile))
				{
					using (PropertyStream properties = new PropertyStream(File.OpenText(modfile)))
					{
						string key, value;
						while (properties.ReadNext(out key, out value))
						{
							// The key is matched ignoring case, and if several lines match, the
							// last one wins.
							if (key != null && value != null && string.Compare(key, "Mod Name", true) == 0)
							{
								name = value;
							}
						}
					}
					// An empty "Mod Name" value leaves the folder out of the list.
					if (name != null && name != string.Empty)
					{
						_listMods.Items.Add(new ModItem(name, basename));
					}
				}
			}
			_listMods.EndUpdate();
			if (_listMods.Items.Count > 0)
				_listMods.SelectedIndex = 0;
		}

		public string SelectedMod
		{
			// SelectedItem is null when nothing is selected, for example when the list is empty,
			// so callers need a selection first.
			get { return ((ModItem)_listMods.SelectedItem).Folder; }
			set
			{
				// The folder is matched exactly and with case. An unknown value leaves the current
				// selection unchanged.
				for (int i = 0; i < _listMods.Items.Count; i++)
				{
					if (((ModItem)_listMods.Items[i]).Folder == value)
					{
						_listMods.SelectedIndex = i;
						break;
					}
				}
			}
		}

		private void OnListDoubleClick(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModSelectForm));
			this.panel1 = new System.Windows.Forms.Panel();
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._lblInstructions = new System.Windows.Forms.Label();
			this._listMods = new System.Windows.Forms.ListBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this._btnCancel);
			this.panel1.Controls.Add(this._btnOK);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 259);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(317, 32);
			this.panel1.TabIndex = 0;
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(237, 4);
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
			this._btnOK.Location = new System.Drawing.Point(156, 4);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 23);
			this._btnOK.TabIndex = 0;
			this._btnOK.Text = "OK";
			this._btnOK.UseVisualStyleBackColor = true;
			// 
			// _lblInstructions
			// 
			this._lblInstructions.Dock = System.Windows.Forms.DockStyle.Top;
			this._lblInstructions.Location = new System.Drawing.Point(0, 0);
			this._lblInstructions.Name = "_lblInstructions";
			this._lblInstructions.Size = new System.Drawing.Size(317, 35);
			this._lblInstructions.TabIndex = 1;
			this._lblInstructions.Text = "The selected mod will be used for this SE5 Genesis session.  Only maps created f" +
				"or the specified mod may be loaded. ";
			// 
			// _listMods
			// 
			this._listMods.Dock = System.Windows.Forms.DockStyle.Fill;
			this._listMods.FormattingEnabled = true;
			this._listMods.IntegralHeight = false;
			this._listMods.Location = new System.Drawing.Point(0, 35);
			this._listMods.Name = "_listMods";
			this._listMods.Size = new System.Drawing.Size(317, 224);
			this._listMods.TabIndex = 2;
			this._listMods.DoubleClick += new System.EventHandler(this.OnListDoubleClick);
			// 
			// ModSelectForm
			// 
			this.AcceptButton = this._btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(317, 291);
			this.Controls.Add(this._listMods);
			this.Controls.Add(this._lblInstructions);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ModSelectForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Choose mod";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region ModItem
		/// <summary>
		/// The ListBox shows ToString, which is the display name, while SelectedMod returns Folder.
		/// </summary>
		private class ModItem
		{
			string _name, _folder;
			public ModItem(string name, string folder)
			{
				_name = name; _folder = folder;
			}
			public string Name
			{
				get { return _name; }
			}
			public string Folder
			{
				get { return _folder; }
			}
			public override string ToString()
			{
				return _name;
			}
		}
		#endregion
	}
}
