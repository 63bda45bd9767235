partial class ExportForm
{
    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
        this.SuspendLayout();
        // 
        // ExportForm
        // 
        this.Name = "ExportForm";
        this.ResumeLayout(false);
    }

    #endregion
}
