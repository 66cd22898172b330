namespace Genesis.Forms
{
	partial class StellarObjectListView
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this._list = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			// 
			// _list
			// 
			this._list.BackColor = System.Drawing.Color.Black;
			this._list.Dock = System.Windows.Forms.DockStyle.Fill;
			this._list.ForeColor = System.Drawing.Color.LightGray;
			this._list.HideSelection = false;
			this._list.Location = new System.Drawing.Point(0, 0);
			this._list.MultiSelect = false;
			this._list.Name = "_list";
			this._list.Size = new System.Drawing.Size(390, 342);
			this._list.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this._list.TabIndex = 0;
			this._list.UseCompatibleStateImageBehavior = false;
			this._list.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
			// 
			// StellarObjectListView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._list);
			this.Name = "StellarObjectListView";
			this.Size = new System.Drawing.Size(390, 342);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.ListView _list;
	}
}
