/*
 * A sign-in dialog that passes the trimmed user name and the untrimmed password to PosForm.Login,
 * which stores the session token on success. The form closes with OK only when Login returns an
 * empty string. Any other text is shown, and the form stays open for another try.
 */
using System;
using System.Windows.Forms;

/// <summary>
/// Signs in through PosForm.Login. Only a sign-in that the server accepts closes it with OK.
/// </summary>
public sealed class LoginForm : Form
{
	#region Controls
	private System.ComponentModel.IContainer components = null;
	private System.Windows.Forms.Label lblUser;
	private System.Windows.Forms.TextBox txtUser;
	private System.Windows.Forms.Label lblPassword;
	private System.Windows.Forms.TextBox txtPassword;
	private System.Windows.Forms.Button btnOK;
	private System.Windows.Forms.Button btnCancel;
	#endregion

	public LoginForm()
	{
		InitializeComponent();
	}

	private void btnOK_Click(object sender, EventArgs e)
	{
		// The password is not trimmed, so leading or trailing spaces stay part of it; only a fully
		// empty password is refused.
		if (this.txtUser.Text.Trim() == string.Empty || this.txtPassword.Text == string.Empty)
		{
			MessageBox.Show("Enter your user name and password");
			return;
		}
		string error = PosForm.Login(this.txtUser.Text.Trim(), this.txtPassword.Text);
		if (error != string.Empty)
		{
			MessageBox.Show(error);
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
		this.lblUser = new System.Windows.Forms.Label();
		this.txtUser = new System.Windows.Forms.TextBox();
		this.lblPassword = new System.Windows.Forms.Label();
		this.txtPassword = new System.Windows.Forms.TextBox();
		this.btnOK = new System.Windows.Forms.Button();
		this.btnCancel = new System.Windows.Forms.Button();
		this.SuspendLayout();
		// 
		// lblUser
		// 
		this.lblUser.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lblUser.Location = new System.Drawing.Point(31, 26);
		this.lblUser.Name = "lblUser";
		this.lblUser.Size = new System.Drawing.Size(94, 22);
		this.lblUser.TabIndex = 0;
		this.lblUser.Text = "User name";
		// 
		// txtUser
		// 
		this.txtUser.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.txtUser.Location = new System.Drawing.Point(131, 23);
		this.txtUser.Name = "txtUser";
		this.txtUser.Size = new System.Drawing.Size(234, 24);
		this.txtUser.TabIndex = 1;
		// 
		// lblPassword
		// 
		this.lblPassword.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lblPassword.Location = new System.Drawing.Point(31, 61);
		this.lblPassword.Name = "lblPassword";
		this.lblPassword.Size = new System.Drawing.Size(94, 22);
		this.lblPassword.TabIndex = 2;
		this.lblPassword.Text = "Password";
		// 
		// txtPassword
		// 
		this.txtPassword.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.txtPassword.Location = new System.Drawing.Point(131, 58);
		this.txtPassword.Name = "txtPassword";
		this.txtPassword.PasswordChar = '*';
		this.txtPassword.Size = new System.Drawing.Size(234, 24);
		this.txtPassword.TabIndex = 3;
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
		// LoginForm
		// 
		this.AcceptButton = this.btnOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.BackColor = System.Drawing.Color.PaleTurquoise;
		this.CancelButton = this.btnCancel;
		this.ClientSize = new System.Drawing.Size(399, 182);
		this.Controls.Add(this.lblUser);
		this.Controls.Add(this.txtUser);
		this.Controls.Add(this.lblPassword);
		this.Controls.Add(this.txtPassword);
		this.Controls.Add(this.btnOK);
		this.Controls.Add(this.btnCancel);
		this.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "LoginForm";
		this.ShowIcon = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Sign in";
		this.ResumeLayout(false);
		this.PerformLayout();

	}
	#endregion
}
