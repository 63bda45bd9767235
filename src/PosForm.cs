/*
 * A main window with two module buttons and a status line, plus static helpers that other modules
 * call for server traffic. Login stores a session token, and SessionClient attaches it as a Token
 * authorization header to the lazily created, compressing HttpClient that Post and GetHttpFile
 * share. Database calls go through Query: values staged with Put ride along with the next query
 * and are then dropped. PostQuery reuses the key left by the last UpdateProgressInfo. Worker
 * threads report through UpdateProgressInfo and GetHttpFile, which move control updates onto the
 * UI thread.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// The main window after sign-in. It opens the modules and holds what they share: the session
/// token and HttpClient, the request key, the staged values and the calls to the server.
/// </summary>
public sealed class PosForm : Form
{
	public enum ConnectionType
	{
		Online,
		Local,
		LAN
	}

	public sealed class ExecuteResult
	{
		/// <summary>
		/// True when the call went through; otherwise ErrorMessage says why.
		/// </summary>
		public bool Succeeded;
		public string ErrorMessage = string.Empty;
	}

	public sealed class StatusResult
	{
		public bool is_succeeded { get; set; }
		public string msg { get; set; }
		public bool is_exists { get; set; }
	}

	/// <summary>
	/// The values that count as missing, the same list as MainForm.NullValues.
	/// </summary>
	public static List<object> placeholders = new List<object> { DBNull.Value, null };

	/// <summary>
	/// The constructor sets this, so it holds the most recently created PosForm; UpdateProgressInfo
	/// skips the UI update while it is null.
	/// </summary>
	private static PosForm current;
	/// <summary>
	/// Null until SessionClient or SetClient fills it. SessionClient uses a client given to
	/// SetClient as it is and only adds the authorization header when none is set.
	/// </summary>
	private static HttpClient client;
	private static string sessionToken = string.Empty;
	/// <summary>
	/// PostQuery sends the key that the last UpdateProgressInfo call passed.
	/// </summary>
	private static string requestKey = string.Empty;
	/// <summary>
	/// What Put staged since the last query; the next query sends and clears them.
	/// </summary>
	private static List<object> stagedValues = new List<object>();

	#region Controls
	private System.ComponentModel.IContainer components = null;
	private System.Windows.Forms.Button btnCompensation;
	private System.Windows.Forms.Button btnVendor;
	private System.Windows.Forms.Label lblStatus;
	#endregion

	public PosForm()
	{
		InitializeComponent();
		current = this;
	}

	private void btnCompensation_Click(object sender, EventArgs e)
	{
		new MainForm().Show();
	}

	private void btnVendor_Click(object sender, EventArgs e)
	{
		InputDialog input = new InputDialog();
		input.Text = "Vendor id";
		if (input.ShowDialog() != DialogResult.OK)
		{
			input.Dispose();
			return;
		}
		int vendorId;
		// The trimmed text must parse as an int, so " 42 " gives 42. The dialog is disposed on
		// both paths before any vendor form opens.
		bool isNumber = int.TryParse(input.InputBox.Text.Trim(), out vendorId);
		input.Dispose();
		if (!isNumber)
		{
			MessageBox.Show("The vendor id is a number");
			return;
		}
		VendorEditForm vendor = new VendorEditForm();
		vendor.selectedVendorId = vendorId;
		vendor.ShowDialog();
		// This runs after the modal vendor form closes and reports whether it saved.
		lblStatus.Text = "Vendor " + vendorId.ToString() + (vendor.IsSaved ? ": registration saved" : ": nothing saved");
		vendor.Dispose();
	}

	/// <summary>
	/// Signs in and keeps the session token. Returns an empty string, or why it failed.
	/// </summary>
	public static string Login(string username, string password)
	{
		try
		{
			// Post adds the Authorization header only once a token exists, so the first login goes
			// out without one. Any failure, including a malformed reply, returns a non-empty
			// message, so only an empty string means success.
			JObject reply = JObject.Parse(Post("login/", new { username = username, password = password }));
			if (!(bool)reply["is_succeeded"])
				return (string)reply["msg"];
			sessionToken = (string)reply["token"];
			return string.Empty;
		}
		catch (Exception ex)
		{
			return ex.GetBaseException().Message;
		}
	}

	public static string GetToken()
	{
		return sessionToken;
	}

	public static HttpClient GetClient()
	{
		return client;
	}

	public static void SetClient(HttpClient value)
	{
		client = value;
	}

	public static string ServerRootUri()
	{
		return ConfigurationManager.AppSettings["ServerRootUri"];
	}

	/// <summary>
	/// The shared client, created and given the session token as MainForm does it.
	/// </summary>
	private static HttpClient SessionClient()
	{
		// The client is created once, on first use, with gzip and deflate decompression, and the
		// Accept-Encoding headers announce both.
		if (client == null)
		{
			client = new HttpClient(new HttpClientHandler()
			{
				AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
			});
			client.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("deflate"));
			client.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));
		}
		// The header is added only when a token exists and none is set yet, so requests made
		// before Login carry no authorization.
		if (client.DefaultRequestHeaders.Authorization == null && sessionToken != string.Empty)
		{
			client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Token", sessionToken);
		}
		return client;
	}

	private static string Post(string path, object body)
	{
		StringContent content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
		// ServerRootUri and path are joined without a separator, so the root setting must end
		// where the path begins. The raw body comes back unparsed.
		return SessionClient().PostAsync(ServerRootUri() + path, content).Result.Content.ReadAsStringAsync().Result;
	}

	public static ExecuteResult PostQuery(DataSet dataSet, string query, bool execute, string connection, string tableName, string parameters)
	{
		return Query(dataSet, requestKey, query, execute, connection, tableName, parameters);
	}

	public static ExecuteResult SendData(DataSet dataSet, string key, bool execute, string connection, string tableName, string function)
	{
		// The function name travels in the query field, with "{}" as the parameters.
		return Query(dataSet, key, function, execute, connection, tableName, "{}");
	}

	public static ExecuteResult SendData(string key, string connection, string function)
	{
		// With no DataSet, any rows in the reply are discarded, and execute is always true.
		return Query(null, key, function, true, connection, null, "{}");
	}

	public static void Put(string name, string type, int size, object value)
	{
		// Each value is an anonymous object that serializes into the values array of the next
		// query body.
		stagedValues.Add(new { name = name, type = type, size = size, value = value });
	}

	/// <summary>
	/// The reply's rows replace the table of that name in dataSet, which is created when missing.
	/// </summary>
	private static ExecuteResult Query(DataSet dataSet, string key, string query, bool execute, string connection, string tableName, string parameters)
	{
		ExecuteResult result = new ExecuteResult();
		object body = new { key = key, query = query, connection = connection, execute = execute, @params = parameters, values = stagedValues };
		// The list is replaced before the request is sent, so staged values are consumed even when
		// the call fails.
		stagedValues = new List<object>();
		try
		{
			// A transport error or a reply that does not deserialize ends in the catch, which
			// records the innermost message.
			DatabaseToolForm.OperationResult reply = JsonConvert.DeserializeObject<DatabaseToolForm.OperationResult>(Post("query/", body));
			if (!reply.is_succeeded)
			{
				result.ErrorMessage = reply.Message;
				return result;
			}
			if (dataSet != null)
			{
				// A null Data gives an empty table with no columns. Otherwise Json.NET maps the
				// JSON rows to a DataTable.
				DataTable table = reply.Data == null ? new DataTable() : ((JToken)reply.Data).ToObject<DataTable>();
				// The old table is removed first because DataTableCollection.Add throws on a
				// duplicate name.
				if (dataSet.Tables.Contains(tableName))
					dataSet.Tables.Remove(tableName);
				table.TableName = tableName;
				dataSet.Tables.Add(table);
			}
			result.Succeeded = true;
		}
		catch (Exception ex)
		{
			result.ErrorMessage = ex.GetBaseException().Message;
		}
		return result;
	}

	/// <summary>
	/// Called from the modules' workers: the status line is reached through Invoke. The key is
	/// kept as the request key of the next PostQuery.
	/// </summary>
	public static void UpdateProgressInfo(string title, string message, int percent, string key)
	{
		// The key is stored before the UI check, even when no window exists. Title "Loading",
		// message "rows" and 40 show "Loading rows (40%)".
		requestKey = key;
		if (current != null)
			OnUiThread(current.lblStatus, delegate { current.lblStatus.Text = title + " " + message + " (" + percent.ToString() + "%)"; });
	}

	private static void OnUiThread(Control control, MethodInvoker action)
	{
		// On a worker thread, Invoke runs the action synchronously on the control's thread, so the
		// caller waits for the update.
		if (control.InvokeRequired)
			control.Invoke(action);
		else
			action();
	}

	/// <summary>
	/// Asks the server to put the file at path into its cache under cacheName.
	/// </summary>
	public static StatusResult PrepareHttpFile(string path, string cacheName)
	{
		return Status(path, new { cache = cacheName });
	}

	public static StatusResult GetFileSystemInfo(string path)
	{
		return Status(path, new { });
	}

	/// <summary>
	/// On any exception only msg is set, so is_succeeded stays false and the caller sees the error
	/// text.
	/// </summary>
	private static StatusResult Status(string path, object body)
	{
		try
		{
			return JsonConvert.DeserializeObject<StatusResult>(Post(path, body));
		}
		catch (Exception ex)
		{
			return new StatusResult { msg = ex.GetBaseException().Message };
		}
	}

	/// <summary>
	/// Downloads a cached file to localPath, moving the bar and label as it comes. Returns an
	/// empty string, or the error.
	/// </summary>
	public static string GetHttpFile(string endpoint, string name, string localPath, ProgressBar progressBar, Label label)
	{
		try
		{
			// ResponseHeadersRead returns once the headers arrive, so the body can be streamed in
			// 8192-byte chunks instead of being buffered whole. On a non-success status, the
			// body's msg is returned instead.
			HttpResponseMessage response = SessionClient().GetAsync(ServerRootUri() + endpoint + name, HttpCompletionOption.ResponseHeadersRead).Result;
			if (!response.IsSuccessStatusCode)
				return JsonConvert.DeserializeObject<StatusResult>(response.Content.ReadAsStringAsync().Result).msg;
			// Without a Content-Length, total stays 0 and every update shows 0%.
			long total = response.Content.Headers.ContentLength ?? 0;
			long done = 0;
			byte[] buffer = new byte[8192];
			int read;
			using (Stream input = response.Content.ReadAsStreamAsync().Result)
			using (FileStream output = File.Create(localPath))
			{
				while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
				{
					output.Write(buffer, 0, read);
					done += read;
					// The multiplication happens in long before the division, so 4096 of 16384
					// bytes gives 409600 / 16384 = 25.
					int percent = total > 0 ? (int)(done * 100 / total) : 0;
					// percent is declared inside the loop, so each delegate captures that chunk's
					// own value.
					OnUiThread(progressBar, delegate
					{
						progressBar.Maximum = 100;
						progressBar.Value = percent;
						label.Text = "Progress: " + percent.ToString() + "%";
					});
				}
			}
			return string.Empty;
		}
		catch (Exception ex)
		{
			return ex.GetBaseException().Message;
		}
	}

	/// <summary>
	/// Keeps value under key in HKEY_CURRENT_USER\Software\(assembly name)\section.
	/// </summary>
	public static void AddSetting(string value, string key, string section)
	{
		// CreateSubKey opens the key or creates it, and the using block closes it after the single
		// SetValue, which stores the value as a string.
		using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey("Software\\" + Assembly.GetExecutingAssembly().GetName().Name + "\\" + section))
		{
			registryKey.SetValue(key, value);
		}
	}

	public static string GetDb2Date(DateTime date)
	{
		// Dashes separate the date parts and the hour, dots separate the time parts, and there are
		// six fractional digits. InvariantCulture keeps these separators fixed whatever the
		// machine's locale.
		return date.ToString("yyyy-MM-dd-HH.mm.ss.ffffff", CultureInfo.InvariantCulture);
	}

	public static string BuildConnectionString(string fileText)
	{
		// The builder parses the trimmed text as key=value pairs and throws on malformed input.
		// ConnectionString returns the result re-serialized in the builder's own form.
		return new SqlConnectionStringBuilder(fileText.Trim()).ConnectionString;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code
	private void InitializeComponent()
	{
		this.btnCompensation = new System.Windows.Forms.Button();
		this.btnVendor = new System.Windows.Forms.Button();
		this.lblStatus = new System.Windows.Forms.Label();
		this.SuspendLayout();
		// 
		// btnCompensation
		// 
		this.btnCompensation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btnCompensation.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.btnCompensation.Location = new System.Drawing.Point(38, 30);
		this.btnCompensation.Name = "btnCompensation";
		this.btnCompensation.Size = new System.Drawing.Size(186, 54);
		this.btnCompensation.TabIndex = 0;
		this.btnCompensation.Text = "Baggage compensation";
		this.btnCompensation.UseVisualStyleBackColor = true;
		this.btnCompensation.Click += new System.EventHandler(this.btnCompensation_Click);
		// 
		// btnVendor
		// 
		this.btnVendor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btnVendor.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.btnVendor.Location = new System.Drawing.Point(230, 30);
		this.btnVendor.Name = "btnVendor";
		this.btnVendor.Size = new System.Drawing.Size(186, 54);
		this.btnVendor.TabIndex = 1;
		this.btnVendor.Text = "Vendor registration";
		this.btnVendor.UseVisualStyleBackColor = true;
		this.btnVendor.Click += new System.EventHandler(this.btnVendor_Click);
		// 
		// lblStatus
		// 
		this.lblStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.lblStatus.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lblStatus.Location = new System.Drawing.Point(0, 112);
		this.lblStatus.Name = "lblStatus";
		this.lblStatus.Size = new System.Drawing.Size(454, 22);
		this.lblStatus.TabIndex = 2;
		this.lblStatus.Text = "Ready";
		// 
		// PosForm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.BackColor = System.Drawing.Color.PaleTurquoise;
		this.ClientSize = new System.Drawing.Size(454, 134);
		this.Controls.Add(this.btnCompensation);
		this.Controls.Add(this.btnVendor);
		this.Controls.Add(this.lblStatus);
		this.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		this.MaximizeBox = false;
		this.Name = "PosForm";
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Point of sale";
		this.ResumeLayout(false);

	}
	#endregion
}
