/*
 * Partial Windows Forms class whose constructor builds its controls and then seeds a static list
 * with DBNull.Value and null the first time any instance is made; the fields hold SQL connection
 * settings, a step counter and the form's controls, and Dispose frees the component container.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;

public sealed partial class ExportForm : Form
{
    public ExportForm()
    {
        InitializeComponent();

        // NullValues is static and shared by every instance, so only the first instance built
        // while the list is empty adds these two entries.
        if (NullValues.Count == 0)
        {
            NullValues.Add(DBNull.Value);
            NullValues.Add(null);
        }
    }

    /// <summary>
    /// Starts at -1, which is outside any zero-based index.
    /// </summary>
    public int selectedIndex = -1;
    public string appTitle = "Administrator";
    /// <summary>
    /// C# initialises all 15 entries to false.
    /// </summary>
    private bool[] flags = new bool[15];

    string sqlInstanceName = string.Empty;
    string sqlConnectionString = string.Empty;
    /// <summary>
    /// Starts as DBNull.Value, one of the two entries the constructor puts in NullValues.
    /// </summary>
    object pendingValue = DBNull.Value;
    PosForm.ConnectionType connectionType;
    SqlConnection sqlConnection;
    private int stepIndex;
    string sqlDatabaseName = string.Empty;
    string sqlUser = string.Empty;
    string sqlServerName = string.Empty;

    static List<object> NullValues = new List<object>();
    private IContainer components;
    private RichTextBox richTextBox1;
    private BackgroundWorker bw3;
    private System.Windows.Forms.Timer uiTimer;
    private Label label13;
    private Label label14;
    private Button button1;
    private TextBox textBox1;
    private PictureBox NavBar1;
    private Label label1;
    private BackgroundWorker bwbtn0;
    private PictureBox pictureBox1;
    private Button btn2;
    private PictureBox NavBar2;
    private Label label2;
    private Button btn1;
    private PictureBox NavBar0;
    private Label label3;
    private BackgroundWorker bwbtn1;
    private Button btn3;
    private PictureBox NavBar3;
    private Label label4;
    private BackgroundWorker bwbtn2;

    protected override void Dispose(bool disposing)
    {
        // The component container is released only on an explicit Dispose (disposing true), never
        // from a finalizer; the base form is disposed in both cases.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
