/*
 * A modal dialog that collects a login code in the public KeyTextBox and a second entry in the
 * public ResultTextBox, which the caller reads once ShowDialog returns OK. Enter triggers the OK
 * button and Esc triggers Cancel. Only KeyTextBox is checked before the dialog closes.
 */
using System;
using System.Windows.Forms;

/// <summary>
/// Asks a client's login code, and the code typed again (ResultTextBox).
/// </summary>
public sealed class ActivationKeyForm : Form
{
	#region Controls
	private System.ComponentModel.IContainer components = null;
	private System.Windows.Forms.Label lblKey;
	public System.Windows.Forms.TextBox KeyTextBox;
	private System.Windows.Forms.Label lblResult;
	public System.Windows.Forms.TextBox ResultTextBox;
	private System.Windows.Forms.Button btnOK;
	private System.Windows.Forms.Button btnCancel;
	#endregion

	public ActivationKeyForm()
	{
		InitializeComponent();
	}

	private void btnOK_Click(object sender, EventArgs e)
	{
		// Trim makes a key of only spaces count as empty, and returning here leaves DialogResult
		// unset, so the dialog stays open.
		if (this.KeyTextBox.Text.Trim() == string.Empty)
		{
			MessageBox.Show("Enter the login code");
			return;
		}
		// Setting DialogResult on a modal form closes it and makes ShowDialog return OK.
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
		this.lblKey = new System.Windows.Forms.Label();
		this.KeyTextBox = new System.Windows.Forms.TextBox();
		this.lblResult = new System.Windows.Forms.Label();
		this.ResultTextBox = new System.Windows.Forms.TextBox();
		this.btnOK = new System.Windows.Forms.Button();
		this.btnCancel = new System.Windows.Forms.Button();
		this.SuspendLayout();
		// 
		// lblKey
		// 
		this.lblKey.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lblKey.Location = new System.Drawing.Point(31, 26);
		this.lblKey.Name = "lblKey";
		this.lblKey.Size = new System.Drawing.Size(94, 22);
		this.lblKey.TabIndex = 0;
		this.lblKey.Text = "Login code";
		// 
		// KeyTextBox
		// 
		this.KeyTextBox.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.KeyTextBox.Location = new System.Drawing.Point(131, 23);
		this.KeyTextBox.Name = "KeyTextBox";
		this.KeyTextBox.Size = new System.Drawing.Size(234, 24);
		this.KeyTextBox.TabIndex = 1;
		// 
		// lblResult
		// 
		this.lblResult.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lblResult.Location = new System.Drawing.Point(31, 61);
		this.lblResult.Name = "lblResult";
		this.lblResult.Size = new System.Drawing.Size(94, 22);
		this.lblResult.TabIndex = 2;
		this.lblResult.Text = "Repeat code";
		// 
		// ResultTextBox
		// 
		this.ResultTextBox.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.ResultTextBox.Location = new System.Drawing.Point(131, 58);
		this.ResultTextBox.Name = "ResultTextBox";
		this.ResultTextBox.Size = new System.Drawing.Size(234, 24);
		this.ResultTextBox.TabIndex = 3;
		// 
		// btnOK
		// 
		this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btnOK.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.btnOK.Location = new System.Drawing.Point(131, 101);
		this.btnOK.Name = "btnOK";
		this.btnOK.Size = new System.Drawing.Size(137, 29);
		this.btnOK.TabIndex = 4;
		this.btnOK.Text = "OK";
		this.btnOK.UseVisualStyleBackColor = true;
		this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
		// 
		// btnCancel
		// 
		this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btnCancel.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.btnCancel.Location = new System.Drawing.Point(131, 136);
		this.btnCancel.Name = "btnCancel";
		this.btnCancel.Size = new System.Drawing.Size(137, 29);
		this.btnCancel.TabIndex = 5;
		this.btnCancel.Text = "Cancel";
		this.btnCancel.UseVisualStyleBackColor = true;
		// 
		// ActivationKeyForm
		// 
		this.AcceptButton = this.btnOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.BackColor = System.Drawing.Color.PaleTurquoise;
		this.CancelButton = this.btnCancel;
		this.ClientSize = new System.Drawing.Size(399, 182);
		this.Controls.Add(this.lblKey);
		this.Controls.Add(this.KeyTextBox);
		this.Controls.Add(this.lblResult);
		this.Controls.Add(this.ResultTextBox);
		this.Controls.Add(this.btnOK);
		this.Controls.Add(this.btnCancel);
		this.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "ActivationKeyForm";
		this.ShowIcon = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Login code";
		this.ResumeLayout(false);
		this.PerformLayout();

	}
	#endregion
}
