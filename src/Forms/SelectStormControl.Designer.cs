using Genesis.SE5;
using Genesis.SE5.Data;
using System.Collections.Generic;
using System;
namespace Genesis.Forms
{
    internal class SelectStormControl : System.Windows.Forms.UserControl, IStellarObjectSelectControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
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
            this._lblSize.Size = new System.Drawing.Size(57, 13);
            this._lblSize.TabIndex = 0;
            this._lblSize.Text = "Storm Size";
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
            // panel1
            // 
            this.panel1.Controls.Add(this._lblSize);
            this.panel1.Controls.Add(this._listSize);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(519, 24);
            this.panel1.TabIndex = 6;
            // 
            // _listObjects
            // 
            this._listObjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this._listObjects.Filter = null;
            this._listObjects.Location = new System.Drawing.Point(0, 24);
            this._listObjects.Name = "_listObjects";
            this._listObjects.SelectedObjectName = null;
            this._listObjects.Size = new System.Drawing.Size(519, 430);
            this._listObjects.TabIndex = 7;
            // 
            // SelectStormControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._listObjects);
            this.Controls.Add(this.panel1);
            this.Name = "SelectStormControl";
            this.Size = new System.Drawing.Size(519, 454);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label _lblSize;
        private System.Windows.Forms.ComboBox _listSize;
        private System.Windows.Forms.Panel panel1;
        private StellarObjectListView _listObjects;

        private String _selectedSize = "Any";
        private Boolean _updating;
        private static int DefaultSizeIndex;
        private static String DefaultSelection;

        public event EventHandler SelectedObjectNameChanged
        {
            add { _listObjects.SelectedObjectNameChanged += value; }
            remove
            {
                _listObjects.SelectedObjectNameChanged -= value;
            }
        }

        public event EventHandler ItemActivate
        {
            add { _listObjects.ItemActivate += value; }
            remove { _listObjects.ItemActivate -= value; }
        }

        private GameData _gameData;

        public string SelectedObjectName
        {
            get { return _listObjects.SelectedObjectName; }
            set
            {
                if (_gameData != null)
                {
                    foreach (StellarObjectType objType in _gameData.StellarObjectTypes)
                    {
                        if (objType.Name == value)
                        {
                            _updating = true;
                            _listSize.SelectedIndex = Math.Max(0, _listSize.Items.IndexOf(objType.StellarSize ?? "Any"));
                            _updating = false;
                            SetToSelection();
                            break;
                        }
                    }
                    _listObjects.SelectedObjectName = value;
                }
            }
        }


        #region Control Methods
        public SelectStormControl()
        {
            InitializeComponent();
        }

        public void SetBinding(GameData gameData, System.Windows.Forms.ImageList planetImages)
        {
            _updating = true;
            _gameData = gameData;
            _listObjects.SetBinding(gameData, planetImages);
            _listObjects.Filter = new Predicate<StellarObjectType>(FilterObject);

            List<String> sizes = gameData.GetSizes(StellarObjectPhysicalType.Storm);
            _listSize.BeginUpdate();
            _listSize.Items.Clear();
            _listSize.Items.Add("Any");
            foreach (String str in sizes)
                _listSize.Items.Add(str);
            _listSize.EndUpdate();

            if (DefaultSizeIndex < _listSize.Items.Count)
                _listSize.SelectedIndex = DefaultSizeIndex;
            else
                _listSize.SelectedIndex = 0;

            if (DefaultSelection != null)
                _listObjects.SelectedObjectName = DefaultSelection;

            _updating = false;

            SetToSelection();
        }


        public void StoreDefaults()
        {
            DefaultSizeIndex = _listSize.SelectedIndex;
            DefaultSelection = _listObjects.SelectedObjectName;
        }

        #endregion

        private Boolean FilterObject(StellarObjectType obj)
        {
            if (obj.PhysicalType != StellarObjectPhysicalType.Storm)
                return false;

            // Size
            if (_selectedSize != "Any" && obj.StellarSize != _selectedSize)
                return false;

            return true;
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_updating)
                SetToSelection();
        }

        private void SetToSelection()
        {
            _selectedSize = (String)_listSize.Items[_listSize.SelectedIndex];
            _listObjects.Populate();
        }
    }
}
