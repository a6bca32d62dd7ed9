/*
 * Runs the main window. It creates a project at start-up, lists the project's variables, shows its
 * file, target and port in the status bar, and routes each menu command to a dialog, the compiler,
 * a report or a connection to the target. Every command reads the ldData field. New Project
 * replaces that field, and commands that may change the project end with RefreshProject, which
 * redraws the list and the status bar. Project Settings opens once the window is first shown.
 */
using System;
using System.Configuration;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using Telvotec.Communications.TelvotecEZLadder;
using Telvotec.EZLadder.Framework;
using Telvotec.EZLadder.Framework.Targets;

namespace EZLadder
{
    /// <summary>
    /// The main window: it holds the open project in memory and its menu opens the screens of
    /// the program. The project's variables are listed in the window. No ladder editor is here.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Holds the open project. NewProject replaces it with a fresh object rather than clearing
        /// it.
        /// </summary>
        private Telvotec.LDDLL.LDData ldData;
        private readonly ListView listViewVariables = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
        private readonly StatusBar statusBar = new StatusBar();

        public MainForm()
        {
            Text = "EZ Ladder";
            ClientSize = new System.Drawing.Size(760, 480);
            foreach (string column in new[] { "Name", "I/O", "Type", "Data Type", "Description" })
                listViewVariables.Columns.Add(column, column == "Description" ? 250 : 110);
            Menu = new MainMenu();
            MenuItem menuFile = Menu.MenuItems.Add("&File");
            menuFile.MenuItems.Add("&New Project...", (s, e) => NewProject());
            menuFile.MenuItems.Add("E&xit", (s, e) => Close());
            MenuItem menuProject = Menu.MenuItems.Add("&Project");
            menuProject.MenuItems.Add("&Settings...", (s, e) => ShowProjectSettings());
            menuProject.MenuItems.Add("&Target Properties...", (s, e) => ShowTargetProperties());
            menuProject.MenuItems.Add("&Compile", (s, e) => Compile());
            MenuItem menuReports = Menu.MenuItems.Add("&Reports");
            menuReports.MenuItems.Add("&Cross Reference...", (s, e) => ShowReport(LdReports2.ReportType.CrossReferenceReport));
            menuReports.MenuItems.Add("&Variable Definitions...", (s, e) => ShowReport(LdReports2.ReportType.VariableDefinitions));
            menuReports.MenuItems.Add("&Object Information...", (s, e) => new ObjectInformationForm(ldData).ShowDialog(this));
            menuReports.MenuItems.Add("Print &Setup...", (s, e) => ShowPrintSetup());
            MenuItem menuTarget = Menu.MenuItems.Add("&Target");
            menuTarget.MenuItems.Add("&User Program Control...", (s, e) => WithTarget(p => { using (var form = new UserProgramForm(p)) form.ShowDialog(this); }));
            MenuItem menuHelp = Menu.MenuItems.Add("&Help");
            menuHelp.MenuItems.Add("&About...", (s, e) => { using (var about = new AboutForm()) about.ShowDialog(this); });
            Controls.Add(listViewVariables);
            Controls.Add(statusBar);
            // This runs in the constructor, so it happens before the first project exists and
            // before the Shown handler opens Project Settings, whose target list comes from the
            // plug-in lookup.
            CompositionContainer.Init();
            ldData = CreateProject();
            // Deferred to Shown so the settings dialog opens over a visible main window that owns
            // it.
            Shown += (s, e) => ShowProjectSettings();
            RefreshProject();
        }

        /// <summary>A new project without a target; its file is the one named on the command line, else Untitled.ld here.</summary>
        private static Telvotec.LDDLL.LDData CreateProject()
        {
            // Element 0 of GetCommandLineArgs is the program itself, so args[1] is the first
            // argument the user gave. The path is made absolute against the current directory.
            string[] args = Environment.GetCommandLineArgs();
            var project = new Telvotec.LDDLL.LDData();
            project.FileName = Path.GetFullPath(args.Length > 1 ? args[1] : "Untitled.ld");
            // The port comes from the application config key TargetPort. It is null when the key
            // is missing.
            project.ProjectSettings.m_sCommunicationsPort = ConfigurationManager.AppSettings["TargetPort"];
            return project;
        }

        private void NewProject()
        {
            ldData = CreateProject();
            RefreshProject();
            // The old project is dropped without a prompt, and the settings dialog then opens for
            // the new one.
            ShowProjectSettings();
        }

        private void ShowProjectSettings()
        {
            using (var form = new ProjectSettingsForm(ldData)) form.ShowDialog(this);
            RefreshProject();
        }

        private void ShowTargetProperties()
        {
            // Target properties need the target's function information, not just the target, so
            // that is what is checked here.
            if (ldData.TargetFunctionInformation == null)
                MessageBox.Show("ERROR: No target selected. Choose one in Project Settings.");
            else
                ldData.TargetFunctionInformation.DisplayTargetProperties();
            RefreshProject();
        }

        /// <summary>Generates the target's C code into the file beside the project (Untitled.ld gives Untitled.c).</summary>
        private void Compile()
        {
            if (ldData.Target == null)
            {
                MessageBox.Show("ERROR: No target selected. Choose one in Project Settings.");
                return;
            }
            // Finds the plug-in whose target matches the project's, using Target.Compare. A null
            // result, or a compile object that is not a GenerateTargetCode, leaves generator null,
            // which the using block accepts.
            IDllTarget dllTarget = Dll.FindDllType<Target, IDllTarget>(typeof(IDllTarget).GetProperty("Targets"), ldData.Target, Target.Compare);
            using (var generator = dllTarget == null ? null : dllTarget.GetCompileCode(ldData, ldData.Target) as LDVerify.Compile.GenerateTargetCode)
            {
                // A non-zero result from Compile counts as failure, and the generator's LogOut is
                // shown as the reason.
                if (generator == null || new Telvotec.EZLadder.LDVerify.LDVerifyDllCompile().Compile(ldData, generator) != 0)
                {
                    MessageBox.Show("ERROR: Compile failed.\n" + (generator == null ? "The target has no code generator." : generator.LogOut));
                    return;
                }
                MessageBox.Show("Compiled: " + Path.ChangeExtension(ldData.Filename, ".c"));
            }
        }

        private void ShowReport(LdReports2.ReportType reportType)
        {
            try
            {
                // The form's Graphics is handed to the report. Both are disposed once ShowReport
                // returns, and any exception becomes a message box.
                using (var graphics = CreateGraphics())
                using (var report = new LdReports2(graphics, ldData, reportType))
                    report.ShowReport();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void ShowPrintSetup()
        {
            PrintDialog dialog = new PrintDialog();
            try
            {
                // Saved settings are applied when present. A failure while reading them is
                // ignored, so the dialog still opens with its defaults.
                PrinterSettings settings = Reports2.GetPrinterSettings();
                if (settings != null) dialog.PrinterSettings = settings;
            }
            catch (Exception)
            {
            }
            try
            {
                // Settings are saved only when the user confirms with OK.
                if (dialog.ShowDialog(this) == DialogResult.OK) Reports2.SavePrinterSettings(dialog.PrinterSettings);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>Opens the project's port to the target for the screen, and closes it after.</summary>
        private void WithTarget(Action<TelvotecEZLadderPacket> screen)
        {
            // The port is read at each call, so a port changed in Project Settings is used the
            // next time.
            string port = ldData.ProjectSettings.m_sCommunicationsPort;
            try
            {
                using (var packet = new TelvotecEZLadderPacket(port))
                {
                    if (!packet.Open())
                    {
                        MessageBox.Show("ERROR: Cannot open port " + port);
                        return;
                    }
                    // The screen runs while the port is open, then Close follows and the using
                    // block disposes the packet. An exception thrown by the screen is also
                    // reported with the port name.
                    screen(packet);
                    packet.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR: " + port + ": " + ex.Message);
            }
        }

        /// <summary>Shows the project's variables and its target in the window.</summary>
        private void RefreshProject()
        {
            // The list is rebuilt from scratch in the project's list order, which is not sorted as
            // the reports are.
            listViewVariables.Items.Clear();
            foreach (var v in ldData.varDefList)
                listViewVariables.Items.Add(new ListViewItem(new[] { v.sName, v.sIONum, v.VarType.ToString(), v.VarAttrib.ToString(), v.sDesc }));
            statusBar.Text = Path.GetFileName(ldData.Filename) + " - Target: " + (ldData.Target == null ? "(none)" : ldData.Target.Name) + " - Port: " + ldData.ProjectSettings.m_sCommunicationsPort;
        }
    }
}
