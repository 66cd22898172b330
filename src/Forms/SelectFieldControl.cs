/*
 * A user control for choosing an asteroid field type, in which size and composition combo boxes
 * filter a StellarObjectListView. SetBinding must run before use. It fills both combos from the
 * game data, restores the choices saved by StoreDefaults in static fields shared by every
 * instance, and rebuilds the list once. While _updating is true, the combos' change handler does
 * nothing, so several combos can be set with a single SetToSelection afterwards. Setting
 * SelectedObjectName moves the combos to that type's size and composition before selecting it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Genesis.SE5;
using Genesis.SE5.Data;

namespace Genesis.Forms
{
	internal class SelectFieldControl : System.Windows.Forms.UserControl, IStellarObjectSelectControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label _lblSize;
		private System.Windows.Forms.ComboBox _listSize;
		private System.Windows.Forms.ComboBox _listComp;
		private System.Windows.Forms.Label label2;
        private Panel panel1;
		private StellarObjectListView _listObjects;

		private bool _updating;
		/// <summary>
		/// These are static, so a later instance starts from the last stored choices. Out-of-range
		/// indices fall back to 0 in SetBinding.
		/// </summary>
		static int DefaultSizeIndex = 0, DefaultCompIndex = 0;
		static string DefaultSelection = null;

		/// <summary>
		/// "Any" turns off size filtering in FilterObject.
		/// </summary>
		private string _selectedSize = "Any";
		private PlanetComposition _selectedComp = PlanetComposition.Any;
		private GameData _gameData;

		public SelectFieldControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this._lblSize = new System.Windows.Forms.Label();
            this._listSize = new System.Windows.Forms.ComboBox();
            this._listComp = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this._listObjects = new Genesis.Forms.StellarObjectListView();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblSize
            // 
            this._lblSize.AutoSize = true;
            this._lblSize.Location = new System.Drawing.Point(8, 0);
            this._lblSize.Name = "_lblSize";
            this._lblSize.Size = new System.Drawing.Size(93, 13);
            this._lblSize.TabIndex = 0;
            this._lblSize.Text = "Asteroid Field Size";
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
            // _listComp
            // 
            this._listComp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._listComp.FormattingEnabled = true;
            this._listComp.Location = new System.Drawing.Point(128, 24);
            this._listComp.Name = "_listComp";
            this._listComp.Size = new System.Drawing.Size(128, 21);
            this._listComp.TabIndex = 5;
            this._listComp.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(103, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Asteroid Field Comp.";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._lblSize);
            this.panel1.Controls.Add(this._listComp);
            this.panel1.Controls.Add(this._listSize);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(519, 48);
            this.panel1.TabIndex = 6;
            // 
            // _listObjects
            // 
            this._listObjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this._listObjects.Filter = null;
            this._listObjects.Location = new System.Drawing.Point(0, 48);
            this._listObjects.Name = "_listObjects";
            this._listObjects.SelectedObjectName = null;
            this._listObjects.Size = new System.Drawing.Size(519, 406);
            this._listObjects.TabIndex = 7;
            // 
            // SelectFieldControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._listObjects);
            this.Controls.Add(this.panel1);
            this.Name = "SelectFieldControl";
            this.Size = new System.Drawing.Size(519, 454);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		#region IStellarObjectSelectControl Implementation
		public void SetBinding(GameData gameData, ImageList planetImages)
		{
			_updating = true;
			_gameData = gameData;
			_listObjects.SetBinding(gameData, planetImages);
			_listObjects.Filter = new Predicate<StellarObjectType>(FilterObject);
			// The sizes are the asteroid fields' own. "Any" sits at index 0 and is the same
			// string FilterObject treats as "no size filter".
			List<String> sizes = gameData.GetSizes(StellarObjectPhysicalType.Asteroids);
			_listSize.BeginUpdate();
			_listSize.Items.Clear();
			_listSize.Items.Add("Any");
			foreach (String size in sizes)
			{
				_listSize.Items.Add(size);
			}
			_listSize.EndUpdate();

			_listComp.BeginUpdate();
			_listComp.Items.Clear();
			// The combo has one entry per enum value, in enum order. SetToSelection turns the
			// chosen string back into the enum with AsPlanetComposition.
			PlanetComposition[] comps = (PlanetComposition[])Enum.GetValues(typeof(PlanetComposition));
			foreach (PlanetComposition c in comps)
			{
				_listComp.Items.Add(c.AsString());
			}
			_listComp.EndUpdate();

			// A saved index past the end of a shorter list falls back to the first entry; for
			// example, a saved 5 with three sizes gives 0.
			if (DefaultSizeIndex < _listSize.Items.Count)
				_listSize.SelectedIndex = DefaultSizeIndex;
			else
				_listSize.SelectedIndex = 0;
			if (DefaultCompIndex < _listComp.Items.Count)
				_listComp.SelectedIndex = DefaultCompIndex;
			else
				_listComp.SelectedIndex = 0;
			if (DefaultSelection != null)
				_listObjects.SelectedObjectName = DefaultSelection;
			// The combos were set while _updating was true, so the filter and the list are rebuilt
			// once here.
			_updating = false;
			SetToSelection();
		}
		#endregion
		/// <summary>
		/// Saves the current choices so that the next control bound with SetBinding starts from
		/// them.
		/// </summary>
		public void StoreDefaults()
		{
			DefaultCompIndex = _listComp.SelectedIndex;
			DefaultSizeIndex = _listSize.SelectedIndex;
			DefaultSelection = _listObjects.SelectedObjectName;
		}
		#region Event Handlers
		/// <summary>
		/// Subscriptions go straight to the inner list view.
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
		#endregion
		#region Selection Handlers
		public string SelectedObjectName
		{
			get { return _listObjects.SelectedObjectName; }
			set
			{
				// Before SetBinding, _gameData is null and the assignment is ignored.
				if (_gameData != null)
				{
					foreach (StellarObjectType sot in _gameData.StellarObjectTypes)
					{
						if (sot.Name == value)
						{
							_updating = true;
							_listComp.SelectedIndex = _listComp.Items.IndexOf(sot.FieldComp.AsString());
							// A null size maps to "Any", and a size missing from the combo maps to
							// index 0 through Math.Max.
							_listSize.SelectedIndex = Math.Max(0, _listSize.Items.IndexOf(sot.StellarSize ?? "Any"));
							_updating = false;
							SetToSelection();
							break;
						}
					}
					// The list selection is set even when no type has that name; in that case the
					// combos keep their values.
					_listObjects.SelectedObjectName = value;
				}
			}
		}

		/// <summary>
		/// Only asteroid types pass. A non-"Any" size or composition must then match exactly; for
		/// example, size "Large" with composition Any accepts every Large field.
		/// </summary>
		private bool FilterObject(StellarObjectType obj)
		{
			if (obj.PhysicalType != StellarObjectPhysicalType.Asteroids)
			{
				return false;
			}
			if (_selectedSize != "Any" && obj.StellarSize != _selectedSize)
			{
				return false;
			}
			if (_selectedComp != PlanetComposition.Any && obj.FieldComp != _selectedComp)
			{
				return false;
			}
			return true;
		}
		private void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			if (!_updating)
				SetToSelection();
		}
		/// <summary>
		/// The filter fields must be updated before Populate, because FilterObject reads them. Both
		/// combos need a selection.
		/// </summary>
		private void SetToSelection()
		{
			_selectedSize = (String)_listSize.Items[_listSize.SelectedIndex];
			_selectedComp = ((String)_listComp.Items[_listComp.SelectedIndex]).AsPlanetComposition();
			_listObjects.Populate();
		}
		#endregion
	}
}
