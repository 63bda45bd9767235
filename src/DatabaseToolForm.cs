/*
 * A Windows Forms dialog holding state for a database tool: a connection type, a SQL connection, a
 * step counter, fifteen flags, pending and result text, and JSON-mapped reply and database-name
 * types. The constructor builds the controls, then fills a shared list of null markers once.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows.Forms;

public sealed partial class DatabaseToolForm : Form
{
    private PosForm.ConnectionType connectionType;
    private SqlConnection sqlConnection;
    private int stepIndex;
    private IContainer components;
    private RichTextBox richTextBox1;
    private BackgroundWorker backgroundWorker1;
    private Timer timer1;
    private Label label1;
    private Label label2;
    private Button button1;
    private TextBox textBox1;
    private PictureBox pictureBox1;
    private Label label3;
    private Button button2;
    private PictureBox pictureBox2;
    private Label label4;
    private BackgroundWorker backgroundWorker2;
    private Label label5;
    private ProgressBar progressBar1;
    private PictureBox pictureBox3;
    private Label label6;
    private Button button3;
    private BackgroundWorker backgroundWorker3;
    private PictureBox pictureBox4;
    private BackgroundWorker backgroundWorker4;
    private Button button4;
    private PictureBox pictureBox5;
    private Label label7;
    private CheckBox checkBox1;
    private ToolTip toolTip1;
    private CheckBox checkBox2;
    public int SelectedIndex = -1;
    public string Token = CallerCheck.GetString(743025795);
    private bool[] flags = new bool[15];
    private string pendingText = string.Empty;
    private string resultText = string.Empty;
    /// <summary>
    /// Starts as DBNull.Value, one of the two entries NullValues holds.
    /// </summary>
    private object pendingValue = DBNull.Value;

    public DatabaseToolForm()
    {
        InitializeComponent();
        // NullValues is static and shared by every form, so this count check means only the first
        // form built adds DBNull.Value and null, and later forms add no duplicates.
        if (NullValues.Count == 0)
        {
            NullValues.Add(DBNull.Value);
            NullValues.Add(null);
        }
    }

    private static List<object> NullValues = new List<object>();

    protected override void Dispose(bool disposing)
    {
        // Designer components are released only on an explicit Dispose, not from a finalizer.
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }

    public sealed class OperationResult
    {
        public OperationResult()
        {
        }

        public bool is_succeeded { get; set; }

        /// <summary>
        /// The JSON key "msg" maps to Message, while is_succeeded keeps its own name as its key.
        /// </summary>
        [JsonProperty("msg")]
        public string Message { get; set; }

        [JsonProperty("data")]
        public object Data { get; set; }
    }

    public sealed class DatabaseInfo
    {
        public DatabaseInfo()
        {
        }

        public string dbname { get; set; }
    }
}
