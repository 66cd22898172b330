/*
 * Hosts the quadrant map with a toolbar for adding systems, choosing quadrant and system types,
 * setting a system count and randomizing, plus a status line that shows hints. SetBinding hands
 * the same SolarSystem list to the map, so every edit here changes that shared list and is then
 * shown with Invalidate. Clicks on the map reach this control through QuadrantClicked and
 * QuadrantChanged, and every change sets IsDirty, which raises IsDirtyChanged once per transition.
 * SetBinding must run before adding or randomizing, because those steps read the selected list
 * items and _gameData.
 */
namespace Genesis.Forms
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Windows.Forms;
  using Genesis.SE5;
  using Genesis.SE5.Data;

  /// <summary>
  /// User Control that lets the user manipulate the systems and warps of a quadrant.
  /// </summary>
  /// <remarks>
  /// The user can:
  /// - add individual systems of a specified type
  /// - move the systems
  /// - create warps between systems
  /// - create a random quadrant of a specific type of quadrant
  /// - create random systems of a specific type for the selected systems
  /// </remarks>
  internal class QuadrantEditControl : UserControl
  {
    /// <summary>
    /// Game data from SetBinding; it stays null until then, and the type lists stay empty.
    /// </summary>
    private GameData _gameData;
    /// <summary>
    /// Menu item whose action the main part of the split button repeats; SelectRandom keeps it in
    /// step with that button's checked item and text.
    /// </summary>
    private ToolStripMenuItem _selectedRandom;
    /// <summary>
    /// The list shared with _quadrantControl, so additions made here appear on the map.
    /// </summary>
    private List<SolarSystem> _systems;
    private bool _dirty;

    private IContainer components;
    private QuadrantControl _quadrantControl;
    private ToolStrip _toolStrip;
    private Panel _panelClient;
    private ToolStripButton _btnAdd;
    private ToolStripSeparator toolStripSeparator1;
    private StatusStrip statusStrip1;
    private ToolStripStatusLabel _statusLabel;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripLabel _lblQuadrantType;
    private ToolStripComboBox _listQuadrant;
    private ToolStripLabel _lblSystemType;
    private ToolStripComboBox _listSystemType;
    private ToolStripLabel toolStripLabel1;
    private ToolStripTextBox _txtSystems;
    private ToolStripSplitButton _btnRandomize;
    private ToolStripMenuItem _btnRandomizeQuadrant;
    private ToolStripMenuItem _btnRandomizeSystem;

    public QuadrantEditControl()
    {
      this.InitializeComponent();

      // Subscribed after InitializeComponent, because the child control does not exist before it.
      _quadrantControl.QuadrantChanged += this.OnQuadrantChanged;
      _quadrantControl.QuadrantClicked += this.OnQuadrantClick;

      // Makes quadrant randomizing the default action; _selectedRandom is still null here, so
      // there is nothing to uncheck.
      this.SelectRandom(_btnRandomizeQuadrant);
    }

    /// <summary>
    /// Centers the map in the panel. With a 698 by 456 client area and a 670 by 490 map, left is 14
    /// and top is -17, so a panel smaller than the map crops it evenly on both sides.
    /// </summary>
    private void OnSizeChanged(object sender, EventArgs e)
    {
      var clientSize = _panelClient.ClientSize;
      var width = clientSize.Width - _quadrantControl.Width;
      var left = width / 2;
      var height = _panelClient.ClientSize.Height - _quadrantControl.Height;
      var top = height / 2;
      _quadrantControl.Location = new System.Drawing.Point(left, top);
    }

    public void SetBinding(List<SolarSystem> systems, GameData gameData )
    {
      _gameData = gameData;
      _systems = systems;

      // The map gets the same list instance, not a copy.
      _quadrantControl.SetBinding(_systems, gameData);

      if (_gameData != null)
      {
        _listQuadrant.BeginUpdate();
        _listQuadrant.Items.Clear();

        foreach (var type in gameData.QuadrantTypes)
        {
          _listQuadrant.Items.Add(new QuadrantItem(type));
        }

        _listQuadrant.EndUpdate();
        // Selects the first quadrant type so the randomize and add steps always find a selected
        // item.
        _listQuadrant.SelectedIndex = 0;

        _listSystemType.BeginUpdate();
        _listSystemType.Items.Clear();
        // The first entry has a null type, which shows as "Random" and is selected by default.
        _listSystemType.Items.Add(new SystemItem(null));

        foreach (var type in gameData.SystemTypes)
        {
          _listSystemType.Items.Add(new SystemItem(type));
        }

        _listSystemType.EndUpdate();
        _listSystemType.SelectedIndex = 0;
      }
    }

    public event EventHandler IsDirtyChanged;

    /// <summary>
    /// Whether the parent object (the quadrant file) should be saved.
    /// </summary>
    public bool IsDirty
    {
      get
      {
        return _dirty;
      }
      set
      {
        // The event fires only on a real change, so setting true on every edit raises it once
        // until the owner resets the flag.
        if (value != _dirty )
        {
          _dirty = value;

          // Raise the event
          if ( this.IsDirtyChanged != null )
          {
            this.IsDirtyChanged(this, System.EventArgs.Empty);
          }
        }
      }
    }

    /// <summary>
    /// Quadrant control changed
    /// </summary>
    private void OnQuadrantChanged(object sender, EventArgs e)
    {
      IsDirty = true;
    }

    /// <summary>
    /// Addition button clicked
    /// </summary>
    private void OnClickAdd(object sender, EventArgs e)
    {
      // The button is toggled here by hand. While it is checked, the map raises QuadrantClicked
      // instead of selecting, and the status text tells the user so.
      bool isSelected = !_btnAdd.Checked;
      _btnAdd.Checked = isSelected;
      _quadrantControl.ClickMode = isSelected ? Forms.QuadrantClickMode.FireEvent : Forms.QuadrantClickMode.SelectMulti;
      _statusLabel.Text = isSelected ? "Click the quadrant map to create a system of the selected type." : "Use left mouse button to select and move systems; drag with right mouse button to create warps.";
    }

    /// <summary>
    /// User clicked on the quadrant - we need to create a system if the [Add Systems] button is checked.
    /// </summary>
    private void OnQuadrantClick(object sender, QuadrantClickEventArgs e)
    {
      // Clicks count only while in add mode.
      if (!_btnAdd.Checked)
      {
        return;
      }

      // A system is added only where no other system sits, so each grid point holds at most one
      // system.
      foreach (var system in _systems)
      {
        if (system.X == e.QuadrantPoint.X)
        {
          if (system.Y == e.QuadrantPoint.Y)
          {
            return;
          }
        }
      }

      var systemType = ((SystemItem)_listSystemType.SelectedItem).SystemType;
      // With "Random" selected, a type is drawn for the chosen quadrant type.
      if (systemType == null)
      {
        var quadrantType = ((QuadrantItem)_listQuadrant.SelectedItem).QuadrantType;
        systemType = Universe.GetRandomSystemType(_gameData, quadrantType);
      }

      var newSystem = new SolarSystem();
      newSystem.X = e.QuadrantPoint.X;
      newSystem.Y = e.QuadrantPoint.Y;
      // The name is chosen against the current list before the new system is added, so it cannot
      // clash with itself.
      newSystem.Name = Universe.GetUnusedSystemName(_gameData, _systems);
      newSystem.Randomize(systemType, _gameData);

      _systems.Add(newSystem);
      _quadrantControl.Invalidate();

      // Signal that the quadrant file needs to be saved
      IsDirty = true;
    }

    private void OnQuadrantTypeChanged(object sender, EventArgs e)
    {
    }

    private void OnSystemTypeChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Get the currently selected system.
    /// </summary>
    public SolarSystem SelectedSystem
    {
      get
      {
        if (_quadrantControl.Selection.Count > 0)
        {
          // With several systems selected, only the first one is returned.
          return _quadrantControl.Selection[0];
        }
        return null;
      }
    }

    /// <summary>
    /// Randomize the selection.
    /// </summary>
    private void OnClickRandomize(object sender, EventArgs e)
    {
      // The main button face repeats whichever action was last chosen from its drop-down.
      if (_selectedRandom == _btnRandomizeQuadrant)
      {
        RandomizeQuadrant();
      }
      else if (_selectedRandom == _btnRandomizeSystem)
      {
        this.RandomizeSystem();
      }
    }

    /// <summary>
    /// Set the randomize quadrant as the default randomize action.
    /// </summary>
    private void OnClickRandomizeQuadrant(object sender, EventArgs e)
    {
      // Choosing from the drop-down both changes the default and runs the action at once.
      this.SelectRandom(_btnRandomizeQuadrant);
      this.RandomizeQuadrant();
    }

    /// <summary>
    /// Set the randomize system as the default randomize action.
    /// </summary>
    private void OnClickRandomizeSystem(object sender, EventArgs e)
    {
      this.SelectRandom(_btnRandomizeSystem);
      this.RandomizeSystem();
    }

    /// <summary>
    /// Randomize the quadrant.
    /// </summary>
    private void RandomizeQuadrant()
    {
      var quadrantTypeItem = (QuadrantItem)_listQuadrant.SelectedItem;
      if (quadrantTypeItem == null)
      {
        return;
      }

      var quadrantType = quadrantTypeItem.QuadrantType;
      int systemCount;
      // A count that is not an integer or lies outside 2 to MaxSystems aborts without any message.
      // The validating handler normally stops such text from being entered.
      if (!int.TryParse(_txtSystems.Text, out systemCount) || systemCount < 2 || systemCount > _gameData.Settings.MaxSystems)
      {
        return;
      }

      Universe.Create(quadrantType, 99, systemCount, _gameData, _systems);

      // Clear the selection
      _quadrantControl.Selection.Clear();

      _quadrantControl.Invalidate();

      // Signal that the quadrant file needs to be saved
      IsDirty = true;
    }

    /// <summary>
    /// Randomize each system.
    /// </summary>
    private void RandomizeSystem()
    {
      // Used to pick a random system type when "Random" is selected as the system type
      var quadrantType = ((QuadrantItem)_listQuadrant.SelectedItem).QuadrantType;

      // When "Random" is selected, each selected system draws its own type, so three selected
      // systems may end up with three different types.
      var selectedSystemType = ((SystemItem)_listSystemType.SelectedItem).SystemType;
      foreach (var system in _quadrantControl.Selection)
      {
        var systemType = selectedSystemType;
        if (systemType == null)
        {
          systemType = Universe.GetRandomSystemType(_gameData, quadrantType);
        }
        system.Randomize(systemType, _gameData);

        // Set inside the loop, so an empty selection leaves the dirty flag as it was, though the
        // map is still redrawn.
        IsDirty = true;
      }
      _quadrantControl.Invalidate();
    }

    private void SelectRandom(ToolStripMenuItem item)
    {
      if (_selectedRandom != null)
      {
        _selectedRandom.Checked = false;
      }

      _selectedRandom = item;
      // The split button shows the text of the chosen item, so the user can see which action a
      // click runs.
      _btnRandomize.Text = item.Text;
      _selectedRandom.Checked = true;
    }

    /// <summary>
    /// Verify that the systems text box contains a valid value.
    /// </summary>
    private void OnSystemsValidating(object sender, CancelEventArgs e)
    {
      int value;
      if (!int.TryParse(_txtSystems.Text, out value))
      {
        // Non-numeric text keeps the focus in the box.
        e.Cancel = true;
        return;
      }

      // Cancelling keeps focus in the text box until the count is an integer from 2 to MaxSystems,
      // for example 40 with the default text. With no mod loaded there is no maximum yet.
      e.Cancel = (value < 2 || (_gameData != null && value > _gameData.Settings.MaxSystems));
    }

    public event EventHandler SystemActivated;

    /// <summary>
    /// Double-click an individual system
    /// </summary>
    private void OnQuadDoubleClick(object sender, EventArgs e)
    {
      // Raised only for exactly one selected system, so handlers can read SelectedSystem.
      if (_quadrantControl.Selection.Count == 1 && this.SystemActivated != null)
      {
        this.SystemActivated(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the toolbar, the centered map inside a docked panel, and the status strip. The
    /// systems box starts at 40, and the panel's SizeChanged event drives the centering.
    /// </summary>
    private void InitializeComponent()
    {
      this._quadrantControl = new QuadrantControl();
      this._toolStrip = new System.Windows.Forms.ToolStrip();
      this._btnAdd = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this._lblQuadrantType = new System.Windows.Forms.ToolStripLabel();
      this._listQuadrant = new System.Windows.Forms.ToolStripComboBox();
      this._lblSystemType = new System.Windows.Forms.ToolStripLabel();
      this._listSystemType = new System.Windows.Forms.ToolStripComboBox();
      this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
      this._txtSystems = new System.Windows.Forms.ToolStripTextBox();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this._btnRandomize = new System.Windows.Forms.ToolStripSplitButton();
      this._btnRandomizeQuadrant = new System.Windows.Forms.ToolStripMenuItem();
      this._btnRandomizeSystem = new System.Windows.Forms.ToolStripMenuItem();
      this._panelClient = new System.Windows.Forms.Panel();
      this.statusStrip1 = new System.Windows.Forms.StatusStrip();
      this._statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
      this._toolStrip.SuspendLayout();
      this._panelClient.SuspendLayout();
      this.statusStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // _quadrantControl
      // 
      this._quadrantControl.Location = new System.Drawing.Point(0, 0);
      this._quadrantControl.Name = "_quadrantControl";
      this._quadrantControl.Size = new System.Drawing.Size(670, 490);
      this._quadrantControl.TabIndex = 0;
      this._quadrantControl.Text = "quadrantControl1";
      this._quadrantControl.DoubleClick += new System.EventHandler(this.OnQuadDoubleClick);
      // 
      // _toolStrip
      // 
      this._toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this._toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this._btnAdd,
        this.toolStripSeparator2,
        this._lblQuadrantType,
        this._listQuadrant,
        this._lblSystemType,
        this._listSystemType,
        this.toolStripLabel1,
        this._txtSystems,
        this.toolStripSeparator1,
        this._btnRandomize});
      this._toolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
      this._toolStrip.Location = new System.Drawing.Point(0, 0);
      this._toolStrip.Name = "_toolStrip";
      this._toolStrip.Size = new System.Drawing.Size(698, 46);
      this._toolStrip.TabIndex = 1;
      this._toolStrip.Text = "toolStrip1";
      // 
      // _btnAdd
      // 
      this._btnAdd.Image = Genesis.Properties.Resources.add_system;
      this._btnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
      this._btnAdd.Name = "_btnAdd";
      this._btnAdd.Size = new System.Drawing.Size(88, 20);
      this._btnAdd.Text = "Add systems";
      this._btnAdd.ToolTipText = "Add systems of the selected type";
      this._btnAdd.Click += new System.EventHandler(this.OnClickAdd);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new System.Drawing.Size(6, 23);
      // 
      // _lblQuadrantType
      // 
      this._lblQuadrantType.Name = "_lblQuadrantType";
      this._lblQuadrantType.Size = new System.Drawing.Size(82, 13);
      this._lblQuadrantType.Text = "Quadrant type:";
      // 
      // _listQuadrant
      // 
      this._listQuadrant.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._listQuadrant.Name = "_listQuadrant";
      this._listQuadrant.Size = new System.Drawing.Size(121, 21);
      this._listQuadrant.ToolTipText = "Quadrant type to use when randomizing the quadrant";
      this._listQuadrant.SelectedIndexChanged += new System.EventHandler(this.OnQuadrantTypeChanged);
      // 
      // _lblSystemType
      // 
      this._lblSystemType.Name = "_lblSystemType";
      this._lblSystemType.Size = new System.Drawing.Size(71, 13);
      this._lblSystemType.Text = "System type:";
      // 
      // _listSystemType
      // 
      this._listSystemType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._listSystemType.Name = "_listSystemType";
      this._listSystemType.Size = new System.Drawing.Size(121, 21);
      this._listSystemType.ToolTipText = "System type to use when manually adding systems or randomizing the selected systems";
      this._listSystemType.SelectedIndexChanged += new System.EventHandler(this.OnSystemTypeChanged);
      // 
      // toolStripLabel1
      // 
      this.toolStripLabel1.Name = "toolStripLabel1";
      this.toolStripLabel1.Size = new System.Drawing.Size(51, 13);
      this.toolStripLabel1.Text = "Systems:";
      // 
      // _txtSystems
      // 
      this._txtSystems.Name = "_txtSystems";
      this._txtSystems.Size = new System.Drawing.Size(50, 21);
      this._txtSystems.Text = "40";
      this._txtSystems.Validating += new System.ComponentModel.CancelEventHandler(this.OnSystemsValidating);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(6, 23);
      // 
      // _btnRandomize
      // 
      this._btnRandomize.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this._btnRandomizeQuadrant,
        this._btnRandomizeSystem});
      this._btnRandomize.Image = Genesis.Properties.Resources.dice;
      this._btnRandomize.ImageTransparentColor = System.Drawing.Color.Magenta;
      this._btnRandomize.Name = "_btnRandomize";
      this._btnRandomize.Size = new System.Drawing.Size(138, 20);
      this._btnRandomize.Text = "Randomize quadrant";
      this._btnRandomize.ButtonClick += new System.EventHandler(this.OnClickRandomize);
      // 
      // _btnRandomizeQuadrant
      // 
      this._btnRandomizeQuadrant.Name = "_btnRandomizeQuadrant";
      this._btnRandomizeQuadrant.Size = new System.Drawing.Size(187, 22);
      this._btnRandomizeQuadrant.Text = "Randomize quadrant";
      this._btnRandomizeQuadrant.Click += new System.EventHandler(this.OnClickRandomizeQuadrant);
      // 
      // _btnRandomizeSystem
      // 
      this._btnRandomizeSystem.Name = "_btnRandomizeSystem";
      this._btnRandomizeSystem.Size = new System.Drawing.Size(187, 22);
      this._btnRandomizeSystem.Text = "Randomize system(s)";
      this._btnRandomizeSystem.Click += new System.EventHandler(this.OnClickRandomizeSystem);
      // 
      // _panelClient
      // 
      this._panelClient.Controls.Add(this._quadrantControl);
      this._panelClient.Dock = System.Windows.Forms.DockStyle.Fill;
      this._panelClient.Location = new System.Drawing.Point(0, 46);
      this._panelClient.Name = "_panelClient";
      this._panelClient.Size = new System.Drawing.Size(698, 456);
      this._panelClient.TabIndex = 2;
      this._panelClient.SizeChanged += new System.EventHandler(this.OnSizeChanged);
      // 
      // statusStrip1
      // 
      this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this._statusLabel});
      this.statusStrip1.Location = new System.Drawing.Point(0, 502);
      this.statusStrip1.Name = "statusStrip1";
      this.statusStrip1.Size = new System.Drawing.Size(698, 22);
      this.statusStrip1.TabIndex = 3;
      this.statusStrip1.Text = "statusStrip1";
      // 
      // _statusLabel
      // 
      this._statusLabel.Name = "_statusLabel";
      this._statusLabel.Size = new System.Drawing.Size(478, 17);
      this._statusLabel.Text = "Use left mouse button to select and move systems; drag with right mouse button to create warps.";
      // 
      // QuadrantEditControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._panelClient);
      this.Controls.Add(this.statusStrip1);
      this.Controls.Add(this._toolStrip);
      this.Name = "QuadrantEditControl";
      this.Size = new System.Drawing.Size(698, 524);
      this._toolStrip.ResumeLayout(false);
      this._toolStrip.PerformLayout();
      this._panelClient.ResumeLayout(false);
      this.statusStrip1.ResumeLayout(false);
      this.statusStrip1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    /// <summary>
    /// Item in the quadrant type list.
    /// </summary>
    private class QuadrantItem
    {
      /// <summary>
      /// The combo box shows each entry through ToString, which displays the type name.
      /// </summary>
      private QuadrantType _quadrantType;

      public QuadrantItem(QuadrantType quadrantType)
      {
        _quadrantType = quadrantType;
      }

      public QuadrantType QuadrantType
      {
        get { return _quadrantType; }
      }

      public override string ToString()
      {
        return _quadrantType.Name;
      }
    }

    /// <summary>
    /// Item in the system type list; a null system type stands for a random type.
    /// </summary>
    private class SystemItem
    {
      private SystemType _systemType;

      public SystemItem(SystemType systemType)
      {
        _systemType = systemType;
      }

      public SystemType SystemType
      {
        get { return _systemType; }
      }

      public override string ToString()
      {
        // A null type is the "Random" entry added first by SetBinding.
        if (_systemType == null)
        {
          return "Random";
        }
        return _systemType.Name;
      }
    }
  }
}
