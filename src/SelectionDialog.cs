/*
 * Shows a list box that the caller fills through the public itemListBox field, and closes with OK
 * only when an item is selected.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

public sealed class SelectionDialog : Form
{
	#region Controls
	private System.ComponentModel.IContainer components = null;
	private System.Windows.Forms.Button btnCancel;
	private System.Windows.Forms.Button btnOK;
	public System.Windows.Forms.ListBox itemListBox;
	#endregion

	public SelectionDialog()
	{
		InitializeComponent();
	}

	private void SelectionDialog_Load(object sender, EventArgs e)
	{
	}

	private void SelectionDialog_Shown(object sender, EventArgs e)
	{
	}

	private void btnOK_Click(object sender, EventArgs e)
	{
		if (this.itemListBox.SelectedIndex < 0)
		{
			MessageBox.Show(CallerCheck.GetString(742941653));
			return;
		}
		this.DialogResult = DialogResult.OK;
	}

	private void itemListBox_MouseDoubleClick(object sender, MouseEventArgs e)
	{
		// A double-click runs the OK handler, so the same selection check applies; a double-click
		// on empty space with nothing selected shows the message.
		btnOK_Click(null, null);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code
	private void InitializeComponent()
	{
		this.btnCancel = new System.Windows.Forms.Button();
		this.btnOK = new System.Windows.Forms.Button();
		this.itemListBox = new System.Windows.Forms.ListBox();
		this.SuspendLayout();
		// 
		// btnCancel
		// 
		this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btnCancel.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.btnCancel.Location = new System.Drawing.Point(131, 301);
		this.btnCancel.Name = "btnCancel";
		this.btnCancel.Size = new System.Drawing.Size(137, 29);
		this.btnCancel.TabIndex = 60;
		this.btnCancel.Text = "Cancel";
		this.btnCancel.UseVisualStyleBackColor = true;
		// 
		// btnOK
		// 
		this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btnOK.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.btnOK.Location = new System.Drawing.Point(131, 266);
		this.btnOK.Name = "btnOK";
		this.btnOK.Size = new System.Drawing.Size(137, 29);
		this.btnOK.TabIndex = 63;
		this.btnOK.Text = "OK";
		this.btnOK.UseVisualStyleBackColor = true;
		this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
		// 
		// itemListBox
		// 
		this.itemListBox.FormattingEnabled = true;
		this.itemListBox.HorizontalScrollbar = true;
		this.itemListBox.Location = new System.Drawing.Point(31, 26);
		this.itemListBox.Name = "ListView";
		this.itemListBox.Size = new System.Drawing.Size(334, 199);
		this.itemListBox.TabIndex = 65;
		this.itemListBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.itemListBox_MouseDoubleClick);
		// 
		// SelectionDialog
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.BackColor = System.Drawing.Color.PaleTurquoise;
		this.CancelButton = this.btnCancel;
		this.ClientSize = new System.Drawing.Size(399, 342);
		this.Controls.Add(this.itemListBox);
		this.Controls.Add(this.btnOK);
		this.Controls.Add(this.btnCancel);
		this.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "SelectionDialog";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Select Store";
		this.Load += new System.EventHandler(this.SelectionDialog_Load);
		this.Shown += new System.EventHandler(this.SelectionDialog_Shown);
		this.ResumeLayout(false);

	}
	#endregion
}
