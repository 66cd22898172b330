/*
 * Lets the user narrow star types with four filter combos and pick one from a list view whose
 * filter predicate reads the combo choices. SetBinding must run before use: it fills the combos,
 * restores the last stored choices and populates the list, and until then the SelectedObjectName
 * setter does nothing. Every combo change goes through SetToSelection, which converts the texts
 * back into filter values and repopulates the list. The stored choices are static, so
 * StoreDefaults in one instance seeds the next one that binds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Genesis.SE5;
using Genesis.SE5.Data;

namespace Genesis.Forms
{
	/// <summary>
	/// Picks one star type by filtering on size, age, colour and luminosity. The list shows only
	/// Star and DestroyedStar types that match every filter not set to "Any".
	/// </summary>
	class SelectStarControl : UserControl, IStellarObjectSelectControl
	{
		#region data
		private IContainer components;
		private Label label2;
		private Label _lblSize;
		private ComboBox _listSize;
		private ComboBox _listAge;
		private Label label1;
		private ComboBox _listColor;
		private Panel panel1;
		private StellarObjectListView _listObjects;
		private ComboBox _listLuminosity;
		private Label label3;
		/// <summary>
		/// While true, combo changes made by code do not repopulate the list. The code that sets it
		/// runs SetToSelection once when it clears it.
		/// </summary>
		private bool _updating;
		/// <summary>
		/// Both events forward to the inner list view, so subscribers are attached to it directly
		/// rather than to this control.
		/// </summary>
		public event EventHandler SelectedObjectNameChanged
		{
			add { _listObjects.SelectedObjectNameChanged += value; }
			remove { _listObjects.SelectedObjectNameChanged -= value; }
		}
		public event EventHandler ItemActivate
		{
			add { _listObjects.ItemActivate += value; }
			remove { _listObjects.ItemActivate -= value; }
		}
		public string SelectedObjectName
		{
			get { return _listObjects.SelectedObjectName; }
			// Sets the combos to the named type's own size, age, colour and luminosity so that
			// type passes the filter before it is selected; if no type has that name, the filters
			// stay as they are and the name is still passed to the list.
			set
			{
				if (_gameData != null)
				{
					foreach (Genesis.SE5.Data.StellarObjectType type in _gameData.StellarObjectTypes)
					{
						if (type.Name == value)
						{
							_updating = true;
							// IndexOf gives -1 for a text that is not in the list, which clears
							// that combo's selection; a missing or unlisted size, as a destroyed
							// star's, selects "Any" at index 0 instead.
							_listAge.SelectedIndex = _listAge.Items.IndexOf(type.StarAge.AsString());
							_listColor.SelectedIndex = _listColor.Items.IndexOf(type.StarColor.AsString());
							_listLuminosity.SelectedIndex = _listLuminosity.Items.IndexOf(type.StarLuminosity.AsString());
							_listSize.SelectedIndex = Math.Max(0, _listSize.Items.IndexOf(type.StellarSize ?? "Any"));
							_updating = false;
							// One repopulation after all four combos are set, so the named item is
							// in the list before it is selected below.
							SetToSelection();
							break;
						}
					}
					_listObjects.SelectedObjectName = value;
				}
			}
		}

		/// <summary>
		/// Shared by every instance; all start at 0, which for size is "Any".
		/// </summary>
		private static int DefaultSizeIndex, DefaultAgeIndex, DefaultColorIndex, DefaultLuminosityIndex;
		private static string DefaultSelection;
		#endregion

		#region creation and disposal
		public SelectStarControl()
		{
			InitializeComponent();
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
			this._lblSize = new System.Windows.Forms.Label();
			this._listSize = new System.Windows.Forms.ComboBox();
			this._listAge = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this._listColor = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this._listObjects = new Genesis.Forms.StellarObjectListView();
			this._listLuminosity = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _lblSize
			// 
			this._lblSize.AutoSize = true;
			this._lblSize.Location = new System.Drawing.Point(8, 0);
			this._lblSize.Name = "_lblSize";
			this._lblSize.Size = new System.Drawing.Size(49, 13);
			this._lblSize.TabIndex = 0;
			this._lblSize.Text = "Star Size";
			// 
			// _listSize
			// 
			this._listSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._listSize.FormattingEnabled = true;
			this._listSize.Location = new System.Drawing.Point(128, 0);
			this._listSize.Name = "_listSize";
			this._listSize.Size = new System.Drawing.Size(128, 21);
			this._listSize.TabIndex = 1;
			this._listSize.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
			// 
			// _listAge
			// 
			this._listAge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._listAge.FormattingEnabled = true;
			this._listAge.Location = new System.Drawing.Point(128, 24);
			this._listAge.Name = "_listAge";
			this._listAge.Size = new System.Drawing.Size(128, 21);
			this._listAge.TabIndex = 3;
			this._listAge.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "Star Age";
			// 
			// _listColor
			// 
			this._listColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._listColor.FormattingEnabled = true;
			this._listColor.Location = new System.Drawing.Point(128, 48);
			this._listColor.Name = "_listColor";
			this._listColor.Size = new System.Drawing.Size(128, 21);
			this._listColor.TabIndex = 5;
			this._listColor.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(53, 13);
			this.label2.TabIndex = 4;
			this.label2.Text = "Star Color";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this._listLuminosity);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this._lblSize);
			this.panel1.Controls.Add(this._listColor);
			this.panel1.Controls.Add(this._listSize);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this._listAge);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(519, 96);
			this.panel1.TabIndex = 6;
			// 
			// _listObjects
			// 
			this._listObjects.Dock = System.Windows.Forms.DockStyle.Fill;
			this._listObjects.Filter = null;
			this._listObjects.Location = new System.Drawing.Point(0, 96);
			this._listObjects.Name = "_listObjects";
			this._listObjects.SelectedObjectName = null;
			this._listObjects.Size = new System.Drawing.Size(519, 358);
			this._listObjects.TabIndex = 7;
			// 
			// _listLuminosity
			// 
			this._listLuminosity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._listLuminosity.FormattingEnabled = true;
			this._listLuminosity.Location = new System.Drawing.Point(128, 72);
			this._listLuminosity.Name = "_listLuminosity";
			this._listLuminosity.Size = new System.Drawing.Size(128, 21);
			this._listLuminosity.TabIndex = 7;
			this._listLuminosity.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(8, 72);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(78, 13);
			this.label3.TabIndex = 6;
			this.label3.Text = "Star Luminosity";
			// 
			// SelectStarControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._listObjects);
			this.Controls.Add(this.panel1);
			this.Name = "SelectStarControl";
			this.Size = new System.Drawing.Size(519, 454);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		#region IStellarObjectSelectControl member
		/// <summary>
		/// "Any" means that field is not filtered.
		/// </summary>
		private string _selectedSize = "Any";
		private Genesis.SE5.StarAge _selectedAge = Genesis.SE5.StarAge.Any;
		private Genesis.SE5.StarColor _selectedColor = Genesis.SE5.StarColor.Any;
		private Genesis.SE5.StarLuminosity _selectedLuminosity = Genesis.SE5.StarLuminosity.Any;

		private Genesis.SE5.GameData _gameData;

		public void SetBinding(Genesis.SE5.GameData gameData, ImageList planetImages)
		{
			// Held for the whole binding so clearing and refilling the combos does not call
			// SetToSelection against half-filled item lists.
			_updating = true;
			_gameData = gameData;
			_listObjects.SetBinding(gameData, planetImages);
			// FilterObject reads the _selected fields, so the list only reflects the combos after
			// SetToSelection has copied them in.
			_listObjects.Filter = new Predicate<Genesis.SE5.Data.StellarObjectType>(FilterObject);

			// Sizes come from game data for stars only, with "Any" placed first at index 0.
			List<string> sizes = gameData.GetSizes(Genesis.SE5.StellarObjectPhysicalType.Star);

			_listSize.BeginUpdate();
			_listSize.Items.Clear();
			_listSize.Items.Add("Any");
			foreach (string size in sizes)
				_listSize.Items.Add(size);
			_listSize.EndUpdate();

			_listAge.BeginUpdate();
			_listAge.Items.Clear();
			{
				// Items follow Enum.GetValues order and include Any. Each text must map back
				// through Enums.AsStarAge in SetToSelection.
				Genesis.SE5.StarAge[] ages = (Genesis.SE5.StarAge[])Enum.GetValues(typeof(Genesis.SE5.StarAge));
				foreach (Genesis.SE5.StarAge age in ages)
					_listAge.Items.Add(age.AsString());
			}
			_listAge.EndUpdate();


			_listColor.BeginUpdate();
			_listColor.Items.Clear();
			{
				Genesis.SE5.StarColor[] colors = (Genesis.SE5.StarColor[])Enum.GetValues(typeof(Genesis.SE5.StarColor));
				foreach (Genesis.SE5.StarColor color in colors)
					_listColor.Items.Add(color.AsString());
			}
			_listColor.EndUpdate();

			_listLuminosity.BeginUpdate();
			_listLuminosity.Items.Clear();
			{
				Genesis.SE5.StarLuminosity[] items = (Genesis.SE5.StarLuminosity[])Enum.GetValues(typeof(Genesis.SE5.StarLuminosity));
				foreach (Genesis.SE5.StarLuminosity item in items)
					_listLuminosity.Items.Add(item.AsString());
			}
			_listLuminosity.EndUpdate();

			// A stored index is reused only if still in range; for example, stored size index 5
			// with "Any" plus three sizes (count 4) falls back to 0.
			if (DefaultSizeIndex < _listSize.Items.Count)
				_listSize.SelectedIndex = DefaultSizeIndex;
			else
				_listSize.SelectedIndex = 0;
			if (DefaultAgeIndex < _listAge.Items.Count)
				_listAge.SelectedIndex = DefaultAgeIndex;
			else
				_listAge.SelectedIndex = 0;
			if (DefaultColorIndex < _listColor.Items.Count)
				_listColor.SelectedIndex = DefaultColorIndex;
			else
				_listColor.SelectedIndex = 0;
			if (DefaultLuminosityIndex < _listLuminosity.Items.Count)
				_listLuminosity.SelectedIndex = DefaultLuminosityIndex;
			else
				_listLuminosity.SelectedIndex = 0;
			// Restores the last list selection only when one was stored.
			if (DefaultSelection != null)
				_listObjects.SelectedObjectName = DefaultSelection;
			_updating = false;
			SetToSelection();
		}

		/// <summary>
		/// Records the current choices into the shared statics that the next SetBinding restores.
		/// </summary>
		public void StoreDefaults()
		{
			DefaultAgeIndex = _listAge.SelectedIndex;
			DefaultColorIndex = _listColor.SelectedIndex;
			DefaultSizeIndex = _listSize.SelectedIndex;
			DefaultLuminosityIndex = _listLuminosity.SelectedIndex;
			DefaultSelection = _listObjects.SelectedObjectName;
		}
		/// <summary>
		/// Each of the four fields either is "Any" or must match exactly, and all must hold for a
		/// type to be listed.
		/// </summary>
		private bool FilterObject(Genesis.SE5.Data.StellarObjectType obj)
		{
			if (obj.PhysicalType != Genesis.SE5.StellarObjectPhysicalType.Star &&
					obj.PhysicalType != Genesis.SE5.StellarObjectPhysicalType.DestroyedStar)
				return false;

			// A plain string comparison, so a type with a null size is hidden whenever a specific
			// size is chosen.
			if (_selectedSize != "Any" && obj.StellarSize != _selectedSize)
				return false;

			if (_selectedAge != Genesis.SE5.StarAge.Any && obj.StarAge != _selectedAge)
				return false;

			if (_selectedColor != Genesis.SE5.StarColor.Any && obj.StarColor != _selectedColor)
				return false;

			if (_selectedLuminosity != Genesis.SE5.StarLuminosity.Any && obj.StarLuminosity != _selectedLuminosity)
				return false;

			return true;
		}

		#endregion

		#region events
		/// <summary>
		/// Skipped while _updating is set, so a batch of code-driven index changes leads to a single
		/// repopulation.
		/// </summary>
		private void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			if (!_updating)
				SetToSelection();
		}

		private void SetToSelection()
		{
			// Reads each combo's text at its selected index and parses age, colour and luminosity
			// back to enum values before re-running the filter through Populate.
			_selectedSize = (string)_listSize.Items[_listSize.SelectedIndex];
			_selectedAge = Genesis.SE5.Enums.AsStarAge((string)_listAge.Items[_listAge.SelectedIndex]);
			_selectedColor = Genesis.SE5.Enums.AsStarColor((string)_listColor.Items[_listColor.SelectedIndex]);
			_selectedLuminosity= Genesis.SE5.Enums.AsStarLuminosity((string)_listLuminosity.Items[_listLuminosity.SelectedIndex]);
			_listObjects.Populate();
		}
		#endregion
	}
}
