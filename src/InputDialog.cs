/*
 * A modal prompt for one value in the public InputBox. The caller sets Text as the title and reads
 * InputBox after ShowDialog returns OK.
 */
using System;
using System.Windows.Forms;

/// <summary>
/// Asks one value. The caller's Text says what is asked.
/// </summary>
public sealed class InputDialog : Form
{
	#region Controls
	private System.ComponentModel.IContainer components = null;
	private System.Windows.Forms.Label lblInput;
	public System.Windows.Forms.TextBox InputBox;
	private System.Windows.Forms.Button btnOK;
	private System.Windows.Forms.Button btnCancel;
	#endregion

	public InputDialog()
	{
		InitializeComponent();
	}

	private void btnOK_Click(object sender, EventArgs e)
	{
		// Whitespace-only input is refused and the dialog stays open, so an OK result always comes
		// with some non-blank text.
		if (this.InputBox.Text.Trim() == string.Empty)
		{
			MessageBox.Show("Enter a value");
			return;
		}
		this.DialogResult = DialogResult.OK;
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
		this.lblInput = new System.Windows.Forms.Label();
		this.InputBox = new System.Windows.Forms.TextBox();
		this.btnOK = new System.Windows.Forms.Button();
		this.btnCancel = new System.Windows.Forms.Button();
		this.SuspendLayout();
		// 
		// lblInput
		// 
		this.lblInput.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lblInput.Location = new System.Drawing.Point(31, 26);
		this.lblInput.Name = "lblInput";
		this.lblInput.Size = new System.Drawing.Size(94, 22);
		this.lblInput.TabIndex = 0;
		this.lblInput.Text = "Value";
		// 
		// InputBox
		// 
		this.InputBox.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.InputBox.Location = new System.Drawing.Point(131, 23);
		this.InputBox.Name = "InputBox";
		this.InputBox.Size = new System.Drawing.Size(234, 24);
		this.InputBox.TabIndex = 1;
		// 
		// 
		// 
		// 
		// 
		// btnOK
		// 
		this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btnOK.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.btnOK.Location = new System.Drawing.Point(131, 66);
		this.btnOK.Name = "btnOK";
		this.btnOK.Size = new System.Drawing.Size(137, 29);
		this.btnOK.TabIndex = 2;
		this.btnOK.Text = "OK";
		this.btnOK.UseVisualStyleBackColor = true;
		this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
		// 
		// btnCancel
		// 
		this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btnCancel.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.btnCancel.Location = new System.Drawing.Point(131, 101);
		this.btnCancel.Name = "btnCancel";
		this.btnCancel.Size = new System.Drawing.Size(137, 29);
		this.btnCancel.TabIndex = 3;
		this.btnCancel.Text = "Cancel";
		this.btnCancel.UseVisualStyleBackColor = true;
		// 
		// InputDialog
		// 
		this.AcceptButton = this.btnOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.BackColor = System.Drawing.Color.PaleTurquoise;
		this.CancelButton = this.btnCancel;
		this.ClientSize = new System.Drawing.Size(399, 147);
		this.Controls.Add(this.lblInput);
		this.Controls.Add(this.InputBox);
		this.Controls.Add(this.btnOK);
		this.Controls.Add(this.btnCancel);
		this.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "InputDialog";
		this.ShowIcon = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Enter a value";
		this.ResumeLayout(false);
		this.PerformLayout();

	}
	#endregion
}
