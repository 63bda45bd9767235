/*
 * Shows a modal login dialog and starts the main form's message loop only when that dialog returns
 * OK.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Management;
using System.ServiceProcess;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Timers;
using Ionic.Zip;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Runtime.InteropServices.ComTypes;


static class Program {
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main() {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        LoginForm frm = new LoginForm();
        // Any result other than OK, such as Cancel or closing the window, ends the program.
        if (frm.ShowDialog() != DialogResult.OK)
        {
            frm.Dispose();
            Application.ExitThread();
            Application.Exit();
            return;
        }
        else
        {
            frm.Dispose();
            // Blocks until the main form closes.
            Application.Run(new PosForm());
        }
    }
}
