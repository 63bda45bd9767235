using System.Windows.Forms;
using Xunit;

public class MainFormTests
{
    [Fact]
    public void ShowTimeLogsTheDb2Timestamp()
    {
        PosForm pos = new PosForm();
        pos.Show();
        Forms.Click(pos, "btnCompensation");
        MainForm main = Forms.Open<MainForm>();
        Assert.NotNull(main.Icon);

        Forms.Click(main, "timeButton");

        Assert.Matches(@"Time:\d{4}-\d\d-\d\d-\d\d\.\d\d\.\d\d\.\d{6}", Forms.Field<RichTextBox>(main, "logRichTextBox").Text);
        main.Close();
        pos.Close();
    }
}
