partial class SqlLookupForm
{
    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
        this.SuspendLayout();
        // 
        // SqlLookupForm
        // 
        this.Name = "SqlLookupForm";
        this.ResumeLayout(false);
    }

    #endregion
}
