partial class DatabaseToolForm
{
    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
        this.SuspendLayout();
        // 
        // DatabaseToolForm
        // 
        this.Name = "DatabaseToolForm";
        this.ResumeLayout(false);
    }

    #endregion
}
