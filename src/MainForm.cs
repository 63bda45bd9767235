/*
 * A single form drives several jobs, each started from a button that first takes input through a
 * modal dialog, stores it in a field (token or caseReference), and then starts that job's
 * BackgroundWorker. The workers call static PosForm helpers to query the server, download files
 * and report progress, and they write all results through Log, which marshals onto the log box's
 * thread. One job turns a downloaded zip's status XML into an Excel workbook through COM interop,
 * and another downloads a test file from a server folder it works out from client data. The Test
 * button runs on the UI thread: it parses a connection file to choose between direct SqlClient
 * access and PosForm.PostQuery. AnyWorkerBusy keeps the workers from overlapping, because they
 * share the token field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using Excel = Microsoft.Office.Interop.Excel;

public sealed partial class MainForm : Form
{
    public int downloadedId = -1;
    /// <summary>
    /// Passed as the third argument of PosForm.AddSetting, both when a log line is persisted and
    /// when ExcelButton_Clicked stores the token.
    /// </summary>
    public string logFileName = "g_ModuleQuaranixBaggageCompensation";
    /// <summary>
    /// Only ListCasesButton_Click writes this, from the InputDialog, just before it starts the
    /// list-cases worker, and only that worker reads it.
    /// </summary>
    private string caseReference = string.Empty;
    /// <summary>
    /// The Excel, mail-merge and change-password handlers write this on the UI thread right before
    /// they start their worker. Their workers then read it, and so does Log when it persists a
    /// line. Because of the AnyWorkerBusy check, no handler can overwrite it while a worker is
    /// still reading it.
    /// </summary>
    private string token = string.Empty;

    /// <summary>
    /// ParseConnectionString resets and fills this field. It may also rewrite "(local)", this
    /// computer's name or its local address in the value to ".".
    /// </summary>
    private object cs_ServerName = string.Empty;
    /// <summary>
    /// Filled by ParseConnectionString. The Test handler's online path passes it to
    /// PosForm.PostQuery as the database argument.
    /// </summary>
    private string cs_DatabaseName = string.Empty;
    /// <summary>
    /// Only a successful ParseConnectionString changes this. The Test handler reads it only after
    /// such a parse, because a failed parse returns first.
    /// </summary>
    private PosForm.ConnectionType connectionType = PosForm.ConnectionType.Online;

    public MainForm()
    {
        InitializeComponent();
        // NullValues is static and shared by every MainForm. Without the count check, a second
        // form would add DBNull.Value and null to it again.
        if (NullValues.Count == 0)
        {
            NullValues.Add(DBNull.Value);
            NullValues.Add(null);
        }
    }
    /// <summary>
    /// The mail-merge worker tests fields against this list (DBNull.Value or null). Other code
    /// paths use PosForm.placeholders for the same test.
    /// </summary>
    static List<object> NullValues = new List<object>();

    /// <summary>
    /// InitializeComponent subscribes this handler and the two below it, so removing any of them
    /// also means editing the designer file.
    /// </summary>
    private void MainForm_Load(object sender, EventArgs e)
    {
    }

    private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
    {
    }

    private void MainForm_Shown(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Logs to the box only; nothing is persisted.
    /// </summary>
    private void Log(string message)
    {
        Log(message, false);
    }

    private void Log(string message, bool persist)
    {
        // The workers log too. The box changes on its own thread: scrolling it from another one
        // hangs under Mono once the box is full.
        if (logRichTextBox.InvokeRequired)
        {
            // Invoke blocks the calling worker until the UI thread has appended the line, so lines
            // from one worker keep their order. The re-entered call finds InvokeRequired false and
            // takes the path below.
            logRichTextBox.Invoke(new MethodInvoker(delegate { Log(message, persist); }));
            return;
        }
        // The whole Text is reassigned with one more line, stamped in dd/MM/yyyy HH:mm:ss form and
        // followed by a newline.
        logRichTextBox.Text = logRichTextBox.Text + string.Format("{0:dd/MM/yyyy HH:mm:ss}", DateTime.Now) + " - " + message + Environment.NewLine;
        // Text always ends with the newline just added, so Length - 1 is at least 0. It puts the
        // caret on that final newline, and ScrollToCaret then brings the last line into view.
        logRichTextBox.SelectionStart = logRichTextBox.Text.Length - 1;
        logRichTextBox.ScrollToCaret();
        if (persist)
        {
            PosForm.AddSetting(token, message, logFileName);
        }
    }

    /// <summary>
    /// The workers share token and PosForm's request key, so none starts while another runs.
    /// </summary>
    private bool AnyWorkerBusy()
    {
        // RunWorkerAsync throws InvalidOperationException on a worker that is already busy. The
        // per-worker IsBusy checks in the handlers cover that case, and this check covers the
        // others.
        return statusBackgroundWorker.IsBusy || mailMergeBackgroundWorker.IsBusy || changePasswordBackgroundWorker.IsBusy || listCasesBackgroundWorker.IsBusy;
    }

    void ExcelButton_Clicked(object sender, EventArgs e)
    {
        if (AnyWorkerBusy())
        {
            Log("Only one process can execute at any time");
            return;
        }

        // Cancelling the key dialog leaves the previous token in place and starts nothing. The
        // dialog is disposed on both paths.
        ActivationKeyForm aux = new ActivationKeyForm();
        if (aux.ShowDialog() == DialogResult.OK)
        {
            token = aux.KeyTextBox.Text.Trim();
            aux.Dispose();
        }
        else
        {
            aux.Dispose();
            return;
        }
        // Only this handler stores the token through AddSetting, with "g_LoginToken" as the
        // message.
        PosForm.AddSetting(token, "g_LoginToken", logFileName);

        if (!statusBackgroundWorker.IsBusy)
            statusBackgroundWorker.RunWorkerAsync();
    }
    /// <summary>
    /// The flow is: pick a client and a since date, download that client's updates zip, extract it
    /// next to the program, load updated.xml and write it out as an Excel file named after the
    /// since date. Each failure logs and returns. RunWorkerCompleted is empty, so the log is the
    /// only report.
    /// </summary>
    private void StatusBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
    {
        Log("Login token:" + token);
        Log("Analysing Requests...");
        string localtestfoldername;
        DataSet Ds;
        SelectionDialog clientDialog;
        string archivePath;
        string[] pair;
        DataRow Row;
        DateTime sinceDate;
        int clientId = -1;
        // These are the defaults if the server leaves the values out: since is now and the client
        // id is -1. With -1 the archive name becomes "\Updates-1.zip".
        sinceDate = DateTime.Now;
        Ds = new DataSet();
        PosForm.UpdateProgressInfo("Loading...", "Getting client information", 50, token);

        // PostQuery fills the DataSet's table named "Table". The code below assumes that table
        // exists whenever Succeeded is true.
        var selectObject = PosForm.PostQuery(Ds,
                                             "get_client_info",
                                             false,
                                             "default",
                                             "Table",
                                             "{}");
        if (!selectObject.Succeeded)
        {
            Log(">> " + selectObject.ErrorMessage);
            return;
        }

        if (Ds.Tables["Table"].Rows.Count == 0)
        {
            Log("This login code does not have sufficient information");
            return;
        }

        // With exactly one client row, its id and last queue date are used directly. A value that
        // PosForm.placeholders treats as missing keeps its default.
        if (Ds.Tables["Table"].Rows.Count == 1)
        {
            Row = Ds.Tables["Table"].Rows[0];
            if (!PosForm.placeholders.Contains(Row["ref_your_client_id"]))
                clientId = Convert.ToInt32(Row["ref_your_client_id"]);

            if (!PosForm.placeholders.Contains(Row["last_queue_date"]))
                sinceDate = Convert.ToDateTime(Row["last_queue_date"]);
        }

        // With several rows, the user picks one. The chosen id and date are then parsed back out
        // of the item's display text, not read from the row.
        if (Ds.Tables["Table"].Rows.Count > 1)
        {
            clientDialog = new SelectionDialog();
            clientDialog.Text = "Select client to run status";
            foreach (DataRow Row_2 in Ds.Tables["Table"].Rows)
            {
                string clientIdText = string.Empty;
                string clientName = string.Empty;
                object startDate = null;
                object lastQueueDate = null;
                if (!PosForm.placeholders.Contains(Row_2["ref_your_client_id"]))
                    clientIdText = Row_2["ref_your_client_id"].ToString();

                if (!PosForm.placeholders.Contains(Row_2["v_your_client_desc_en"]))
                    clientName = Row_2["v_your_client_desc_en"].ToString();

                if (!PosForm.placeholders.Contains(Row_2["creation_date"]))
                    startDate = Convert.ToDateTime(Row_2["creation_date"]);

                if (!PosForm.placeholders.Contains(Row_2["last_queue_date"]))
                    lastQueueDate = Convert.ToDateTime(Row_2["last_queue_date"]);

                clientDialog.itemListBox.Items.Add("Client ID: " + clientIdText + " - Client Name: " + clientName + " - Start Date:" + string.Format("{0:dd/MM/yyyy}", startDate) + " - Since: " + string.Format("{0:dd/MM/yyyy}", lastQueueDate));
            }
            if (clientDialog.ShowDialog() == DialogResult.OK)
            {
                // For example, "Client ID: 42 - Client Name: North - ..." splits into parts. Each
                // part is split at its first ':' only, so a value containing ':' stays whole. A
                // part whose label matches neither test is ignored.
                string[] parts = clientDialog.itemListBox.SelectedItem.ToString().Split(new string[] { " - " }, StringSplitOptions.None);
                clientDialog.Dispose();
                foreach (string part in parts)
                {
                    pair = part.Trim().Split(new char[] { ':' }, 2);
                    if (pair[0].Trim() == "Client ID")
                        clientId = Convert.ToInt32(pair[1].Trim());

                    if (pair[0].Trim() == "Since")
                    {
                        string[] dateParts = pair[1].Trim().Split(new char[] { '/' });
                        // The text is in dd/MM/yyyy order, so dateParts[2] is the year, [1] the
                        // month and [0] the day.
                        sinceDate = new DateTime(Convert.ToInt32(dateParts[2]), Convert.ToInt32(dateParts[1]), Convert.ToInt32(dateParts[0]));
                    }
                }
            }
            else
            {
                clientDialog.Dispose();
                Log("Cancelled by user");
                return;
            }
        }

        Log(">> " + clientId.ToString() + " Since: " + string.Format("{0:d}", sinceDate) + " Path: ");
        Log("Requesting status...");

        // With client id 42 this is "\Updates42.zip". The same string is used in the remote path,
        // the cache name and the local download path.
        string archiveName = "\\Updates" + clientId.ToString() + ".zip";
        // This runs before GetHttpFile, and a failure here stops the job before any download
        // starts.
        PosForm.StatusResult prepareObject = PosForm.PrepareHttpFile("updates/" + token + "/" + archiveName, "_CACHE_/" + archiveName);
        if (!prepareObject.is_succeeded)
        {
            Log(">> " + archiveName + " error:" + prepareObject.msg);
            return;
        }

        archivePath = Application.StartupPath + "\\" + archiveName;
        // GetHttpFile returns an empty string on success and error text otherwise. It is given the
        // progress controls to update.
        string downloadError = PosForm.GetHttpFile("get_file_content/",
                                                   archiveName,
                                                   archivePath,
                                                   progressBar,
                                                   progressLabel);

        if (downloadError != string.Empty)
        {
            Log("Error downloading file:" + downloadError);
            return;
        }

        Log("File downloaded");
        if (!File.Exists(archivePath))
        {
            Log("Error while reading file");
            return;
        }

        // The extraction folder is the archive path without its extension, for example the program
        // folder plus "Updates42".
        localtestfoldername = Path.GetDirectoryName(archivePath) + "\\" + Path.GetFileNameWithoutExtension(archivePath);
        try
        {
            Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(archivePath);
            try
            {
                foreach (Ionic.Zip.ZipEntry entry in zip)
                {
                    // Every entry name is resolved against the target folder before anything is
                    // extracted. If any entry resolves outside it, such as "..\x.txt", the job
                    // stops with nothing extracted.
                    if (!IsInsideFolder(localtestfoldername, Path.Combine(localtestfoldername, entry.FileName)))
                    {
                        Log("An error ocurred while unzipping the file: invalid entry " + entry.FileName);
                        return;
                    }
                }
                // OverwriteSilently replaces files left by an earlier run of the same client.
                zip.ExtractAll(localtestfoldername, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
            }
            finally
            {
                if (zip != null)
                {
                    zip.Dispose();
                }
            }
        }
        catch (Exception ex)
        {
            Log("An error ocurred while unzipping the file:" + ex.Message);
            return;
        }

        DataTable statusTable = new DataTable();
        try
        {
            // DataTable.ReadXml does not infer a schema, so updated.xml must carry one. Otherwise
            // the call throws and the catch logs the failure.
            statusTable.ReadXml(localtestfoldername + "\\updated.xml");
        }
        catch (Exception ex)
        {
            Log("An error ocurred while reading the status spreadsheet:" + ex.Message);
            return;
        }

        Log("Finished Analysing");
        // The name comes from sinceDate in ddMMyyyy form plus "_Cases.xlsx". A second run for the
        // same date replaces the file, since WriteInExcel turns off Excel's alerts before saving.
        string filename = Application.StartupPath + "\\" + string.Format("{0:ddMMyyyy}", sinceDate) + "_Cases.xlsx";
        string excelError = WriteInExcel(statusTable, filename);
        if (excelError == string.Empty)
        {
            Log("Generating Excel testfile");
            Log("Done: Your file is ready at \\" + Path.GetFileName(filename) + " in your program folder");
            return;
        }
        else
        {
            Log("Failed to create file" + excelError);
        }
    }
    private void StatusBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
    }

    /// <summary>
    /// Starts a hidden Excel instance, writes the table's column headers to row 1 and its values
    /// from row 2 on, saves the workbook to file, then closes it and quits Excel. It returns an
    /// empty string on success and the exception message on failure.
    /// </summary>
    private string WriteInExcel(DataTable dt, string file)
    {
        Excel.Application excelApp = null;
        try
        {
            excelApp = new Excel.Application();
            Excel.Workbook workbook = excelApp.Application.Workbooks.Add(Type.Missing);
            excelApp.Visible = false;
            // With alerts off, SaveAs overwrites an existing file without showing a prompt.
            excelApp.DisplayAlerts = false;
            Excel.Worksheet worksheet = ((Excel.Worksheet)(workbook.ActiveSheet));
            // The sheet name is the table's name, which comes from the XML read by the caller.
            worksheet.Name = dt.TableName;
            // The bar is re-ranged for each phase. Step is 1 (set in the designer), so one
            // PerformStep per column takes it to Maximum at the last column.
            progressBar.Maximum = dt.Columns.Count;
            progressBar.Value = 0;

            for (int i = 1; i <= dt.Columns.Count; i++)
            {
                progressBar.PerformStep();
                // The label shows a count, not a percentage. With 10 columns, the third one shows
                // "Progress: 3/10%".
                progressLabel.Text = "Progress: " + i.ToString() + "/" + progressBar.Maximum.ToString() + "%";
                string columnName = dt.Columns[i - 1].ColumnName;
                // Eight known column names get display headers. Any other column keeps its raw
                // name through the empty-header fallback at 550.
                string header = string.Empty;
                if (columnName == "wrs_loss_card")
                {
                    header = "Wrs-Loss Card";
                }
                if (columnName == "wrs_act_no")
                {
                    header = "WRS/ACT No";
                }
                if (columnName == "pir_ref")
                {
                    header = "PIR Ref";
                }
                if (columnName == "client_ref")
                {
                    header = "Client Ref";
                }
                if (columnName == "pax_ref")
                {
                    header = "Pax Ref";
                }
                if (columnName == "rel_case")
                {
                    header = "REL Case";
                }
                if (columnName == "ca_wh_ts_last_action")
                {
                    header = "CA WH TS Last Action";
                }
                if (columnName == "date_last_contacted")
                {
                    header = "Date last contacted";
                }
                if (header == string.Empty)
                {
                    header = columnName;
                }
                // Excel cells are 1-based, so column i of the sheet holds table column i - 1.
                worksheet.Cells[1, i] = header;
            }

            progressBar.Maximum = dt.Rows.Count;
            progressBar.Value = 0;
            string cellText;

            for (int j = 0; j < dt.Rows.Count; j++)
            {
                progressBar.PerformStep();
                // j starts at 0, so with 5 rows the label runs from "0/5%" to "4/5%" while the bar
                // reaches 5.
                progressLabel.Text = "Progress: " + j.ToString() + "/" + progressBar.Maximum.ToString() + "%";
                for (int y = 0; y < dt.Columns.Count; y++)
                {
                    // A DBNull value becomes an empty cell, because its ToString is empty.
                    cellText = dt.Rows[j].ItemArray[y].ToString();
                    if (dt.Columns[y].ColumnName == "wrs_loss_card" || dt.Columns[y].ColumnName == "wrs_act_no" || dt.Columns[y].ColumnName == "pir_ref" || dt.Columns[y].ColumnName == "client_ref")
                    {
                        // A leading apostrophe makes Excel keep these four reference columns as
                        // text, so leading zeros stay and long digit strings are not turned into
                        // numbers.
                        cellText = "'" + cellText;
                    }
                    // Row 1 holds the headers and Excel counts from 1, so table row j goes to
                    // sheet row j + 2.
                    worksheet.Cells[j + 2, y + 1] = cellText;
                }
            }
            workbook.SaveAs(file, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            workbook.Close(true, Type.Missing, Type.Missing);
            excelApp.Quit();
            // Releasing the COM references, sheet then workbook then application, lets the Excel
            // process end after Quit.
            Marshal.ReleaseComObject(worksheet);
            Marshal.ReleaseComObject(workbook);
            Marshal.ReleaseComObject(excelApp);
        }
        catch (Exception e)
        {
            // On failure Excel is still told to quit, so a hidden instance is not left behind. The
            // message goes back to the caller.
            if (excelApp != null)
                excelApp.Quit();
            return e.Message;
        }
        return string.Empty;
    }

    /// <summary>
    /// Same pattern as the Excel handler, except that the token is not stored through AddSetting.
    /// </summary>
    void MailMergeButton_Clicked(object sender, EventArgs e)
    {
        if (AnyWorkerBusy())
        {
            Log("Only one process can execute at any time");
            return;
        }

        ActivationKeyForm aux = new ActivationKeyForm();
        if (aux.ShowDialog() == DialogResult.OK)
        {
            token = aux.KeyTextBox.Text.Trim();
            aux.Dispose();
        }
        else
        {
            aux.Dispose();
            return;
        }

        if (!mailMergeBackgroundWorker.IsBusy)
            mailMergeBackgroundWorker.RunWorkerAsync();
    }

    /// <summary>
    /// Works out the client's display name, test file name, since date and previous-item flag,
    /// either from the single client row or from the user's choice. It then finds the server folder
    /// that holds the test file, checks that the file exists, and downloads it into the program
    /// folder.
    /// </summary>
    private void MailMergeBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
    {
        string datafolder;
        string testfilename;
        DataSet Ds;
        string[] pair;
        string responseText;
        DataRow Row;
        bool usePrevious;
        SelectionDialog clientDialog;
        string title = string.Empty;
        usePrevious = false;
        testfilename = string.Empty;
        HttpResponseMessage Response;
        ApiResponse return_object;
        string since = string.Empty;
        bool isPrevious = false;
        Ds = new DataSet();
        Log("Login token:" + token);
        Log("Analysing Requests...");
        PosForm.UpdateProgressInfo("Loading...", "Getting client information", 50, token);
        // The same DataSet is reused by the get_is_previous query below.
        var selectObject = PosForm.PostQuery(Ds,
                                             "get_client_info",
                                             false,
                                             "default",
                                             "Table",
                                             "{}");
        if (!selectObject.Succeeded)
        {
            Log(">> " + selectObject.ErrorMessage);
            return;
        }
        else if (Ds.Tables["Table"].Rows.Count == 0)
        {
            Log("This login code does not have sufficient information");
            return;
        }
        else if (Ds.Tables["Table"].Rows.Count == 1)
        {
            Row = Ds.Tables["Table"].Rows[0];
            // Unlike the status job, these two fields are read without a placeholder check. A
            // DBNull value gives an empty string.
            title = Row["v_your_client_desc_en"].ToString();
            testfilename = Row["cs_testfilename"].ToString();
            if (!NullValues.Contains(Row["last_queue_date"]))
            {
                // since is kept as text, for example in dd/MM/yyyy form, and the rest of the
                // method uses it only as text.
                since = string.Format("{0:dd/MM/yyyy}", Row["last_queue_date"]);
            }
            usePrevious = false;
            if (!NullValues.Contains(Row["cs_previous_item"]))
            {
                usePrevious = Convert.ToBoolean(Row["cs_previous_item"]);
            }
        }
        else
        {
            clientDialog = new SelectionDialog();
            foreach (DataRow Row_2 in Ds.Tables["Table"].Rows)
            {
                string clientName = string.Empty;
                string fileName = string.Empty;
                string usePreviousText = string.Empty;
                object startDate = null;
                object lastQueueDate = null;
                clientName = Row_2["v_your_client_desc_en"].ToString();
                fileName = Row_2["cs_testfilename"].ToString();
                if (!NullValues.Contains(Row_2["creation_date"]))
                {
                    startDate = Convert.ToDateTime(Row_2["creation_date"]);
                }
                if (!NullValues.Contains(Row_2["last_queue_date"]))
                {
                    lastQueueDate = Convert.ToDateTime(Row_2["last_queue_date"]);
                }
                if (!NullValues.Contains(Row_2["cs_previous_item"]))
                {
                    usePreviousText = Row_2["cs_previous_item"].ToString();
                }
                clientDialog.itemListBox.Items.Add("Client Name: " + clientName + " - Test file name: " + fileName + " - Start Date:" + string.Format("{0:dd/MM/yyyy}", startDate) + " - Since: " + string.Format("{0:dd/MM/yyyy}", lastQueueDate) + " - Use Previous: " + usePreviousText);
            }
            if (clientDialog.ShowDialog() == DialogResult.OK)
            {
                string[] parts = clientDialog.itemListBox.SelectedItem.ToString().Split(new string[] { " - " }, StringSplitOptions.None);
                // The items were added in row order, so the chosen item's index is its row.
                Row = Ds.Tables["Table"].Rows[clientDialog.itemListBox.SelectedIndex];
                clientDialog.Dispose();
                foreach (string part in parts)
                {
                    pair = part.Trim().Split(new char[] { ':' }, 2);
                    if (pair[0].Trim() == "Client Name")
                    {
                        title = pair[1].Trim();
                    }
                    if (pair[0].Trim() == "Test file name")
                    {
                        testfilename = pair[1].Trim();
                    }
                    if (pair[0].Trim() == "Since")
                    {
                        since = pair[1].Trim();
                    }
                    if (pair[0].Trim() == "Use Previous")
                    {
                        usePrevious = Convert.ToBoolean(pair[1].Trim());
                    }
                }
            }
            else
            {
                clientDialog.Dispose();
                Log("Cancelled by user");
                return;
            }
        }
        if (usePrevious)
        {
            // This query passes the client's display name where the other queries pass "default".
            // Its first cell decides which folder root is used.
            var selectObject_2 = PosForm.PostQuery(Ds,
                                                   "get_is_previous",
                                                   false,
                                                   title,
                                                   "Table",
                                                   "{}");
            if (!selectObject_2.Succeeded)
            {
                Log(">> " + selectObject_2.ErrorMessage);
                return;
            }
            if (Ds.Tables["Table"].Rows.Count > 0)
            {
                isPrevious = Convert.ToBoolean(Ds.Tables["Table"].Rows[0][0]);
            }
            else
            {
                Log("This login code does not have sufficient information");
                return;
            }
        }
        // since is already a string, so the format leaves it unchanged. It prints nothing when the
        // client had no last queue date.
        Log(">> " + string.Format("{0:dd/MM/yyyy}", since) + " - Processing Requests...");
        datafolder = string.Empty;
        if (usePrevious)
        {
            // This path uses PosForm's own token through GetToken, not the form's token field.
            if (PosForm.GetToken() == string.Empty)
            {
                Log("An error ocurred while getting download path. You are not authorised");
                return;
            }
            // The HttpClient is created once, with gzip and deflate decompression, and stored in
            // PosForm, so later requests reuse it and its headers.
            if (PosForm.GetClient() == null)
            {
                PosForm.SetClient(new HttpClient(new HttpClientHandler()
                {
                    AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
                }));
                PosForm.GetClient().DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("deflate"));
                PosForm.GetClient().DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));
            }

            // The header is set only while it is empty. After that, the first non-empty PosForm
            // token stays on the shared client.
            if (PosForm.GetClient().DefaultRequestHeaders.Authorization == null
                && PosForm.GetToken() != string.Empty)
            {
                PosForm.GetClient().DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Token", PosForm.GetToken());
            }

            // The id is serialized with its own JSON type. For example, 42 gives
            // {"ref_your_client_id":42} and the text A7 gives {"ref_your_client_id":"A7"}. Row is
            // the single client row or the row the user selected.
            StringContent content = new StringContent("{\"ref_your_client_id\":" + JsonConvert.SerializeObject(Row["ref_your_client_id"]) + "}", Encoding.UTF8, "application/json");
            // This sets the TLS version for the whole process and must come before the request is
            // sent.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            // .Result blocks this worker thread until the response and its body arrive, which the
            // background thread allows.
            Response = PosForm.GetClient().PostAsync(PosForm.ServerRootUri() + "mail_merge_previous/", content).Result;
            responseText = Response.Content.ReadAsStringAsync().Result;
            string Reason = string.Empty;
            if (!Response.IsSuccessStatusCode)
            {
                if (responseText.Trim() == string.Empty)
                {
                    responseText = Response.ToString();
                }
                // An error body is cut to at most 350 characters before it goes into the log. An
                // empty body is replaced by the response's own description.
                responseText = responseText.Substring(0, responseText.Length > 350 ? 350 : responseText.Length);
                Reason = "The request returned an error of type " + (int)Response.StatusCode + ":" + responseText;
            }

            if (Reason != string.Empty)
            {
                Log(">> " + Reason);
                return;
            }

            // The JSON keys is_succeeded, msg and files map onto ApiResponse. A body of "null"
            // gives a null object, and the check below handles that case.
            return_object = JsonConvert.DeserializeObject<ApiResponse>(responseText);
            if (return_object == null)
            {
                Log("An error ocurred while getting download path. The request returned without an end-of-file decorator");
                return;
            }

            if (!return_object.is_succeeded)
            {
                Log(">> " + return_object.Message);
                return;
            }

            // Only entries whose type is "pax data", in any letter case, count. If there are
            // several, the last one wins.
            foreach (FileEntry file in return_object.files)
            {
                if (!(file.filetype.ToLower() != "pax data"))
                {
                    datafolder = file.filepath;
                    // The folder is cut so that it starts at the marker folder named in the
                    // Substring call. For example, "D:\data\Clients\abc\pax.csv" becomes
                    // "\Clients\abc\" when isPrevious is true.
                    datafolder = Path.GetDirectoryName(datafolder);
                    if (isPrevious)
                    {
                        datafolder = datafolder.Substring(datafolder.IndexOf("\\Clients\\")) + "\\";
                    }
                    else
                    {
                        datafolder = datafolder.Substring(datafolder.IndexOf("\\quaranix_refer\\")) + "\\";
                    }
                }
            }
        }
        else if (isPrevious)
        {
            // Without the previous-item flag the folder is fixed and built from the token. isPrevious
            // chooses between the two roots.
            datafolder = "\\Clients\\quaranix_refer/_Results" + token + "/";
        }
        else
        {
            // The token is appended directly after the folder name, with no separator.
            datafolder = "\\raw_data_downloaded\\quaranix_refer" + token + "/";
        }
        // This can only be empty on the previous-item path when no "pax data" entry was returned.
        if (datafolder == string.Empty)
        {
            Log("Unable to get target download path");
            return;
        }

        // The remote path joins the route, the folder and the file name directly, so backslashes
        // from the folder and forward slashes can mix in one path.
        var fileObject = PosForm.GetFileSystemInfo("get_file_system_info/" + datafolder + testfilename);
        if (!fileObject.is_succeeded)
        {
            Log(">> " + testfilename + " error:" + fileObject.msg);
            return;
        }
        if (!fileObject.is_exists)
        {
            Log(">> " + testfilename + " does not exist in the source path");
            return;
        }

        // PrepareHttpFile gets the same route and path as the existence check, plus a cache name,
        // and must succeed before the download.
        var prepareObject = PosForm.PrepareHttpFile("get_file_system_info/" + datafolder + testfilename, "_CACHE_/" + testfilename);
        if (!prepareObject.is_succeeded)
        {
            Log(">> " + testfilename + " error:" + prepareObject.msg);
            return;
        }

        string localFileName = Application.StartupPath + "\\" + testfilename;
        // The file name comes from server data or the dialog text. A name that resolves outside
        // the program folder, such as "..\a.docx", is rejected before the download.
        if (!IsInsideFolder(Application.StartupPath, localFileName))
        {
            Log(">> " + testfilename + " is not a valid file name");
            return;
        }

        string downloadError = PosForm.GetHttpFile("get_file_content/",
                                             testfilename,
                                             localFileName,
                                             progressBar,
                                             progressLabel);
        if (downloadError != string.Empty)
        {
            Log("An error ocurred while downloading a datafile:" + downloadError);
            return;
        }
        Log("The file:" + testfilename + " has been downloaded to the path specified under the test folder name in your program path");
    }

    private void MailMergeBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
    }

    /// <summary>
    /// Both paths are made absolute, and the base gets exactly one trailing separator. That way
    /// "C:\App" matches "C:\App\x" but not "C:\AppData\x". The comparison ignores case. Any
    /// exception from GetFullPath, such as one caused by invalid characters, gives false.
    /// </summary>
    private static bool IsInsideFolder(string baseFolder, string path)
    {
        try
        {
            string root = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        catch (Exception)
        {
            return false;
        }
    }

    void ChangePassword_Click(object sender, EventArgs e)
    {
        if (AnyWorkerBusy())
        {
            Log("Only one process can execute at any time");
            return;
        }
        ActivationKeyForm aux = new ActivationKeyForm();
        if (aux.ShowDialog() == DialogResult.OK)
        {
            // The dialog's second box is only logged here. The worker uses the key box's value as
            // the token.
            Log("Repeated:" + aux.ResultTextBox.Text.Trim());
            token = aux.KeyTextBox.Text.Trim();
            aux.Dispose();
        }
        else
        {
            aux.Dispose();
            return;
        }

        if (!changePasswordBackgroundWorker.IsBusy)
            changePasswordBackgroundWorker.RunWorkerAsync();
    }
    /// <summary>
    /// Sends "set_new_profile_key" with the third argument set to true, where every other query
    /// passes false. It then logs the first column of each returned row.
    /// </summary>
    private void ChangePasswordBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
    {
        Log("Login token:" + token);
        Log("Changing password...");
        DataSet Ds = new DataSet();
        PosForm.UpdateProgressInfo("Loading...", "Getting client information", 50, token);
        var selectObject = PosForm.PostQuery(Ds,
                                             "set_new_profile_key",
                                             true,
                                             "default",
                                             "Table",
                                             "{}");
        if (!selectObject.Succeeded)
        {
            Log(">> " + selectObject.ErrorMessage);
            return;
        }
        else if (Ds.Tables["Table"].Rows.Count == 0)
        {
            Log("This login code does not have sufficient information");
            return;
        }
        foreach (DataRow Row in Ds.Tables["Table"].Rows)
        {
            // Log adds its own newline, so each row is followed by a blank line.
            Log(">> " + Row[0].ToString() + Environment.NewLine);
        }
    }
    private void ChangePasswordBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {

    }
    void ListCasesButton_Click(object sender, EventArgs e)
    {
        if (AnyWorkerBusy())
        {
            Log("Only one process can execute at any time");
            return;
        }

        // This job asks for a case reference instead of an activation key, and the token is left
        // unchanged.
        InputDialog aux = new InputDialog();
        if (aux.ShowDialog() == DialogResult.OK)
        {
            caseReference = aux.InputBox.Text.Trim();
            aux.Dispose();
        }
        else
        {
            aux.Dispose();
            return;
        }

        if (!listCasesBackgroundWorker.IsBusy)
            listCasesBackgroundWorker.RunWorkerAsync();
    }
    private void ListCasesBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
    {
        Log("Case reference:" + caseReference);
        DataSet Ds = new DataSet();
        // The case reference is passed here in the position where the other jobs pass the token.
        // The PostQuery call below has fixed arguments.
        PosForm.UpdateProgressInfo("Searching...", "Getting client information", 50, caseReference);
        var selectObject = PosForm.PostQuery(Ds,
                                             "get_cases",
                                             false,
                                             "default",
                                             "Table",
                                             "{}");
        if (!selectObject.Succeeded)
        {
            Log("An error occured while getting the client information:" + selectObject.ErrorMessage);
            return;
        }
        else if (Ds.Tables["Table"].Rows.Count == 0)
        {
            Log("No cases were found for this reference");
            return;
        }
        foreach (DataRow Row in Ds.Tables["Table"].Rows)
        {
            string caseNumber = Row["client_case_number"].ToString();
            string caseStatus = Row["case_status"].ToString();
            // A missing date stays DBNull, which formats as an empty string in the log line.
            object statusDate = DBNull.Value;
            if (!PosForm.placeholders.Contains(Row["status_date"]))
            {
                statusDate = Convert.ToDateTime(Row["status_date"]);
            }
            string clientRef = Row["client_ref"].ToString();
            Log("Case: " + caseNumber + " - Status: " + caseStatus + " - Client Ref: " + clientRef + " - Date: " + string.Format("{0:dd/MM/yyyy}", statusDate));
        }
    }
    private void ListCasesBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
    }
    /// <summary>
    /// This handler runs directly on the UI thread, so the worker guard does not apply to it.
    /// </summary>
    void TimeButton_Click(object sender, EventArgs e)
    {
        Log("Time:" + PosForm.GetDb2Date(DateTime.Now));
    }
    /// <summary>
    /// This handler runs entirely on the UI thread, so the form is blocked while the file is read
    /// and the query runs. It does not check AnyWorkerBusy.
    /// </summary>
    void TestButton_Click(object sender, EventArgs e)
    {
        FileBrowserForm browser;
        DataSet Ds;
        string tableName;
        string fileContent;
        string connection = string.Empty;
        browser = new FileBrowserForm();
        browser.titleLabel.Text = "Select the connection file";
        browser.SearchPattern = "*.txt";
        if (browser.ShowDialog() != DialogResult.OK)
        {
            browser.Dispose();
            Log("Cancelled by user");
            return;
        }
        string parseError;
        SqlConnection sqlConnection;
        PosForm.ExecuteResult selectObject;
        string path = browser.pathLabel.Text;
        browser.Dispose();
        fileContent = string.Empty;
        try
        {
            fileContent = File.ReadAllText(path);
        }
        catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
        {
            Log("An error ocurred while reading the file:" + ex.Message);
            return;
        }
        // Besides checking the text, this sets cs_ServerName, cs_DatabaseName and connectionType.
        // connectionType then chooses the branch below.
        parseError = ParseConnectionString(fileContent);
        if (parseError != string.Empty)
        {
            Log("Invalid connection file:" + parseError);
            return;
        }
        // The raw file text, not the parsed values, is what BuildConnectionString receives.
        connection = fileContent;
        Ds = new DataSet();
        tableName = "Connection";
        if (connectionType != PosForm.ConnectionType.Online)
        {
            sqlConnection = new SqlConnection(PosForm.BuildConnectionString(connection));
            SqlDataAdapter adapter;
            try
            {
                sqlConnection.Open();
            }
            catch (Exception ex)
            {
                Log("Unable to open the connection:" + ex.Message);
                return;
            }
            // The query returns one row with the server's name and version text.
            adapter = new SqlDataAdapter("SELECT @@SERVERNAME AS server_name, @@VERSION AS server_version", sqlConnection);
            try
            {
                adapter.Fill(Ds, tableName);
            }
            catch (Exception ex)
            {
                Log("An error ocurred while running the query:" + ex.Message);
                return;
            }
            finally
            {
                // The connection is disposed after Fill, whether the fill worked or not.
                sqlConnection.Dispose();
            }
        }
        else
        {
            // In the online branch the SQL text goes to PostQuery in the position where other
            // calls pass a query name, with the parsed database name where they pass "default".
            selectObject = PosForm.PostQuery(Ds, "SELECT @@SERVERNAME AS server_name, @@VERSION AS server_version", false, cs_DatabaseName, tableName, "{}");
            if (!selectObject.Succeeded)
            {
                Log("An error occured while running the query:" + selectObject.ErrorMessage);
                return;
            }
        }
        if (Ds.Tables[tableName].Rows.Count > 0)
        {
            foreach (DataRow Row in Ds.Tables[tableName].Rows)
            {
                Log("Server: " + Row["server_name"].ToString() + ":" + Row["server_version"].ToString());
            }
        }
        else
        {
            Log("The query returned no rows");
        }
    }

    /// <summary>
    /// Reads server and database names from "key=value;" text and stores them in
    /// cs_ServerName and cs_DatabaseName, and on success sets connectionType. It returns
    /// an empty string on success, otherwise the reason. Keys are case-insensitive and the last
    /// occurrence wins. A value keeps only the text between the first and second '=', so
    /// "Server=a=b" yields "a".
    /// </summary>
    private string ParseConnectionString(string text)
    {
        string[] pair;
        string result = string.Empty;
        cs_ServerName = string.Empty;
        cs_DatabaseName = string.Empty;
        foreach (string part in text.Split(new char[] { ';' }))
        {
            pair = part.Split(new char[] { '=' });
            if (pair.Length > 1)
            {
                // Keys are compared trimmed and in lower case, so " Data Source " counts as a
                // server key.
                if (pair[0].ToLower().Trim() == "server" || pair[0].ToLower().Trim() == "data source")
                {
                    cs_ServerName = pair[1].Trim();
                }
            }
            if (pair.Length > 1)
            {
                if (pair[0].ToLower().Trim() == "database" || pair[0].ToLower().Trim() == "initial catalog")
                {
                    cs_DatabaseName = pair[1].Trim();
                }
            }
        }
        // cs_ServerName is typed object so it can be compared with DBNull.Value here. It
        // is emptied above, so the server check fails unless this file supplies "server" or
        // "data source".
        if (cs_ServerName != DBNull.Value && cs_ServerName.ToString() == string.Empty)
        {
            result = "The connection file does not specify a server";
        }
        // This check runs after the server check, so when both values are missing the database
        // message is the one returned.
        if (cs_DatabaseName == string.Empty)
        {
            result = "The connection file does not specify a database";
        }
        if (result == string.Empty)
        {
            // For example, "(local)\SQLEXPRESS" becomes ".\SQLEXPRESS".
            if (cs_ServerName.ToString().Contains("(local)"))
            {
                cs_ServerName = cs_ServerName.ToString().Replace("(local)", ".");
            }
            // Other names are turned into "." when they contain this computer's name or its local
            // address. For example, "HOST\SQL" on a computer named HOST becomes ".\SQL".
            if (cs_ServerName.ToString().Trim() != "." && !cs_ServerName.ToString().Trim().StartsWith(".\\"))
            {
                string computerName = SystemInformation.ComputerName.Trim();
                if (cs_ServerName.ToString().Contains(computerName))
                {
                    cs_ServerName = cs_ServerName.ToString().Replace(computerName, ".");
                }
                else
                {
                    // Connecting a UDP socket sends no data. It only makes the OS choose the local
                    // interface it would route through, and that interface's address is then
                    // looked for in the server name.
                    Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.IP);
                    try
                    {
                        socket.Connect("203.0.113.1", 65530);
                        string localAddress = (socket.LocalEndPoint as IPEndPoint).Address.ToString();
                        if (cs_ServerName.ToString().Contains(localAddress.Trim()))
                        {
                            cs_ServerName = cs_ServerName.ToString().Replace(localAddress.Trim(), ".");
                        }
                    }
                    catch
                    {
                    }
                    finally
                    {
                        socket.Dispose();
                    }
                }
            }
            // These three checks run in order, and a later match overwrites connectionType. The Local
            // test comes after the Online test, so a "." server ends as Local. Any other server
            // is on the LAN, whatever an earlier file set.
            connectionType = PosForm.ConnectionType.LAN;
            // The value's case is kept, so "Online" does not match here. Any value containing
            // "http" counts as online.
            if (cs_ServerName.ToString().Trim() == "online" || cs_ServerName.ToString().Trim() == "cloud" || cs_ServerName.ToString().Trim() == "api" || cs_ServerName.ToString().Trim().Contains("http"))
            {
                connectionType = PosForm.ConnectionType.Online;
                Log("Connection type: Online");
            }
            if (cs_ServerName.ToString().Trim() == "." || cs_ServerName.ToString().Trim().StartsWith(".\\") || cs_ServerName.ToString().Trim().Contains("(local)"))
            {
                connectionType = PosForm.ConnectionType.Local;
                Log("Connection type: Local");
            }
            // This only logs "LAN" and sets the default again. A value such as ".,1433" is not "."
            // and does not start with ".\", so it ends as LAN.
            if (connectionType != PosForm.ConnectionType.Online && !(cs_ServerName.ToString().Trim() == ".") && !cs_ServerName.ToString().Trim().StartsWith(".\\") && !cs_ServerName.ToString().Trim().Contains("(local)"))
            {
                connectionType = PosForm.ConnectionType.LAN;
                Log("Connection type: LAN");
            }
        }
        return result;
    }

    /// <summary>
    /// One entry of the files list in the mail_merge_previous response. Json.NET binds the JSON
    /// keys to these property names.
    /// </summary>
    public sealed class FileEntry
    {
        public string filepath { get; set; }
        public string filetype { get; set; }
    }

    /// <summary>
    /// The mail_merge_previous response body. The msg key binds to Message through the attribute,
    /// and the other two keys bind by name.
    /// </summary>
    public sealed class ApiResponse
    {
        public bool is_succeeded { get; set; }
        [JsonProperty("msg")]
        public string Message { get; set; }
        public List<FileEntry> files { get; set; }
    }
}
