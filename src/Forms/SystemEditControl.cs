/*
 * Edits the solar systems of a quadrant. A quadrant map on the left picks the system, the central
 * system map shows its objects, and property grids plus an abilities list on the right edit
 * whatever is selected. SetBinding supplies the systems and game data, and NotifyVisible then
 * makes sure some system is selected. A quadrant selection change rebinds the system map and
 * resets the object selection, which refreshes the property grid, the abilities list and the
 * ability toolbar in that order. In add mode, clicks on the system map create objects of the type
 * chosen in the toolbar combo. Every edit sets IsDirty, which raises IsDirtyChanged only when the
 * flag actually flips.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Genesis.SE5;
using Genesis.SE5.Data;

namespace Genesis.Forms
{
	internal class SystemEditControl : UserControl
	{
		/// <summary>
		/// Set by SetBinding and used as the lock object shared by OnGetEditorBinding and
		/// OnClickFind.
		/// </summary>
		GameData _gameData;
		bool _dirty;
		List<SolarSystem> _systems;
		/// <summary>
		/// The very ability list of the shown object or system, so adding or removing edits the
		/// model directly; null when nothing is selected, which disables both ability buttons.
		/// </summary>
		List<AbilityEntry> _selectedAbils;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private SystemControl _systemControl;
		private QuadrantControl _quadControl;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label _lblProperties;
		private System.Windows.Forms.PropertyGrid _gridSelection;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ListView _listAbil;
		private System.Windows.Forms.ToolStrip _toolsAbil;
		private System.Windows.Forms.ToolStripButton _btnAbilAdd;
		private System.Windows.Forms.ToolStripButton _btnAbilRemove;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.PropertyGrid _gridAbility;
		private System.Windows.Forms.ToolStrip _toolsSystem;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ToolStripButton _btnSysAdd;
		private System.Windows.Forms.ToolStripComboBox _listTypes;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.ToolStripButton _btnFind;

		public SystemEditControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			_quadControl.ViewScale = 4;
			// Both grids share one handler, so an edit in either one repaints the system map and
			// marks the workspace dirty.
			_gridSelection.PropertyValueChanged += OnPropertyValueChanged;
			_gridAbility.PropertyValueChanged += OnPropertyValueChanged;
			// Static event, so this handler stays subscribed until Dispose and keeps this control
			// reachable; the dialog editor asks for game data and images here.
			StellarObjectTypeEditor.GetEditorBinding += OnGetEditorBinding;
		}

		void OnGetEditorBinding(object sender, GetEditorBindingEventArgs e)
		{
			// With nothing bound, the event args are left untouched.
			if (_gameData != null)
				lock (_gameData)
				{
					e.GameData = _gameData;
					e.PlanetImages = _systemControl.PlanetImages.GetImageList();
				}
		}

		void OnPropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			_systemControl.Invalidate();
			IsDirty = true;

			// Figure out if the selected stellar object type changed, and
			// refresh the appropriate item in the list control
			for (int i = 0; i < _listAbil.Items.Count; i++)
			{
				// A grid edit to an entry's AbilityType does not change its row text; this loop
				// copies the new type onto any row that differs, so a row still showing "Ability
				// Type" picks up the typed name.
				string txt = _listAbil.Items[i].Text;
				string val = ((AbilityEntry)_listAbil.Items[i].Tag).AbilityType;
				if (val != txt)
					_listAbil.Items[i].Text = val;
			}
		}

		public void SetBinding(List<SolarSystem> systems, GameData gameData)
		{
			// Resets any earlier add mode; the Add objects button is unchecked below to match.
			_systemControl.ClickMode = SystemClickMode.Select;
			_gameData = gameData;
			_systems = systems;

			// No system yet; a quadrant selection change binds one through
			// OnSelectedSystemChanged.
			_systemControl.SetBinding(null, gameData);
			_quadControl.SetBinding(systems, gameData);

			_listTypes.BeginUpdate();
			// Warp points are left out of the types offered for placement. The list is cleared
			// first, so a new binding replaces the types of the previous one.
			_listTypes.Items.Clear();
			if (_gameData != null)
				for (int i = 0; i < _gameData.StellarObjectTypes.Count; i++)
					if (_gameData.StellarObjectTypes[i].PhysicalType != StellarObjectPhysicalType.WarpPoint)
						_listTypes.Items.Add(_gameData.StellarObjectTypes[i]);
			_listTypes.EndUpdate();
			// Selecting the first type keeps a type chosen for OnHexClicked; an empty list leaves
			// the combo disabled.
			if (_listTypes.Items.Count > 0)
			{
				_listTypes.Enabled = true;
				_listTypes.SelectedIndex = 0;
			}
			else
				_listTypes.Enabled = false;

			_btnSysAdd.Checked = false;
			// Adding objects is allowed only while game data is bound.
			_btnSysAdd.Enabled = _gameData != null;
		}

		/// <summary>
		/// Select this system in the systems tab, including updating the system browser
		/// display
		/// </summary>
		/// <param name="system">System to select</param>
		public void SelectSystem(SolarSystem system)
		{
			// Leaves this system as the only entry in the quadrant selection.
			_quadControl.Selection.Clear();
			_quadControl.Selection.Add(system);
		}

		public event EventHandler IsDirtyChanged;

		public bool IsDirty
		{
			get { return _dirty; }
			set
			{
				// Assigning the current value raises nothing, so repeated edits fire
				// IsDirtyChanged once.
				if (_dirty != value)
				{
					_dirty = value;
					if (IsDirtyChanged != null)
						IsDirtyChanged(this, EventArgs.Empty);
				}
			}
		}

		public void NotifyVisible()
		{
			// Ensure we have at least one item selected
			if (_quadControl.Selection.Count == 0)
				if (_systems !=null && _systems.Count > 0)
					_quadControl.Selection.Add(_systems[0]);
		}

		void OnSelectedSystemChanged(object sender, EventArgs e)
		{
			// Only the first selected system is shown; the object selection falls back to the
			// system itself.
			SolarSystem sys = null;
			if (_quadControl.Selection.Count > 0)
				sys = _quadControl.Selection[0];

			_systemControl.SetBinding(sys, _gameData);
			SelectObject(null);
		}

		void SelectObject(StellarObject obj)
		{
			// Show proper control depending on whether a specific object has been selected
			// or not. Also, show proper abilities.
			if (obj == null)
			{
				// With no object, the grid shows the selected system and its abilities, or nothing
				// if no system is selected.
				SolarSystem sys = null;
				if (_quadControl.Selection.Count > 0)
					sys = _quadControl.Selection[0];
				_gridSelection.SelectedObject = sys;
				if (sys != null)
					ShowAbilities(sys.AbilityList);
				else
					ShowAbilities(null);
			}
			else
			{
				// Ensure any correct changes are applied
				StellarObject.UpdateStellarObjectTypes(_gameData, obj);

				_gridSelection.SelectedObject = obj;
				ShowAbilities(obj.Abilities);
			}
		}

		void ShowAbilities(List<AbilityEntry> abilities)
		{
			// Stored before the rows are rebuilt, because SetAbilToolBar reads it to enable the
			// buttons.
			_selectedAbils = abilities;

			_listAbil.BeginUpdate();
			_listAbil.Items.Clear();
			if (abilities != null)
				for (int i = 0; i < abilities.Count; i++)
				{
					ListViewItem item = new ListViewItem(abilities[i].AbilityType);
					// The tag carries the entry itself, so the ability grid and removal reach the
					// model object from the row.
					item.Tag = abilities[i];
					_listAbil.Items.Add(item);
				}
			_listAbil.EndUpdate();
			SetAbilToolBar();
		}

		void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			SetAbilToolBar();
		}

		void SetAbilToolBar()
		{
			// The ability grid shows the entry of the first selected row, or nothing.
			if (_listAbil.Items.Count == 0 || _listAbil.SelectedItems.Count == 0)
				_gridAbility.SelectedObject = null;
			else
				_gridAbility.SelectedObject = _listAbil.SelectedItems[0].Tag;

			if (_selectedAbils == null)
				_btnAbilAdd.Enabled = _btnAbilRemove.Enabled = false;
			else
			{
				_btnAbilAdd.Enabled = true;
				// Remove is enabled only while a row is selected.
				_btnAbilRemove.Enabled =
					(_listAbil.Items.Count > 0 && _listAbil.SelectedItems.Count > 0);
			}
		}

		void OnAbilClickAdd(object sender, EventArgs e)
		{
			// Set some default values
			AbilityEntry entry = new AbilityEntry();

			// Various types of ability with different descriptions
			object obj = _gridSelection.SelectedObject;
			// Defaults depend on what the property grid shows: planets get an object scope,
			// systems a system scope, anything else (such as a star or storm) a sector scope.
			if (obj is Planet)
			{
				entry.Scope = "Space Object";
				entry.Description = "Description";
			}
			else if (obj is SolarSystem)
			{
				entry.Scope = "System - All";
				entry.Description = "[%ScopeSystemName%] [%Amount1%] [%Amount2%]";
			}
			else
			{
				entry.Scope = "Sector - All";
				entry.Description = "Sector [%ScopeSector%] [%Amount1%] [%Amount2%]";
			}

			entry.AbilityType = "Ability Type";
			// Formulas are strings, each starting out as "0".
			entry.Amount1Formula = "0";
			entry.Amount2Formula = "0";
			entry.RangeFormula = "0";

			// Now add it to the system
			_selectedAbils.Add(entry);

			// Update the display
			ListViewItem litem = new ListViewItem(entry.AbilityType);
			litem.Tag = entry;
			_listAbil.Items.Add(litem);
			// Selecting the new row alone raises SelectedIndexChanged, which shows the entry in
			// the ability grid and refreshes the buttons.
			_listAbil.SelectedItems.Clear();
			litem.Selected = true;

			// Mark everything dirty
			IsDirty = true;
		}

		void OnAbilClickRemove(object sender, EventArgs e)
		{
			// Removes only the first selected row, from the model list and from the view; the
			// toolbar refresh then clears the ability grid.
			if (_listAbil.SelectedItems.Count > 0)
			{
				// Update selected abilities
				_selectedAbils.Remove((AbilityEntry)_listAbil.SelectedItems[0].Tag);
				_listAbil.Items.Remove(_listAbil.SelectedItems[0]);
			}
			SetAbilToolBar();
		}

		void OnClickAddObjects(object sender, EventArgs e)
		{
			// Toggles add mode: while checked, clicks on the system map raise HexClicked instead
			// of selecting objects.
			bool value = _btnSysAdd.Checked = !_btnSysAdd.Checked;
			_systemControl.ClickMode =
				value ? SystemClickMode.FireEvent : SystemClickMode.Select;
		}

		void OnSelectedObjectMoved(object sender, EventArgs e)
		{
			// Make sure the property grid stays up to date
			_gridSelection.Refresh();
			IsDirty = true;
		}

		void OnSelectedObjectChanged(object sender, EventArgs e)
		{
			// Update property grid
			SelectObject(_systemControl.SelectedObject);
		}

		void OnHexClicked(object sender, SystemClickEventArgs e)
		{
			StellarObjectType stype = (StellarObjectType)_listTypes.SelectedItem;
			// Nothing is placed while no system is selected.
			if (_quadControl.Selection.Count == 0)
				return;
			SolarSystem sys = _quadControl.Selection[0];

			// Add the selected item
			StellarObject obj = null;
			// Planets get a name unused in the system; asteroid fields get a number from 0 to 999
			// padded to four digits, e.g. 7 gives "Asteroid field 0007"; stars, destroyed stars
			// and storms keep their default name.
			if (stype.PhysicalType == StellarObjectPhysicalType.Planet)
			{
				obj = new Planet(stype);
				obj.Name = Universe.GetUnusedPlanetName(sys);
			}
			else if (stype.PhysicalType == StellarObjectPhysicalType.Star ||
					 stype.PhysicalType == StellarObjectPhysicalType.DestroyedStar)
				obj = new Star(stype);
			else if (stype.PhysicalType == StellarObjectPhysicalType.Storm)
				obj = new Storm(stype);
			else if (stype.PhysicalType == StellarObjectPhysicalType.Asteroids)
			{
				obj = new Asteroid(stype);
				obj.Name = string.Format("Asteroid field {0:0000}", Universe.rand.Next(1000));
			}

			// Now add this at the right spot
			obj.X = e.HexPoint.X;
			obj.Y = e.HexPoint.Y;
			// The object lands on the clicked hex, is added to the system and then selected on the
			// map.
			sys.ObjectList.Add(obj);

			// Reselect the object
			_systemControl.SelectedObject = obj;

			// Mark workspace as dirty
			IsDirty = true;
		}

		void OnClickFind(object sender, EventArgs e)
		{
			// Locks the same object as OnGetEditorBinding; with no game data bound there is
			// nothing to find, and locking null would throw.
			if (_gameData == null)
				return;
			// The lock is held for the whole modal dialog.
			lock (_gameData)
			{
				// Create a form that shows a list of stellar object types that
				// the user can search and select from
				SelectObjectMultiForm form = new SelectObjectMultiForm(_gameData,
					_systemControl.PlanetImages.GetImageList());

				if (form.ShowDialog(FindForm()) == DialogResult.OK)
				{
					// Locate item in list box
					string name = form.SelectedObjectName;
					// The first type with the chosen name becomes selected; if no type matches,
					// the selection stays as it was, as for warp point types, which SetBinding
					// leaves out.
					for (int i = 0; i < _listTypes.Items.Count; i++)
					{
						StellarObjectType type = (StellarObjectType)_listTypes.Items[i];
						if (type.Name == name)
						{
							_listTypes.SelectedIndex = i;
							break;
						}
					}
				}
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Detaches from the static event so it no longer holds this control.
				StellarObjectTypeEditor.GetEditorBinding -= OnGetEditorBinding;
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SystemEditControl));
			this.panel1 = new System.Windows.Forms.Panel();
			this._quadControl = new Genesis.Forms.QuadrantControl();
			this.label1 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this._listAbil = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this._toolsAbil = new System.Windows.Forms.ToolStrip();
			this.label2 = new System.Windows.Forms.Label();
			this._toolsSystem = new System.Windows.Forms.ToolStrip();
			this._listTypes = new System.Windows.Forms.ToolStripComboBox();
			this._systemControl = new Genesis.Forms.SystemControl();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this._btnSysAdd = new System.Windows.Forms.ToolStripButton();
			this._gridSelection = new System.Windows.Forms.PropertyGrid();
			this._gridAbility = new System.Windows.Forms.PropertyGrid();
			this._btnFind = new System.Windows.Forms.ToolStripButton();
			this._lblProperties = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this._btnAbilAdd = new System.Windows.Forms.ToolStripButton();
			this._btnAbilRemove = new System.Windows.Forms.ToolStripButton();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this._toolsAbil.SuspendLayout();
			this._toolsSystem.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this._gridSelection);
			this.panel1.Controls.Add(this._lblProperties);
			this.panel1.Controls.Add(this._quadControl);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(268, 603);
			this.panel1.TabIndex = 0;
			// 
			// _quadControl
			// 
			this._quadControl.ClickMode = Genesis.Forms.QuadrantClickMode.SelectSimple;
			this._quadControl.Cursor = System.Windows.Forms.Cursors.Arrow;
			this._quadControl.Dock = System.Windows.Forms.DockStyle.Top;
			this._quadControl.Location = new System.Drawing.Point(0, 13);
			this._quadControl.Name = "_quadControl";
			this._quadControl.Size = new System.Drawing.Size(268, 196);
			this._quadControl.TabIndex = 0;
			this._quadControl.Text = "quadrantControl1";
			this._quadControl.SelectionChanged += new System.EventHandler(this.OnSelectedSystemChanged);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.SystemColors.ControlDark;
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.ForeColor = System.Drawing.SystemColors.Control;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(268, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Quadrant";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this._gridAbility);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this._listAbil);
			this.panel2.Controls.Add(this._toolsAbil);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel2.Location = new System.Drawing.Point(812, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(260, 603);
			this.panel2.TabIndex = 1;
			// 
			// _listAbil
			// 
			this._listAbil.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
			this._listAbil.Dock = System.Windows.Forms.DockStyle.Top;
			this._listAbil.FullRowSelect = true;
			this._listAbil.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this._listAbil.HideSelection = false;
			this._listAbil.Location = new System.Drawing.Point(0, 36);
			this._listAbil.Name = "_listAbil";
			this._listAbil.Size = new System.Drawing.Size(260, 101);
			this._listAbil.TabIndex = 4;
			this._listAbil.UseCompatibleStateImageBehavior = false;
			this._listAbil.View = System.Windows.Forms.View.Details;
			this._listAbil.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Width = 249;
			// 
			// _toolsAbil
			// 
			this._toolsAbil.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this._toolsAbil.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._btnAbilAdd,
            this._btnAbilRemove});
			this._toolsAbil.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
			this._toolsAbil.Location = new System.Drawing.Point(0, 13);
			this._toolsAbil.Name = "_toolsAbil";
			this._toolsAbil.Size = new System.Drawing.Size(260, 23);
			this._toolsAbil.TabIndex = 5;
			this._toolsAbil.Text = "toolStrip1";
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.SystemColors.ControlDark;
			this.label2.Dock = System.Windows.Forms.DockStyle.Top;
			this.label2.ForeColor = System.Drawing.SystemColors.Control;
			this.label2.Location = new System.Drawing.Point(0, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(260, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Abilities";
			// 
			// _toolsSystem
			// 
			this._toolsSystem.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this._toolsSystem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._btnSysAdd,
            this._listTypes,
            this._btnFind});
			this._toolsSystem.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
			this._toolsSystem.Location = new System.Drawing.Point(271, 0);
			this._toolsSystem.Name = "_toolsSystem";
			this._toolsSystem.Size = new System.Drawing.Size(538, 23);
			this._toolsSystem.TabIndex = 3;
			this._toolsSystem.Text = "toolStrip2";
			// 
			// _listTypes
			// 
			this._listTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._listTypes.Name = "_listTypes";
			this._listTypes.Size = new System.Drawing.Size(200, 21);
			this._listTypes.Sorted = true;
			this._listTypes.ToolTipText = "Select the type of objects to add";
			// 
			// _systemControl
			// 
			this._systemControl.BackColor = System.Drawing.Color.Black;
			this._systemControl.ClickMode = Genesis.Forms.SystemClickMode.Select;
			this._systemControl.Cursor = System.Windows.Forms.Cursors.Arrow;
			this._systemControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._systemControl.Location = new System.Drawing.Point(271, 23);
			this._systemControl.Name = "_systemControl";
			this._systemControl.SelectedObject = null;
			this._systemControl.Size = new System.Drawing.Size(538, 580);
			this._systemControl.TabIndex = 2;
			this._systemControl.SelectedObjectChanged += new System.EventHandler(this.OnSelectedObjectChanged);
			this._systemControl.HexClicked += new Genesis.Forms.SystemClickEventHandler(this.OnHexClicked);
			this._systemControl.SelectedObjectMoved += new System.EventHandler(this.OnSelectedObjectMoved);
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(268, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 603);
			this.splitter1.TabIndex = 4;
			this.splitter1.TabStop = false;
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitter2.Location = new System.Drawing.Point(809, 0);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(3, 603);
			this.splitter2.TabIndex = 5;
			this.splitter2.TabStop = false;
			// 
			// _btnSysAdd
			// 
			this._btnSysAdd.Enabled = false;
			this._btnSysAdd.Image = global::Genesis.Properties.Resources.add_system;
			this._btnSysAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._btnSysAdd.Name = "_btnSysAdd";
			this._btnSysAdd.Size = new System.Drawing.Size(88, 20);
			this._btnSysAdd.Text = "Add objects:";
			this._btnSysAdd.ToolTipText = "Add objects of the selected type";
			this._btnSysAdd.Click += new System.EventHandler(this.OnClickAddObjects);
			// 
			// _gridSelection
			// 
			this._gridSelection.Dock = System.Windows.Forms.DockStyle.Fill;
			this._gridSelection.Location = new System.Drawing.Point(0, 222);
			this._gridSelection.Name = "_gridSelection";
			this._gridSelection.Size = new System.Drawing.Size(268, 381);
			this._gridSelection.TabIndex = 3;
			// 
			// _gridAbility
			// 
			this._gridAbility.Dock = System.Windows.Forms.DockStyle.Fill;
			this._gridAbility.Location = new System.Drawing.Point(0, 150);
			this._gridAbility.Name = "_gridAbility";
			this._gridAbility.Size = new System.Drawing.Size(260, 453);
			this._gridAbility.TabIndex = 7;
			// 
			// _btnFind
			// 
			this._btnFind.Image = global::Genesis.Properties.Resources.Find;
			this._btnFind.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._btnFind.Name = "_btnFind";
			this._btnFind.Size = new System.Drawing.Size(59, 20);
			this._btnFind.Text = "Find...";
			this._btnFind.ToolTipText = "Find stellar object types which match specific criteria";
			this._btnFind.Click += new System.EventHandler(this.OnClickFind);
			// 
			// _lblProperties
			// 
			this._lblProperties.BackColor = System.Drawing.SystemColors.ControlDark;
			this._lblProperties.Dock = System.Windows.Forms.DockStyle.Top;
			this._lblProperties.ForeColor = System.Drawing.SystemColors.Control;
			this._lblProperties.Location = new System.Drawing.Point(0, 209);
			this._lblProperties.Name = "_lblProperties";
			this._lblProperties.Size = new System.Drawing.Size(268, 13);
			this._lblProperties.TabIndex = 2;
			this._lblProperties.Text = "Properties";
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.SystemColors.ControlDark;
			this.label3.Dock = System.Windows.Forms.DockStyle.Top;
			this.label3.ForeColor = System.Drawing.SystemColors.Control;
			this.label3.Location = new System.Drawing.Point(0, 137);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(260, 13);
			this.label3.TabIndex = 6;
			this.label3.Text = "Selected ability";
			// 
			// _btnAbilAdd
			// 
			this._btnAbilAdd.Enabled = false;
			this._btnAbilAdd.Image = global::Genesis.Properties.Resources.add_system;
			this._btnAbilAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._btnAbilAdd.Name = "_btnAbilAdd";
			this._btnAbilAdd.Size = new System.Drawing.Size(77, 20);
			this._btnAbilAdd.Text = "Add ability";
			this._btnAbilAdd.ToolTipText = "Add a new ability to the selected object";
			this._btnAbilAdd.Click += new System.EventHandler(this.OnAbilClickAdd);
			// 
			// _btnAbilRemove
			// 
			this._btnAbilRemove.Enabled = false;
			this._btnAbilRemove.Image = ((System.Drawing.Image)(resources.GetObject("_btnAbilRemove.Image")));
			this._btnAbilRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._btnAbilRemove.Name = "_btnAbilRemove";
			this._btnAbilRemove.Size = new System.Drawing.Size(66, 20);
			this._btnAbilRemove.Text = "Remove";
			this._btnAbilRemove.ToolTipText = "Remove the selected ability";
			this._btnAbilRemove.Click += new System.EventHandler(this.OnAbilClickRemove);
			// 
			// SystemEditControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._systemControl);
			this.Controls.Add(this._toolsSystem);
			this.Controls.Add(this.splitter2);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.Name = "SystemEditControl";
			this.Size = new System.Drawing.Size(1072, 603);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this._toolsAbil.ResumeLayout(false);
			this._toolsAbil.PerformLayout();
			this._toolsSystem.ResumeLayout(false);
			this._toolsSystem.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
