using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Genesis.Forms
{
    partial class SelectPlanetControl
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
            this._listAtmos = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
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
            this._lblSize.Size = new System.Drawing.Size(60, 13);
            this._lblSize.TabIndex = 0;
            this._lblSize.Text = "Planet Size";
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
            // _listAtmos
            // 
            this._listAtmos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._listAtmos.FormattingEnabled = true;
            this._listAtmos.Location = new System.Drawing.Point(128, 24);
            this._listAtmos.Name = "_listAtmos";
            this._listAtmos.Size = new System.Drawing.Size(128, 21);
            this._listAtmos.TabIndex = 3;
            this._listAtmos.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Planet Atmosphere";
            // 
            // _listComp
            // 
            this._listComp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._listComp.FormattingEnabled = true;
            this._listComp.Location = new System.Drawing.Point(128, 48);
            this._listComp.Name = "_listComp";
            this._listComp.Size = new System.Drawing.Size(128, 21);
            this._listComp.TabIndex = 5;
            this._listComp.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(97, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Planet Composition";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._lblSize);
            this.panel1.Controls.Add(this._listComp);
            this.panel1.Controls.Add(this._listSize);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this._listAtmos);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(519, 74);
            this.panel1.TabIndex = 6;
            // 
            // _listObjects
            // 
            this._listObjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this._listObjects.Filter = null;
            this._listObjects.Location = new System.Drawing.Point(0, 74);
            this._listObjects.Name = "_listObjects";
            this._listObjects.SelectedObjectName = null;
            this._listObjects.Size = new System.Drawing.Size(519, 380);
            this._listObjects.TabIndex = 7;
            // 
            // SelectPlanetControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._listObjects);
            this.Controls.Add(this.panel1);
            this.Name = "SelectPlanetControl";
            this.Size = new System.Drawing.Size(519, 454);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Label _lblSize;
        private ComboBox _listSize;
        private ComboBox _listAtmos;
        private Label label1;
        private ComboBox _listComp;
        private Label label2;
        private Panel panel1;
        private StellarObjectListView _listObjects;
    }
}
