/*
 * Drives EZLadder's forms, reports and user program control on a UI thread through the TestUi
 * helpers. Each test runs its body through OnUiThread, passing a handler that answers or closes
 * whatever window appears, and reaches private handlers, fields and methods by name. Project
 * builds the in-memory LDData most tests share. The target tests connect over loopback UDP to a
 * TargetStandIn.TargetServer and check its Target object after each form session. The report and
 * compile tests read back the text files the code writes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EZLadder;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.LDDLL;
using Xunit;
using static Toolkit.Tests.TestUi;

namespace Toolkit.Tests.EZLadder
{
    public class EZLadderTests
    {
        /// <summary>
        /// Builds a project in the temp folder with the given number of boolean variables named
        /// Var000, Var001 and so on. The first two are inputs on DI0 and DI1 and the rest are
        /// internal. One TON object uses Var001, so that variable has a use to cross-reference and
        /// the others have none.
        /// </summary>
        static LDData Project(int variables)
        {
            var project = new LDData { FileName = Path.Combine(Path.GetTempPath(), "ez-pump.ld") };
            for (int i = 0; i < variables; i++)
                project.varDefList.Add(new VarDef { sName = "Var" + i.ToString("D3"), sIONum = i < 2 ? "DI" + i : null, sDesc = "Desc " + i, VarType = i < 2 ? enumVariableTypes.Input : enumVariableTypes.Internal, VarAttrib = enumVariableAttributes.Boolean });
            project.ldObjs.Add(new LDObj { sVarName = "Var001", ObjInfoFunctionName = "TON" });
            return project;
        }

        [Fact]
        public void StartIsUnlicensedAndTheSplashShowsTheDemoPicture()
        {
            // The activation class is reached by its full name from the EZLadder assembly and
            // created through its non-public constructor.
            Type activate = typeof(LdReports2).Assembly.GetType("Telvotec.EZLadder.ActivateEZLadder");
            // A new, empty License gives level 0, and the splash screen is then built with that
            // level.
            int level = (int)Call(Activator.CreateInstance(activate, true), "Activate", new Telvotec.Licensing.License(), false);
            Assert.Equal(0, level);
            OnUiThread(() =>
            {
                using (var splash = new SplashScreen((uint)level, false))
                {
                    // InitSplashScreen must report success before the pictures are checked.
                    Assert.True((bool)Call(splash, "InitSplashScreen"));
                    splash.Show();
                    Assert.True(Field<PictureBox>(splash, "pictureBox_DemoSplashScreen").Visible);
                    Assert.False(Field<PictureBox>(splash, "pictureBox_ProSplashScreen").Visible);
                    Assert.True(Field<System.Windows.Forms.Timer>(splash, "timer1").Enabled);
                }
            });
        }

        [Fact]
        public void ProjectSettingsAreKeptAfterOkAndShownOnReopen()
        {
            var project = Project(0);
            OnUiThread(() =>
            {
                using (var form = new ProjectSettingsForm(project))
                {
                    // The Load handler fills the controls from the project before they are edited.
                    Call(form, "ProjectSettingsForm_Load", form, EventArgs.Empty);
                    Field<TextBox>(form, "textBoxCompanyName").Text = "Acme Pumps";
                    Field<TextBox>(form, "textBoxVersion").Text = "1.2.3.4";
                    Field<TextBox>(form, "textBoxBuild").Text = "17";
                    Field<TextBox>(form, "textBoxNumRungs").Text = "250";
                    Field<CheckBox>(form, "checkBoxEraseEEProm").Checked = true;
                    // OK writes the edited values back into the project's settings; the second
                    // form then shows them again.
                    Call(form, "buttonOK_Click", form, EventArgs.Empty);
                }
                using (var form = new ProjectSettingsForm(project))
                {
                    Call(form, "ProjectSettingsForm_Load", form, EventArgs.Empty);
                    Assert.Equal("Acme Pumps", Field<TextBox>(form, "textBoxCompanyName").Text);
                    Assert.Equal("1.2.3.4", Field<TextBox>(form, "textBoxVersion").Text);
                    Assert.Equal("250", Field<TextBox>(form, "textBoxNumRungs").Text);
                }
            }, dialog => dialog.Close());
            Assert.Equal(0x01020304u, project.ProjectSettings.dwVersionNumber);
            Assert.Equal(17u, project.ProjectSettings.dwBuildNumber);
            Assert.True(project.ProjectSettings.m_fEraseEEPromOnDownload);
        }

        [Fact]
        public void VariableReportSpansPagesAndIsSavedAsText()
        {
            string file = Path.Combine(Path.GetTempPath(), "ez-vars.txt");
            OnUiThread(() =>
            {
                using (var bitmap = new Bitmap(10, 10))
                using (var graphics = Graphics.FromImage(bitmap))
                using (var report = new LdReports2(graphics, Project(80), LdReports2.ReportType.VariableDefinitions))
                {
                    // Eighty variables need more than one page; the page count is kept in a
                    // private field.
                    Assert.True(Field<int>(report, "m_lNumPages") > 1);
                    report.ExportReportTxt(file);
                }
            });
            string[] lines = File.ReadAllLines(file);
            // The text export starts with the report title, then one tab-separated row per
            // variable: name, I/O, type, attribute, an empty column and the description.
            Assert.Equal("Variable Definitions", lines[0]);
            Assert.Contains("Var000\tDI0\tInput\tBoolean\t\tDesc 0", lines);
            Assert.Contains(lines, l => l.StartsWith("Var079\t"));
            // Var010 comes before Var070, so the rows stay in order across pages.
            Assert.True(Array.FindIndex(lines, l => l.StartsWith("Var010\t")) < Array.FindIndex(lines, l => l.StartsWith("Var070\t")));
        }

        [Fact]
        public void CrossReferenceListsTheTickedSectionsWithWhereEachVariableIsUsed()
        {
            string file = Path.Combine(Path.GetTempPath(), "ez-xref.txt");
            OnUiThread(() =>
            {
                using (var bitmap = new Bitmap(10, 10))
                using (var graphics = Graphics.FromImage(bitmap))
                using (var report = new LdReports2(graphics, Project(3), LdReports2.ReportType.CrossReferenceReport))
                    report.ExportReportTxt(file);
            }, dialog => { ((CrossReferenceReportForm)dialog).checkBoxInternal.Checked = false; dialog.DialogResult = DialogResult.OK; });
            string text = File.ReadAllText(file);
            // Var001's row ends with TON, the object that uses it.
            Assert.Contains("Var001\tDI1\tInput\tBoolean\t\tTON", text);
            // Var000 is used by no object, so the unused section appears.
            Assert.Contains("Unused Variables", text);
            // Carriage returns are stripped so the line-start check works with either line ending;
            // no line may start with Internal, since that section was unticked.
            Assert.DoesNotContain("\nInternal", text.Replace("\r", ""));
        }

        [Fact]
        public void NewProjectOnAChosenTargetGetsItsVariablesAndCompilesToC()
        {
            var project = Project(0);
            OnUiThread(() =>
            {
                // Init is called before the settings form is created, and the form's target list
                // is then expected to hold PLCHIP-P13.
                Telvotec.EZLadder.Framework.CompositionContainer.Init();
                using (var form = new ProjectSettingsForm(project))
                {
                    form.Show();
                    ListView targets = Field<ListView>(form, "listViewTargets");
                    // The target is chosen by selecting its list item.
                    targets.Items.Cast<ListViewItem>().First(i => i.Text == "PLCHIP-P13").Selected = true;
                    // Properties opens TargetPropertiesForm, which the dialog handler accepts.
                    Call(form, "buttonProperties_Click", form, EventArgs.Empty);
                    Call(form, "buttonOK_Click", form, EventArgs.Empty);
                }
            }, dialog =>
            {
                // The target's properties are accepted with their OK; other windows (the plug-in's errors) are closed.
                if (dialog.GetType().Name == "TargetPropertiesForm")
                    ((Button)dialog.AcceptButton ?? dialog.Controls.OfType<Button>().First(b => b.Text == "OK")).PerformClick();
                else
                    dialog.Close();
            });
            Assert.Equal("PLCHIP-P13", project.Target.Name);
            Assert.Equal("PLCHIP-P13", project.ProjectSettings.m_sTargetName);
            // The function information is tied to the very Target object the project holds, not to
            // an equal one.
            Assert.Same(project.Target, project.TargetFunctionInformation.BaseTarget);
            // Choosing the target adds its GPIO0 input variable to the project.
            Assert.Contains(project.varDefList, v => v.sIONum == "GPIO0" && v.VarType == enumVariableTypes.Input);

            // Compile writes the target's C code beside the project: ez-pump.ld gives ez-pump.c.
            string cFile = Path.ChangeExtension(project.FileName, ".c");
            // Deleted first so the read below proves that Compile wrote the file; deleting a
            // missing file does nothing.
            File.Delete(cFile);
            OnUiThread(() =>
            {
                using (var main = new MainForm())
                {
                    // The main form gets the project through its private ldData field.
                    typeof(MainForm).GetField("ldData", Any).SetValue(main, project);
                    Call(main, "Compile");
                }
            }, dialog => dialog.Close());
            string code = File.ReadAllText(cFile);
            Assert.Contains("PLCHIP-P13", code);
            Assert.Contains("IN0", code);
            Assert.Contains("void LdMainStartInit(void)", code);
            Assert.Contains("void LdStopReset(void)", code);
            Assert.Contains("void LdScan(void)", code);
            // Only the target's default GPIO: no device driver is opened.
            Assert.DoesNotContain("DrvApiOpen", code);
        }

        [Fact]
        public void AnotherTargetChosenThenCancelledLeavesTheProjectAsItWas()
        {
            var project = Project(0);
            string errors = "", before = null;
            // Flattens DeviceSettings into one string, sorting each device's keys so the
            // comparison does not depend on key order within a device.
            Func<string> devices = () => string.Join(";", project.DeviceSettings.Select(d => d.Key + ":" + string.Join(",", d.Value.OrderBy(v => v.Key))));
            Action<Form, string> choose = (form, name) => Field<ListView>(form, "listViewTargets").Items.Cast<ListViewItem>().First(i => i.Text == name).Selected = true;
            OnUiThread(() =>
            {
                Telvotec.EZLadder.Framework.CompositionContainer.Init();
                using (var form = new ProjectSettingsForm(project))
                {
                    form.Show();
                    choose(form, "PLCHIP-P13");
                    // The first form commits PLCHIP-P13 with OK, and the device settings right
                    // after become the baseline.
                    Call(form, "buttonOK_Click", form, EventArgs.Empty);
                    before = devices();
                }
                using (var form = new ProjectSettingsForm(project))
                {
                    form.Show();
                    choose(form, "PLCHIP-M1");
                    // The second form switches to PLCHIP-M1 and back, then is disposed without OK.
                    choose(form, "PLCHIP-P13");
                }
            }, dialog =>
            {
                // Collects any labelMessage text, so the test can check that no device was
                // reported missing.
                errors += string.Join(" ", dialog.Controls.Find("labelMessage", true).Select(c => c.Text));
                dialog.Close();
            });
            Assert.Equal("PLCHIP-P13", project.Target.Name);
            Assert.Contains("GPIO:", before);
            // Nothing the second form did may change the project's devices.
            Assert.Equal(before, devices());
            Assert.DoesNotContain("Device not found", errors);
        }

        [Fact]
        public void CompileWithNoTargetIsRefused()
        {
            string message = null;
            OnUiThread(() =>
            {
                using (var main = new MainForm())
                    Call(main, "Compile");
            }, dialog =>
            {
                // Windows other than message boxes give null, so the last message box text is
                // kept.
                message = MessageBoxText(dialog) ?? message;
                dialog.Close();
            });
            Assert.Equal("ERROR: No target selected. Choose one in Project Settings.", message);
        }

        /// <summary>
        /// Opens a fresh packet to the port, builds a UserProgramForm on it and calls each named
        /// button's _Click handler in order. Returns the text of the last window shown: the message
        /// box text, or else the first control text longer than two characters.
        /// </summary>
        static string RunUserProgramForm(string port, params string[] buttons)
        {
            string message = null;
            OnUiThread(() =>
            {
                using (var packet = new Telvotec.Communications.TelvotecEZLadder.TelvotecEZLadderPacket(port))
                using (var form = new UserProgramForm(packet))
                {
                    Assert.True(packet.Open());
                    // Buttons run in the order given, so a test can stop the program before
                    // erasing it.
                    foreach (string button in buttons)
                        Call(form, button + "_Click", form, EventArgs.Empty);
                }
            }, dialog =>
            {
                message = MessageBoxText(dialog) ?? dialog.Controls.Cast<Control>().Select(c => c.Text).FirstOrDefault(t => t.Length > 2);
                dialog.Close();
            });
            return message;
        }

        [Fact]
        public void UserProgramControlStopsErasesAndRestartsTheTarget()
        {
            // Memory, the running flag and the bootloader flag live in this Target object, so its
            // state carries across the separate form sessions below.
            var target = new TargetStandIn.Target();
            target.Memory[0x100] = 0x55;
            target.ProgramRunning = true;
            using (var server = new TargetStandIn.TargetServer(target, new System.Net.IPEndPoint(System.Net.IPAddress.Loopback, 0)).Start())
            {
                string port = "Eth:127.0.0.1:" + server.EndPoint.Port;
                RunUserProgramForm(port, "buttonStopLDProgram");
                Assert.False(target.ProgramRunning);
                // Erase follows a stop in the same session; afterwards the target's memory is
                // empty.
                Assert.Equal("User Program Erased", RunUserProgramForm(port, "buttonStopLDProgram", "buttonEraseLDProrgram"));
                Assert.Empty(target.Memory);
                RunUserProgramForm(port, "buttonEnterBootloader");
                Assert.True(target.InBootloader);
                // Entering the bootloader and then restarting brings the target out of it again.
                RunUserProgramForm(port, "buttonEnterBootloader", "buttonRestartTarget");
                Assert.False(target.InBootloader);
            }
        }

        [Fact]
        public void FirmwareUpdateIsOfferedOnlyInTheBootloader()
        {
            var target = new TargetStandIn.Target { ProgramRunning = true };
            using (var server = new TargetStandIn.TargetServer(target, new System.Net.IPEndPoint(System.Net.IPAddress.Loopback, 0)).Start())
                OnUiThread(() =>
                {
                    using (var packet = new Telvotec.Communications.TelvotecEZLadder.TelvotecEZLadderPacket("Eth:127.0.0.1:" + server.EndPoint.Port))
                    using (var form = new UserProgramForm(packet))
                    {
                        Assert.True(packet.Open());
                        Call(form, "buttonStopLDProgram_Click", form, EventArgs.Empty);
                        // With the program stopped but the target not in the bootloader, the
                        // firmware button stays disabled.
                        Assert.False(Field<Button>(form, "buttonBootloader").Enabled);
                        Call(form, "buttonRestartTarget_Click", form, EventArgs.Empty);
                        // After a restart and entry into the bootloader, the button is enabled.
                        Call(form, "buttonEnterBootloader_Click", form, EventArgs.Empty);
                        Assert.True(Field<Button>(form, "buttonBootloader").Enabled);
                    }
                });
        }

        [Fact]
        public void UserProgramControlReportsATargetThatDoesNotAnswer()
        {
            // This socket receives but never answers, so the stop request runs out its timeout.
            var silent = new System.Net.Sockets.UdpClient(new System.Net.IPEndPoint(System.Net.IPAddress.Loopback, 0));
            int port = ((System.Net.IPEndPoint)silent.Client.LocalEndPoint).Port;
            using (silent)
                Assert.StartsWith("ERROR Stopping LD Program", RunUserProgramForm("Eth:127.0.0.1:" + port, "buttonStopLDProgram"));
        }
    }
}
