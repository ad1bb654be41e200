/*
 * Shows the operating system details, the path and file version of BrirodorLabelManager.dll beside
 * the executable, and the users from Helper.GetUsers, then writes registry settings for the users
 * picked in the grid. The constructor turns logging on, clears the log and reads the /AUTO,
 * /SILENT and /HIDE flags. The Shown handler logs and displays the data, and in auto mode runs
 * Execute over every row and then exits. Execute calls ConfigureUser for each row, which loads,
 * configures and unloads a non-current user's hive, and it finishes with
 * RegistryHelper.UnloadTempHives.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WebLabelingActiveXConfigurator.Data;
using System.Reflection;
using System.IO;
using System.Diagnostics;

namespace WebLabelingActiveXConfigurator
{
    public partial class MainForm : Form
    {
        #region Properties

        /// <summary>
        /// Set by /HIDE. It is read only in Execute, where it suppresses the completion message
        /// just as Silent does.
        /// </summary>
        public bool Hidden;
        /// <summary>
        /// Set by /AUTO. ShowUsers ticks every user, Execute processes every row whatever its tick,
        /// and MainForm_Shown runs the configuration and then exits.
        /// </summary>
        public bool Auto;
        /// <summary>
        /// Set by /SILENT. It suppresses the completion message box in Execute.
        /// </summary>
        public bool Silent;

        #endregion

        #region Constructors

        public MainForm()
        {
            InitializeComponent();

            // The title shows the product version so that it can be read from a screenshot.
            Text = string.Format(
                "Web Labeling ActiveX Configurator [{0}]",
                Application.ProductVersion);

            LogHelper.Instance.Enabled = true;
            // The log is cleared at each start, so it holds only the entries of this run.
            LogHelper.Instance.Clear();

            LogHelper.Instance.Log(
                string.Format(
                    "--> {0}", 
                    Application.ProductName));

            // Flags are parsed here, before the form is shown, because ShowUsers and the Shown
            // handler both read Auto. The log is already on, so their entries are kept.
            CheckCommandLineArguments();
        }
        
        #endregion

        #region Form events

        /// <summary>
        /// The order matters: data is logged and bound to the grid first, so that in auto mode
        /// Execute finds the rows already filled and pre-ticked.
        /// </summary>
        public void MainForm_Shown(object sender, EventArgs e)
        {
            // Log operating system info
            LogOperatingSystemInfo();

            // Log information about users
            LogUsers();
        
            // Show data on the form
            ShowData();

            // Important to show data before evaluating command line arguments
            Application.DoEvents();

            if (Auto)
            {
                // ExecuteAutomatically closes the form, and Application.Exit then ends the message
                // loop. The completion message can still appear unless /SILENT or /HIDE was given.
                ExecuteAutomatically();
                Application.Exit();
            }
        }

        public void CheckCommandLineArguments()
        {
            LogHelper.Instance.Log();
            LogHelper.Instance.Log("--> CheckCommandLineArguments");
            LogHelper.Instance.Indent();

            string argHidden = "/HIDE";
            string argAuto = "/AUTO";
            string argSilent = "/SILENT";

            // The first element is the executable path, which never matches a flag.
            string[] args = Environment.GetCommandLineArgs();

            foreach (string arg in args)
            {
                // The comparisons ignore case, so "/auto" and "/Auto" both set Auto. Each argument
                // can equal only one flag, so the else-if chain and the separate /HIDE check give
                // the same result.
                if (string.Compare(arg, argAuto, true) == 0)
                {
                    Auto = true;
                }
                else if (string.Compare(arg, argSilent, true) == 0)
                {
                    Silent = true;
                }
                if (string.Compare(arg, argHidden, true) == 0)
                {
                    Hidden = true;
                }
            }

            // Hidden is not written to the log here.
            LogHelper.Instance.Log(string.Format("auto: {0}", Auto));
            LogHelper.Instance.Log(string.Format("silent: {0}", Silent));

            LogHelper.Instance.Unindent();
            LogHelper.Instance.Log("CheckCommandLineArguments <--");
        }

        public void ExecuteAutomatically()
        {
            // Execute re-enables only ButtonsPanel at the end. These two buttons therefore stay
            // disabled until the form closes.
            ExecuteButton.Enabled = false;
            CloseButton.Enabled = false;

            Execute();

            Close();
        }

        public void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        public void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            LogHelper.Instance.Log();
            LogHelper.Instance.Log(
                string.Format("<-- {0}", 
                Application.ProductName));
        }        
        #endregion

        #region LogUsersData

        public void LogOperatingSystemInfo()
        {
            LogHelper.Instance.Log();
            LogHelper.Instance.Log("Operating system");

            OsInfo osInfo = Helper.GetOsInfo();

            LogHelper.Instance.Log(
                string.Format(
                    "{0} [{1}]", 
                    osInfo.OperatingSystem.VersionString,
                    osInfo.Is64Bit ? "64 bit" : "32 bit"));

            LogHelper.Instance.Log(
                string.Format(
                    "Version: {0}",
                    osInfo.OperatingSystem.Version.ToString()));

            LogHelper.Instance.Log(
                string.Format(
                    "Platform: {0}", 
                    osInfo.OperatingSystem.Platform.ToString()));

            LogHelper.Instance.Log(
                string.Format(
                    "SP: {0}", 
                    osInfo.OperatingSystem.ServicePack.ToString()));

            // The parts are listed in the order Major, MajorRevision, Minor, MinorRevision, Build.
            // For example, 6.1.7601 with a Revision of 0 reads "6.0.1.0.7601".
            LogHelper.Instance.Log(
                string.Format(
                    "Detailed version: {0}.{1}.{2}.{3}.{4}", 
					osInfo.OperatingSystem.Version.Major,
					osInfo.OperatingSystem.Version.MajorRevision,
					osInfo.OperatingSystem.Version.Minor,
					osInfo.OperatingSystem.Version.MinorRevision,
					osInfo.OperatingSystem.Version.Build));
        }

        public void LogUsers()
        {
            LogHelper.Instance.Log();
            LogHelper.Instance.Log("LogUsers -->");
            LogHelper.Instance.Indent();

            // The USERNAME variable is logged so it can be compared with the user that GetUsers
            // marks as [CURRENT].
            LogHelper.Instance.Log(
                string.Format(
                    "Environment Username: [{0}]",
                    Environment.GetEnvironmentVariable("USERNAME")));

            LogHelper.Instance.Log();

            // ShowUsers calls Helper.GetUsers again, so the log and the grid come from two
            // separate calls.
            List<User> users = Helper.GetUsers();

            foreach (User user in users)
            {
                string userData = string.Format(
                    "[{0}] {1} {2}",
                    user.Name,
                    user.FolderPath,
                    user.IsCurrent ? "[CURRENT]" : string.Empty);

                LogHelper.Instance.Log(userData);
            }

            LogHelper.Instance.Unindent();
            LogHelper.Instance.Log("<-- LogUsers");
        }
        #endregion

        #region GUI

        public void ShowData()
        {
            ShowOperatingSystemInfo();
            ShowDllVersion();
            ShowUsers();
        }

        public void ShowOperatingSystemInfo()
        {
            OsInfo osInfo = Helper.GetOsInfo();

            OperatingSystemListBox.Items.Add(
                string.Format(
                    "{0} [{1}]",
                    osInfo.OperatingSystem.VersionString,
                    osInfo.Is64Bit ? "64 bit" : "32 bit"));

            OperatingSystemListBox.Items.Add(
                string.Format(
                    "Version: {0}",
                    osInfo.OperatingSystem.Version.ToString()));

            OperatingSystemListBox.Items.Add(
                string.Format(
                    "Platform: {0}",
                    osInfo.OperatingSystem.Platform.ToString()));

            OperatingSystemListBox.Items.Add(
                string.Format(
                    "SP: {0}",
                    osInfo.OperatingSystem.ServicePack.ToString()));

            OperatingSystemListBox.Items.Add(
                string.Format(
                    "Detailed version: {0}.{1}.{2}.{3}.{4}",
					osInfo.OperatingSystem.Version.Major,
					osInfo.OperatingSystem.Version.MajorRevision,
					osInfo.OperatingSystem.Version.Minor,
					osInfo.OperatingSystem.Version.MinorRevision,
					osInfo.OperatingSystem.Version.Build));
        }

        public void ShowDllVersion()
        {
            // The DLL is looked for in the folder of the running assembly, not in the working
            // directory.
            string assemblyPath = Path.Combine(
                Path.GetDirectoryName(
                    Assembly
                        .GetExecutingAssembly()
                        .Location),
                "BrirodorLabelManager.dll");

            DllListBox.Items.Add(assemblyPath);

            // If the file is missing, only its path is listed and no version line is added.
            if (File.Exists(assemblyPath))
            {
                FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(assemblyPath);

                DllListBox.Items.Add(
                    string.Format(
                        "Versione: {0}.{1}.{2}.{3}", 
                        fvi.FileMajorPart, 
                        fvi.FileMinorPart,
                        fvi.FileBuildPart,
                        fvi.FilePrivatePart));
            }
        }

        public void ShowUsers()
        {
            List<User> users = Helper.GetUsers();

            foreach (User user in users)
            {
                // In auto mode every row starts ticked, so the grid shows what Execute is going to
                // process.
                user.Selected = Auto;
            }

            // The list replaces the designer's userBindingSource as the data source. Columns bind
            // to User properties through their DataPropertyName.
            UsersGrid.DataSource = users;
        }

        public void ExecuteButton_Click(object sender, EventArgs e)
        {
            bool empty = true;

            foreach (DataGridViewRow row in UsersGrid.Rows)
            {
                // Convert.ToBoolean returns false for a null cell value, so a row with no tick
                // counts as unselected.
                if (Convert.ToBoolean(row.Cells["Selected"].Value))
                {
                    empty = false;
                    break;
                }
            }

            if (empty)
            {
                string message = @"Seleziona gli utenti che vuoi configurare per la corretta esecuzione dell'ActiveX BRIRODOR.";
                MessageBox.Show(message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            Execute();
        }

        public void Execute()
        {
            ButtonsPanel.Enabled = false;
            Cursor = Cursors.WaitCursor;

            LogHelper.Instance.Log();
            LogHelper.Instance.Log("--> Execute");
            LogHelper.Instance.Log("Auto: " + Auto);
            LogHelper.Instance.Log("Silent: " + Silent);

            // Every Result cell is cleared first, so rows skipped in this run don't keep the OK or
            // ERRORE of an earlier run.
            foreach (DataGridViewRow row in UsersGrid.Rows)
            {
                row.Cells["Result"].Value = string.Empty;
            }

            foreach (DataGridViewRow row in UsersGrid.Rows)
            {
                if (Auto || Convert.ToBoolean(row.Cells["Selected"].Value))
                {
                    // A fresh User is built from the cell values rather than taken from the bound
                    // object. The UserName and FolderPath cells are expected to hold non-null
                    // values here.
                    User user = new User
                    {
                        Name = row.Cells["UserName"].Value.ToString(),
                        FolderPath = row.Cells["FolderPath"].Value.ToString(),
                        IsCurrent = Convert.ToBoolean(row.Cells["IsCurrent"].Value)
                    };

                    // Configure user
                    bool success = ConfigureUser(user);

                    row.Cells["Result"].Value = success ? "OK" : "ERRORE";
                }
            }
            // Unload temporary hives
            RegistryHelper.UnloadTempHives();
            // The message is shown only when neither /SILENT nor /HIDE was given.
            if (!Silent && !Hidden)
                MessageBox.Show("Configurazione terminata.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            LogHelper.Instance.Log("<-- Execute");

            Cursor = Cursors.Default;
            ButtonsPanel.Enabled = true;
        }

        /// <summary>
        /// Returns true only if every step needed for the user succeeded. For the current user that
        /// is ConfigureHive alone. For any other user it is load, configure and unload: load true,
        /// configure true and unload false give false.
        /// </summary>
        private bool ConfigureUser(User user)
        {
            LogHelper.Instance.Log();
            LogHelper.Instance.Log(new string('-', 80));
            LogHelper.Instance.Log("--> ConfigureUser");
            LogHelper.Instance.Log(
                string.Format(
                    "User: {0} {1} {2}",
                    user.Name,
                    user.FolderPath,
                    user.IsCurrent ? "[CURRENT]" : string.Empty));

            bool success = false;
            bool hiveLoaded = false;

            if (!user.IsCurrent)
            {
                LogHelper.Instance.Log("LoadUserTempHive");
                // Load user temporary hive
                hiveLoaded = RegistryHelper.LoadUserTempHive(user);
                // If loading fails, success stays false and ConfigureHive is skipped below.
                success = hiveLoaded;
            }

            LogHelper.Instance.Log("user.IsCurrent: " + user.IsCurrent);
            LogHelper.Instance.Log("hiveLoaded: " + hiveLoaded);

            if (user.IsCurrent || hiveLoaded)
            {
                LogHelper.Instance.Log("ConfigureHive");
                // Configure hive
                success = RegistryHelper.ConfigureHive(user);
            }

            // Unloading is tried even when loading failed. The result is combined with AND, so a
            // failed unload turns a successful configuration into ERRORE.
            if (!user.IsCurrent)
            {
                LogHelper.Instance.Log("UnloadUserTempHive");
                // Unload user temporary hive
                bool unloaded = RegistryHelper.UnloadUserTempHive(user);
                success = success && unloaded;
            }

            LogHelper.Instance.Log("result: " + success);
            LogHelper.Instance.Log("<-- ConfigureUser");

            return success;
        }

        public void ResetRegistryButton_Click(object sender, EventArgs e)
        {
            ResetRegistry();
        }

        /// <summary>
        /// Unloads the temporary hives without configuring anything. The panel and cursor mirror
        /// Execute so the user can't start another action while it runs.
        /// </summary>
        public void ResetRegistry()
        {
            ButtonsPanel.Enabled = false;
            Cursor = Cursors.WaitCursor;

            // Unload temporary hives
            RegistryHelper.UnloadTempHives();
        
            Cursor = Cursors.Default;
            ButtonsPanel.Enabled = true;
        }

        public void UsersGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView grid = sender as DataGridView;

            // IsCurrentAsText has no DataPropertyName, so its text comes only from this handler,
            // which reads the hidden IsCurrent column of the same row.
            if (e.ColumnIndex == grid.Columns["IsCurrentAsText"].Index)
            {
                DataGridViewRow row = grid.Rows[e.RowIndex];

                e.Value = Convert.ToBoolean(row.Cells["IsCurrent"].Value) ? "CORRENTE" : string.Empty;
            }
        }

        public void MainForm_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyPreview is set on the form, so this handler sees Ctrl+Alt+Shift+G even when a
            // child control has focus. Each press toggles the hidden reset button.
            if (    e.Alt && 
                    e.Control && 
                    e.Shift && 
                    e.KeyCode == Keys.G)
            {
                ResetRegistryButton.Visible = !ResetRegistryButton.Visible;
            }
        }
        #endregion
    }
}
