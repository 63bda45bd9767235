/*
 * Provides modal picker dialogs built on Windows Forms. FileBrowserForm keeps its current location
 * only in pathLabel.Text: Load sets it, the up button and row opening rewrite it, and LoadEntries
 * reads it to fill a one-column table bound to the grid. When that text equals the initial value
 * set in InitializeComponent, LoadEntries lists drives instead of a folder. Opening a row either
 * moves into it and reloads, or closes the dialog with OK for an existing file that passes the
 * pattern rule. ComboSelectionDialog closes with OK only once an item in its public combo box is
 * selected, and SqlLookupForm here holds only fields and disposal.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

public sealed partial class SqlLookupForm : Form
{
    private PosForm.ConnectionType connectionType;
    private SqlConnection connection;
    public int SelectedIndex = -1;
    private int stepIndex;
    public string DefaultText = CallerCheck.GetString(742988325);
    private bool[] stepFlags = new bool[15];
    private string statusText = string.Empty;
    private object selectedValue = DBNull.Value;
    private string serverName = string.Empty;
    private string databaseName = string.Empty;
    private string errorMessage = string.Empty;
    private IContainer components;
    private RichTextBox messageTextBox;
    private Label titleLabel;
    private PictureBox statusPictureBox;
    private BackgroundWorker loadWorker;
    private Timer refreshTimer;
    private Button okButton;
    private Button cancelButton;
    private PictureBox secondStatusPictureBox;
    private Label secondStatusLabel;
    private Button retryButton;
    private PictureBox thirdStatusPictureBox;
    private Label thirdStatusLabel;
    private BackgroundWorker saveWorker;

    public SqlLookupForm()
    {
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}

public sealed class FileBrowserForm : Form
{
    private IContainer components = null;
    private Button selectButton;
    private Button cancelButton;
    private Panel buttonPanel;
    private Panel listPanel;
    private Button upButton;
    public Label titleLabel;
    /// <summary>
    /// After an OK result this text holds the full path of the chosen file, because OpenRow appends
    /// the row name before it checks the path and closes.
    /// </summary>
    public Label pathLabel;
    private DataGridView entryGrid;
    /// <summary>
    /// Callers may set this before showing the dialog; LoadEntries uses it to pick the file filter
    /// and ValidateSelection uses it to pick the rule a chosen path must meet.
    /// </summary>
    public string SearchPattern = CallerCheck.GetString(742999160);
    /// <summary>
    /// An empty or nonexistent value is replaced at Load by the startup folder plus the same suffix
    /// that LoadEntries appends to folder names.
    /// </summary>
    public string StartPath = string.Empty;
    /// <summary>
    /// Holds only the name column, which is added at Load; the icon column belongs to the grid and
    /// is refilled after each load.
    /// </summary>
    private System.Data.DataTable entryTable = new System.Data.DataTable();
    private DataGridViewImageColumn iconColumn;

    public FileBrowserForm()
    {
        InitializeComponent();
    }

    private void FileBrowserForm_Load(object sender, EventArgs e)
    {
        if (StartPath == string.Empty)
        {
            StartPath = Application.StartupPath + CallerCheck.GetString(743002163);
        }
        entryTable.Columns.Add(CallerCheck.GetString(743001441), typeof(string));
        entryGrid.DataSource = entryTable;
        // Leaves 40 pixels of the grid width, 20 of which the designer gives the icon column.
        entryGrid.Columns[CallerCheck.GetString(743001441)].Width = entryGrid.Width - 40;
        if (StartPath != string.Empty)
        {
            if (!System.IO.Directory.Exists(StartPath))
            {
                StartPath = Application.StartupPath + CallerCheck.GetString(743002163);
            }
            // The Load path overwrites the designer's initial text, so the first listing is a
            // folder rather than the drive list.
            pathLabel.Text = StartPath;
        }
        LoadEntries();
    }

    private void upButton_Click(object sender, EventArgs e)
    {
        if (pathLabel.Text != CallerCheck.GetString(742948057))
        {
            // The text is split on backslashes and the last two pieces are dropped; for pieces A,
            // B and C the loop keeps only A, so the text becomes A plus the suffix.
            string[] parts = pathLabel.Text.Split(new char[] { '\\' });
            if (parts.Length > 2)
            {
                pathLabel.Text = string.Empty;
                for (int i = 0; i < parts.Length - 2; i++)
                {
                    pathLabel.Text += parts[i] + CallerCheck.GetString(743002163);
                }
            }
            else
            {
                // Text with at most one backslash returns to the drive list.
                pathLabel.Text = CallerCheck.GetString(742948057);
            }
            LoadEntries();
        }
    }

    private void entryGrid_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
    {
        // Header clicks report row index -1, so they are ignored.
        if (e.RowIndex >= 0)
        {
            OpenRow(e.RowIndex);
        }
    }

    /// <summary>
    /// The path is extended first so the check sees the entry itself. Anything but a file, such as
    /// a folder or a drive that is not ready, reloads the list, and LoadEntries says why it
    /// cannot; a file must pass ValidateSelection before the dialog closes.
    /// </summary>
    private void OpenRow(int rowIndex)
    {
        AppendRowToPath(rowIndex);
        if (!File.Exists(pathLabel.Text))
        {
            LoadEntries();
        }
        else if (ValidateSelection())
        {
            DialogResult = DialogResult.OK;
        }
    }

    private void AppendRowToPath(int rowIndex)
    {
        string entryName = entryGrid.Rows[rowIndex].Cells[CallerCheck.GetString(743001441)].Value.ToString();
        // At the drive list the row is a drive name and replaces the text; otherwise the current
        // path already ends with the suffix and the name is appended, and folder rows carry that
        // suffix too.
        if (pathLabel.Text == CallerCheck.GetString(742948057))
        {
            pathLabel.Text = entryName;
        }
        else
        {
            pathLabel.Text += entryName;
        }
    }

    /// <summary>
    /// Each of the three rules requires the path to contain a given string when SearchPattern has a
    /// given value, and any other value passes. The first rule compares against the default
    /// SearchPattern value, so it applies unless a caller changes the pattern. On failure the path
    /// returns to the file's folder, which matches the listing still shown, and OpenRow keeps the
    /// dialog open.
    /// </summary>
    private bool ValidateSelection()
    {
        if ((SearchPattern == CallerCheck.GetString(742999160)) && (!pathLabel.Text.Contains(CallerCheck.GetString(742999160))))
        {
            MessageBox.Show(CallerCheck.GetString(742948014));
            pathLabel.Text = Path.GetDirectoryName(pathLabel.Text) + CallerCheck.GetString(743002163);
            return false;
        }
        if ((SearchPattern == CallerCheck.GetString(742948133)) && (!pathLabel.Text.Contains(CallerCheck.GetString(743000744))))
        {
            MessageBox.Show(CallerCheck.GetString(742948145));
            pathLabel.Text = Path.GetDirectoryName(pathLabel.Text) + CallerCheck.GetString(743002163);
            return false;
        }
        if ((SearchPattern == CallerCheck.GetString(742943829)) && (!pathLabel.Text.Contains(CallerCheck.GetString(742948346))))
        {
            MessageBox.Show(CallerCheck.GetString(742948295));
            pathLabel.Text = Path.GetDirectoryName(pathLabel.Text) + CallerCheck.GetString(743002163);
            return false;
        }
        return true;
    }

    private void LoadEntries()
    {
        entryTable.Rows.Clear();
        if (pathLabel.Text != CallerCheck.GetString(742948057))
        {
            try
            {
                string[] directories = Directory.GetDirectories(pathLabel.Text);
                foreach (string directory in directories)
                {
                    System.Data.DataRow directoryRow = entryTable.NewRow();
                    // This suffix marks a row as a folder; the icon loop below and AppendRowToPath
                    // both depend on it.
                    directoryRow[CallerCheck.GetString(743001441)] = Path.GetFileName(directory) + CallerCheck.GetString(743002163);
                    entryTable.Rows.Add(directoryRow);
                }
                // The checks run in order and each match overwrites filePattern, so when several
                // apply the last one wins.
                string filePattern = CallerCheck.GetString(743033912);
                if (SearchPattern.Contains(CallerCheck.GetString(743009718)))
                {
                    filePattern = CallerCheck.GetString(742948232);
                }
                if (SearchPattern.Contains(CallerCheck.GetString(743000744)))
                {
                    filePattern = CallerCheck.GetString(742948133);
                }
                if (SearchPattern.Contains(CallerCheck.GetString(742948346)))
                {
                    filePattern = CallerCheck.GetString(742943829);
                }
                string[] files = Directory.GetFiles(pathLabel.Text, filePattern);
                foreach (string file in files)
                {
                    System.Data.DataRow fileRow = entryTable.NewRow();
                    fileRow[CallerCheck.GetString(743001441)] = Path.GetFileName(file);
                    entryTable.Rows.Add(fileRow);
                }
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException || ex is IOException)
            {
                MessageBox.Show(this, ex.Message);
            }
        }
        else
        {
            DriveInfo[] drives = DriveInfo.GetDrives();
            foreach (var drive in drives)
            {
                System.Data.DataRow driveRow = entryTable.NewRow();
                driveRow[CallerCheck.GetString(743001441)] = drive.Name;
                entryTable.Rows.Add(driveRow);
            }
        }
        // Icons are set through the grid rather than the table, and the suffix test is the same
        // one used to mark folders above.
        for (int i = 0; i < entryGrid.RowCount; i++)
        {
            string entryName = entryGrid.Rows[i].Cells[CallerCheck.GetString(743001441)].Value.ToString().Trim();
            if (entryName.Substring(entryName.Length - 1) == CallerCheck.GetString(743002163))
            {
                entryGrid.Rows[i].Cells[CallerCheck.GetString(742948244)].Value = ImageResources.GetFolderIcon();
            }
            else
            {
                entryGrid.Rows[i].Cells[CallerCheck.GetString(742948244)].Value = ImageResources.GetFileIcon();
            }
        }
    }

    private void selectButton_Click(object sender, EventArgs e)
    {
        int rowIndex = -1;
        // With nothing selected the first row is selected and opened, so a click on Select acts on
        // it; an empty grid only gets a message.
        if (entryGrid.SelectedCells.Count == 0)
        {
            if (entryGrid.Rows.Count > 0)
            {
                entryGrid.Rows[0].Selected = true;
                rowIndex = 0;
            }
            else
            {
                MessageBox.Show(this, CallerCheck.GetString(742947426));
                return;
            }
        }
        else
        {
            rowIndex = entryGrid.SelectedCells[0].RowIndex;
        }
        if (rowIndex < 0)
        {
            MessageBox.Show(this, CallerCheck.GetString(742947426));
        }
        else
        {
            OpenRow(rowIndex);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Enter triggers Select through AcceptButton and Escape closes with Cancel through
    /// CancelButton; pathLabel starts at the drive-list value.
    /// </summary>
    private void InitializeComponent()
    {
        selectButton = new Button();
        titleLabel = new Label();
        cancelButton = new Button();
        buttonPanel = new Panel();
        pathLabel = new Label();
        listPanel = new Panel();
        entryGrid = new DataGridView();
        iconColumn = new DataGridViewImageColumn();
        upButton = new Button();
        buttonPanel.SuspendLayout();
        listPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(entryGrid)).BeginInit();
        SuspendLayout();
        selectButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        selectButton.FlatStyle = FlatStyle.Flat;
        selectButton.Font = new Font(CallerCheck.GetString(743008549), 10f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        selectButton.Location = new Point(186, 8);
        selectButton.Name = CallerCheck.GetString(743044874);
        selectButton.Size = new Size(137, 29);
        selectButton.TabIndex = 58;
        selectButton.Text = CallerCheck.GetString(743012207);
        selectButton.UseVisualStyleBackColor = true;
        selectButton.Click += new EventHandler(selectButton_Click);
        titleLabel.Font = new Font(CallerCheck.GetString(743008549), 10f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        titleLabel.Location = new Point(108, 28);
        titleLabel.Name = CallerCheck.GetString(742947329);
        titleLabel.Size = new Size(226, 38);
        titleLabel.TabIndex = 59;
        titleLabel.Text = CallerCheck.GetString(743000009);
        titleLabel.TextAlign = ContentAlignment.MiddleCenter;
        cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.FlatStyle = FlatStyle.Flat;
        cancelButton.Font = new Font(CallerCheck.GetString(743008549), 10f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        cancelButton.Location = new Point(329, 8);
        cancelButton.Name = CallerCheck.GetString(742986249);
        cancelButton.Size = new Size(104, 29);
        cancelButton.TabIndex = 60;
        cancelButton.Text = CallerCheck.GetString(742986266);
        cancelButton.UseVisualStyleBackColor = true;
        buttonPanel.BorderStyle = BorderStyle.FixedSingle;
        buttonPanel.Controls.Add(cancelButton);
        buttonPanel.Controls.Add(selectButton);
        buttonPanel.Dock = DockStyle.Bottom;
        buttonPanel.Location = new Point(0, 401);
        buttonPanel.Name = CallerCheck.GetString(742982651);
        buttonPanel.Size = new Size(442, 46);
        buttonPanel.TabIndex = 62;
        pathLabel.Dock = DockStyle.Top;
        pathLabel.Font = new Font(CallerCheck.GetString(743008549), 10f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        pathLabel.Location = new Point(0, 0);
        pathLabel.Name = CallerCheck.GetString(742947347);
        pathLabel.Size = new Size(418, 35);
        pathLabel.TabIndex = 63;
        pathLabel.Text = CallerCheck.GetString(742948057);
        listPanel.Controls.Add(entryGrid);
        listPanel.Controls.Add(upButton);
        listPanel.Controls.Add(pathLabel);
        listPanel.Location = new Point(12, 81);
        listPanel.Name = CallerCheck.GetString(742981809);
        listPanel.Size = new Size(418, 307);
        listPanel.TabIndex = 64;
        entryGrid.AllowUserToAddRows = false;
        entryGrid.AllowUserToDeleteRows = false;
        entryGrid.AllowUserToResizeColumns = false;
        entryGrid.AllowUserToResizeRows = false;
        entryGrid.BackgroundColor = Color.White;
        entryGrid.BorderStyle = BorderStyle.None;
        entryGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        entryGrid.ColumnHeadersVisible = false;
        entryGrid.Columns.AddRange(iconColumn);
        entryGrid.Dock = DockStyle.Fill;
        entryGrid.Location = new Point(0, 35);
        entryGrid.Name = CallerCheck.GetString(742947358);
        entryGrid.ReadOnly = true;
        entryGrid.RowHeadersVisible = false;
        entryGrid.Size = new Size(418, 272);
        entryGrid.TabIndex = 65;
        entryGrid.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(entryGrid_CellMouseDoubleClick);
        iconColumn.HeaderText = CallerCheck.GetString(742947565);
        iconColumn.Name = CallerCheck.GetString(742948244);
        iconColumn.ReadOnly = true;
        iconColumn.Resizable = DataGridViewTriState.True;
        iconColumn.SortMode = DataGridViewColumnSortMode.Automatic;
        iconColumn.Width = 20;
        upButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        upButton.BackColor = Color.FromArgb(128, 255, 255);
        upButton.Location = new Point(343, 0);
        upButton.Name = CallerCheck.GetString(742947572);
        upButton.Size = new Size(75, 23);
        upButton.TabIndex = 64;
        upButton.Text = CallerCheck.GetString(742947527);
        upButton.UseVisualStyleBackColor = false;
        upButton.Click += new EventHandler(upButton_Click);
        AcceptButton = selectButton;
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        BackColor = Color.PaleTurquoise;
        CancelButton = cancelButton;
        ClientSize = new Size(442, 447);
        Controls.Add(listPanel);
        Controls.Add(buttonPanel);
        Controls.Add(titleLabel);
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = CallerCheck.GetString(742947537);
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = CallerCheck.GetString(742947507);
        Load += new EventHandler(FileBrowserForm_Load);
        buttonPanel.ResumeLayout(false);
        listPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(entryGrid)).EndInit();
        ResumeLayout(false);
    }
}

/// <summary>
/// itemComboBox is public, so the caller fills it before showing the dialog and reads the selection
/// after an OK result.
/// </summary>
public sealed class ComboSelectionDialog : Form
{
    private void ComboSelectionDialog_Load(object sender, EventArgs e)
    {
    }

    private void ComboSelectionDialog_Shown(object sender, EventArgs e)
    {
    }

    private void okButton_Click(object sender, EventArgs e)
    {
        // With no item selected the dialog stays open after the message.
        if (itemComboBox.SelectedIndex < 0)
        {
            MessageBox.Show(CallerCheck.GetString(742990993));
        }
        else
        {
            DialogResult = DialogResult.OK;
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private IContainer components = null;
    private Button cancelButton;
    private Button okButton;
    public ComboBox itemComboBox;

    public ComboSelectionDialog()
    {
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        cancelButton = new Button();
        okButton = new Button();
        itemComboBox = new ComboBox();
        SuspendLayout();
        cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.FlatStyle = FlatStyle.Flat;
        cancelButton.Font = new Font(CallerCheck.GetString(743008549), 10f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        cancelButton.Location = new Point(131, 122);
        cancelButton.Name = CallerCheck.GetString(742986249);
        cancelButton.Size = new Size(137, 29);
        cancelButton.TabIndex = 60;
        cancelButton.Text = CallerCheck.GetString(742986266);
        cancelButton.UseVisualStyleBackColor = true;
        okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        okButton.FlatStyle = FlatStyle.Flat;
        okButton.Font = new Font(CallerCheck.GetString(743008549), 10f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        okButton.Location = new Point(131, 87);
        okButton.Name = CallerCheck.GetString(742986383);
        okButton.Size = new Size(137, 29);
        okButton.TabIndex = 63;
        okButton.Text = CallerCheck.GetString(742989284);
        okButton.UseVisualStyleBackColor = true;
        okButton.Click += new EventHandler(okButton_Click);
        itemComboBox.FormattingEnabled = true;
        itemComboBox.Location = new Point(95, 35);
        itemComboBox.Name = CallerCheck.GetString(742991176);
        itemComboBox.Size = new Size(209, 21);
        itemComboBox.TabIndex = 64;
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        BackColor = Color.PaleTurquoise;
        CancelButton = cancelButton;
        ClientSize = new Size(399, 163);
        Controls.Add(itemComboBox);
        Controls.Add(okButton);
        Controls.Add(cancelButton);
        Font = new Font(CallerCheck.GetString(743008549), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = CallerCheck.GetString(742991198);
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = CallerCheck.GetString(742991157);
        Load += new EventHandler(ComboSelectionDialog_Load);
        Shown += new EventHandler(ComboSelectionDialog_Shown);
        ResumeLayout(false);
    }
}
