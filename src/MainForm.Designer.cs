partial class MainForm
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

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
        this.logRichTextBox = new System.Windows.Forms.RichTextBox();
        this.excelButton = new System.Windows.Forms.Button();
        this.mailMergeButton = new System.Windows.Forms.Button();
        this.changePassword = new System.Windows.Forms.Button();
        this.statusBackgroundWorker = new System.ComponentModel.BackgroundWorker();
        this.progressBar = new System.Windows.Forms.ProgressBar();
        this.progressLabel = new System.Windows.Forms.Label();
        this.mailMergeBackgroundWorker = new System.ComponentModel.BackgroundWorker();
        this.changePasswordBackgroundWorker = new System.ComponentModel.BackgroundWorker();
        this.listCasesButton = new System.Windows.Forms.Button();
        this.listCasesBackgroundWorker = new System.ComponentModel.BackgroundWorker();
        this.timeButton = new System.Windows.Forms.Button();
        this.testButton = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // logRichTextBox
        // 
        this.logRichTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.logRichTextBox.BackColor = System.Drawing.Color.Aquamarine;
        this.logRichTextBox.Location = new System.Drawing.Point(12, 247);
        this.logRichTextBox.Name = "logRichTextBox";
        this.logRichTextBox.ReadOnly = true;
        this.logRichTextBox.Size = new System.Drawing.Size(626, 248);
        this.logRichTextBox.TabIndex = 2;
        this.logRichTextBox.Text = "";
        // 
        // excelButton
        // 
        this.excelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.excelButton.Location = new System.Drawing.Point(38, 63);
        this.excelButton.Name = "excelButton";
        this.excelButton.Size = new System.Drawing.Size(186, 54);
        this.excelButton.TabIndex = 120;
        this.excelButton.Text = "Build Payment file";
        this.excelButton.UseVisualStyleBackColor = true;
        this.excelButton.Click += new System.EventHandler(this.ExcelButton_Clicked);
        // 
        // mailMergeButton
        // 
        this.mailMergeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.mailMergeButton.Location = new System.Drawing.Point(230, 63);
        this.mailMergeButton.Name = "mailMergeButton";
        this.mailMergeButton.Size = new System.Drawing.Size(186, 54);
        this.mailMergeButton.TabIndex = 121;
        this.mailMergeButton.Text = "Mail Merge";
        this.mailMergeButton.UseVisualStyleBackColor = true;
        this.mailMergeButton.Click += new System.EventHandler(this.MailMergeButton_Clicked);
        // 
        // changePassword
        // 
        this.changePassword.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.changePassword.Location = new System.Drawing.Point(38, 123);
        this.changePassword.Name = "changePassword";
        this.changePassword.Size = new System.Drawing.Size(186, 56);
        this.changePassword.TabIndex = 122;
        this.changePassword.Text = "Change Password";
        this.changePassword.UseVisualStyleBackColor = true;
        this.changePassword.Click += new System.EventHandler(this.ChangePassword_Click);
        // 
        // statusBackgroundWorker
        // 
        this.statusBackgroundWorker.WorkerSupportsCancellation = true;
        this.statusBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.StatusBackgroundWorker_DoWork);
        this.statusBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.StatusBackgroundWorker_RunWorkerCompleted);
        // 
        // progressBar
        // 
        this.progressBar.Location = new System.Drawing.Point(38, 24);
        this.progressBar.Name = "progressBar";
        this.progressBar.Size = new System.Drawing.Size(570, 5);
        this.progressBar.Step = 1;
        this.progressBar.TabIndex = 123;
        // 
        // progressLabel
        // 
        this.progressLabel.Location = new System.Drawing.Point(35, 32);
        this.progressLabel.Name = "progressLabel";
        this.progressLabel.Size = new System.Drawing.Size(573, 13);
        this.progressLabel.TabIndex = 124;
        this.progressLabel.Text = "Ready";
        // 
        // mailMergeBackgroundWorker
        // 
        this.mailMergeBackgroundWorker.WorkerSupportsCancellation = true;
        this.mailMergeBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.MailMergeBackgroundWorker_DoWork);
        this.mailMergeBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.MailMergeBackgroundWorker_RunWorkerCompleted);
        // 
        // changePasswordBackgroundWorker
        // 
        this.changePasswordBackgroundWorker.WorkerSupportsCancellation = true;
        this.changePasswordBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.ChangePasswordBackgroundWorker_DoWork);
        this.changePasswordBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.ChangePasswordBackgroundWorker_RunWorkerCompleted);
        // 
        // listCasesButton
        // 
        this.listCasesButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.listCasesButton.Location = new System.Drawing.Point(230, 123);
        this.listCasesButton.Name = "listCasesButton";
        this.listCasesButton.Size = new System.Drawing.Size(186, 56);
        this.listCasesButton.TabIndex = 126;
        this.listCasesButton.Text = "Payable cases";
        this.listCasesButton.UseVisualStyleBackColor = true;
        this.listCasesButton.Click += new System.EventHandler(this.ListCasesButton_Click);
        // 
        // listCasesBackgroundWorker
        // 
        this.listCasesBackgroundWorker.WorkerSupportsCancellation = true;
        this.listCasesBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.ListCasesBackgroundWorker_DoWork);
        this.listCasesBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.ListCasesBackgroundWorker_RunWorkerCompleted);
        // 
        // timeButton
        // 
        this.timeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.timeButton.Location = new System.Drawing.Point(422, 123);
        this.timeButton.Name = "timeButton";
        this.timeButton.Size = new System.Drawing.Size(186, 56);
        this.timeButton.TabIndex = 127;
        this.timeButton.Text = "Show Time";
        this.timeButton.UseVisualStyleBackColor = true;
        this.timeButton.Click += new System.EventHandler(this.TimeButton_Click);
        // 
        // testButton
        // 
        this.testButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.testButton.Location = new System.Drawing.Point(38, 185);
        this.testButton.Name = "testButton";
        this.testButton.Size = new System.Drawing.Size(186, 56);
        this.testButton.TabIndex = 128;
        this.testButton.Text = "Test";
        this.testButton.UseVisualStyleBackColor = true;
        this.testButton.Click += new System.EventHandler(this.TestButton_Click);
        // 
        // MainForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.Aquamarine;
        this.ClientSize = new System.Drawing.Size(650, 507);
        this.Controls.Add(this.testButton);
        this.Controls.Add(this.timeButton);
        this.Controls.Add(this.listCasesButton);
        this.Controls.Add(this.progressLabel);
        this.Controls.Add(this.progressBar);
        this.Controls.Add(this.changePassword);
        this.Controls.Add(this.mailMergeButton);
        this.Controls.Add(this.excelButton);
        this.Controls.Add(this.logRichTextBox);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "QuaranixBaggageForm";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Quaranix - Baggage (Compensation)";
        this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
        this.Load += new System.EventHandler(this.MainForm_Load);
        this.Shown += new System.EventHandler(this.MainForm_Shown);
        this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.RichTextBox logRichTextBox;
    private System.Windows.Forms.Button excelButton;
    private System.Windows.Forms.Button mailMergeButton;
    private System.Windows.Forms.Button changePassword;
    private System.ComponentModel.BackgroundWorker statusBackgroundWorker;
    private System.Windows.Forms.ProgressBar progressBar;
    private System.Windows.Forms.Label progressLabel;
    private System.ComponentModel.BackgroundWorker mailMergeBackgroundWorker;
    private System.ComponentModel.BackgroundWorker changePasswordBackgroundWorker;
    private System.Windows.Forms.Button listCasesButton;
    private System.ComponentModel.BackgroundWorker listCasesBackgroundWorker;
    private System.Windows.Forms.Button timeButton;
    private System.Windows.Forms.Button testButton;
}
