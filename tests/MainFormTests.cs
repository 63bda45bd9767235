/*
 * Opens MainForm through the signed-in PosForm's btnCompensation and drives it mostly without
 * clicks: a private field is set by reflection, a private worker handler is called directly, and
 * the log box text is read. The log keeps growing across runs on the same form, so later checks
 * use EndsWith or Contains. ChooseSecondClient only arms a timer, so it must run before the worker
 * that opens the SelectionDialog. Expected texts, files and keys come from the tests' data folder
 * as StandInServer answers it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Data;
using System.Windows.Forms;
using MiniExcelLibs;
using Xunit;

/// <summary>
/// The baggage module's jobs: its buttons, or its workers with the values that its dialogs set.
/// </summary>
public class MainFormTests
{
    private static MainForm OpenMainForm()
    {
        // Every call signs in again; Forms.Open returns the last open MainForm, which is the one
        // this click opened.
        Forms.Click(Forms.SignIn(), "btnCompensation");
        return Forms.Open<MainForm>();
    }

    private static string Log(MainForm main)
    {
        return Forms.Field<RichTextBox>(main, "logRichTextBox").Text;
    }

    private static string RunWorker(MainForm main, string worker, string field, string value)
    {
        // The field is set first, then the handler is invoked on this thread with null sender and
        // event arguments, so whatever it logs is in the box when Log reads it.
        typeof(MainForm).GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(main, value);
        typeof(MainForm).GetMethod(worker, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(main, new object[] { null, null });
        return Log(main);
    }

    private static void ChooseSecondClient()
    {
        // Nothing is chosen yet: on a later 50 ms tick inside the dialog's modal loop, index 1,
        // the second entry, is selected and OK pressed.
        Forms.WhenReady<SelectionDialog>(d => true, d =>
        {
            d.itemListBox.SelectedIndex = 1;
            Forms.Click(d, "btnOK");
        });
    }

    [Fact]
    public void ShowTimeLogsTheDb2Timestamp()
    {
        MainForm main = OpenMainForm();
        Assert.NotNull(main.Icon);

        Forms.Click(main, "timeButton");

        // A DB2-style timestamp, e.g. Time:2026-02-03-10.15.42.123456, with six fractional digits
        // after the seconds.
        Assert.Matches(@"Time:\d{4}-\d\d-\d\d-\d\d\.\d\d\.\d\d\.\d{6}", Log(main));
    }

    [Fact]
    public void SignInAndCallsNeedTheRightPasswordAndToken()
    {
        Forms.SignIn();
        Assert.Equal("Wrong user name or password", PosForm.Login("tester", "wrong"));

        // The server looks the Token value up in its session set, so this unknown value gets 401
        // and the message asserted below.
        HttpClient stranger = new HttpClient();
        stranger.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Token", "not-a-session");
        PosForm.SetClient(stranger);
        PosForm.ExecuteResult result = PosForm.PostQuery(new DataSet(), "get_client_info", false, "default", "Table", "{}");
        PosForm.SetClient(null);

        Assert.False(result.Succeeded);
        Assert.Equal("You are not signed in", result.ErrorMessage);
    }

    [Fact]
    public void BuildPaymentFileWritesTheClientsCasesToExcel()
    {
        MainForm main = OpenMainForm();
        // For NONE the worker logs its no-information message and writes no workbook.
        Assert.Contains("This login code does not have sufficient information", RunWorker(main, "StatusBackgroundWorker_DoWork", "token", "NONE"));

        string log = RunWorker(main, "StatusBackgroundWorker_DoWork", "token", "ONE");

        Assert.EndsWith("Done: Your file is ready at \\03022026_Cases.xlsx in your program folder\n", log);
        // MiniExcel.Query without a header row gives the first sheet row as rows[0], so rows[0]
        // holds the headings and rows[1] the first case; the values are compared as text, so
        // leading zeros such as 00056 must survive the write.
        List<IDictionary<string, object>> rows = MiniExcel.Query(Path.Combine(Application.StartupPath, "03022026_Cases.xlsx")).Cast<IDictionary<string, object>>().ToList();
        Assert.Equal(new object[] { "Wrs-Loss Card", "WRS/ACT No", "PIR Ref", "Client Ref", "Pax Ref", "REL Case", "CA WH TS Last Action", "Date last contacted" }, rows[0].Values);
        Assert.Equal(new object[] { "0012", "0034", "00056", "0078", "P1", "R1", "a", "b" }, rows[1].Values);
    }

    [Fact]
    public void BuildPaymentFileAsksForTheChosenClientsArchive()
    {
        MainForm main = OpenMainForm();
        ChooseSecondClient();

        string log = RunWorker(main, "StatusBackgroundWorker_DoWork", "token", "TWO");

        // {0:d} is the current culture's short date, so the expected text follows the culture of
        // the machine running the test.
        Assert.Contains(">> 9 Since: " + string.Format("{0:d}", new DateTime(2026, 1, 9)), log);
        // The data has no updates/9 folder, so the server's refusal for Updates9.zip is what
        // reaches the log.
        Assert.Contains(">> \\Updates9.zip error:There are no updates for Updates9.zip", log);
    }

    [Fact]
    public void MailMergeDownloadsTheClientsTestFile()
    {
        MainForm main = OpenMainForm();
        // For MISS the server reports t6.docx as absent from its files folder.
        Assert.Contains(">> t6.docx does not exist in the source path", RunWorker(main, "MailMergeBackgroundWorker_DoWork", "token", "MISS"));

        string log = RunWorker(main, "MailMergeBackgroundWorker_DoWork", "token", "ONE");

        Assert.Contains("The file:t7.docx has been downloaded", log);
        Assert.Equal("seven\n", File.ReadAllText(Path.Combine(Application.StartupPath, "t7.docx")));
        // A client that uses its previous files asks for them by its id; this one has none.
        Assert.EndsWith("Unable to get target download path\n", RunWorker(main, "MailMergeBackgroundWorker_DoWork", "token", "PREV"));
    }

    [Fact]
    public void MailMergeLooksForTheChosenClientsTestFile()
    {
        MainForm main = OpenMainForm();
        ChooseSecondClient();

        string log = RunWorker(main, "MailMergeBackgroundWorker_DoWork", "token", "TWO");

        Assert.Contains(">> 09/01/2026 - Processing Requests...", log);
        Assert.Contains("The file:t9.docx has been downloaded", log);
    }

    [Fact]
    public void ChangePasswordMovesTheClientToANewLoginCode()
    {
        MainForm main = OpenMainForm();

        // The worker logs the new key after ">> "; index 1 of the split is that key, a Guid in "N"
        // form, hence 32 lowercase hex digits.
        string newKey = RunWorker(main, "ChangePasswordBackgroundWorker_DoWork", "token", "PWD").Split(new[] { ">> " }, StringSplitOptions.None)[1].Trim();

        Assert.Matches("^[0-9a-f]{32}$", newKey);
        // Every row keyed PWD now carries the new key, so the old code finds nothing and the new
        // one finds client 5. A code that holds no rows gets an empty answer and no new key.
        Assert.Contains("This login code does not have sufficient information", RunWorker(main, "StatusBackgroundWorker_DoWork", "token", "PWD"));
        Assert.Contains(">> 5 Since:", RunWorker(main, "StatusBackgroundWorker_DoWork", "token", newKey));
        Assert.EndsWith("This login code does not have sufficient information\n", RunWorker(main, "ChangePasswordBackgroundWorker_DoWork", "token", "NOSUCH1"));
    }

    [Fact]
    public void TestChooserSaysWhatItCannotListAndOpensADriveOnSelect()
    {
        MainForm main = OpenMainForm();
        int ticksAfterMessage = 0;
        DialogResult afterSelect = DialogResult.OK;
        string opened = null;
        using (Forms.MessageBoxes boxes = new Forms.MessageBoxes())
        {
            // The message comes from Load; a click before Load has ended would be lost.
            Forms.WhenReady<FileBrowserForm>(b => boxes.Texts.Count > 0 && ++ticksAfterMessage > 2, b =>
            {
                // Up, then Select on the entry it shows; the assertions below expect Select to
                // open that entry rather than close the dialog.
                Forms.Click(b, "upButton");
                Forms.Click(b, "selectButton");
                afterSelect = b.DialogResult;
                opened = b.pathLabel.Text;
                Forms.Click(b, "cancelButton");
            });

            Forms.Click(main, "testButton");

            // The message shown during Load names the startup folder that the chooser could not
            // list.
            Assert.Contains(boxes.Texts, t => t.Contains(Application.StartupPath));
        }
        Assert.Equal(DialogResult.None, afterSelect);
        Assert.True(Directory.Exists(opened));
        Assert.EndsWith("Cancelled by user\n", Log(main));
    }

    [Fact]
    public void PayableCasesLogsOneLinePerCase()
    {
        MainForm main = OpenMainForm();
        // R0 has no cases in the data; for R1, K2 has no date, so nothing follows "Date: " on its
        // line.
        Assert.Contains("No cases were found for this reference", RunWorker(main, "ListCasesBackgroundWorker_DoWork", "caseReference", "R0"));

        string log = RunWorker(main, "ListCasesBackgroundWorker_DoWork", "caseReference", "R1");

        Assert.Contains("Case: K1 - Status: Payable - Client Ref: 0001 - Date: 02/01/2026\n", log);
        Assert.Contains("Case: K2 - Status: Open - Client Ref: 0002 - Date: \n", log);
    }
}
