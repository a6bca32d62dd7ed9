/*
 * Checks two framework paths: compiling for a target that no plug-in offers, and the project's
 * password checks. Prompted runs a check on a UI thread through TestUi.OnUiThread. It answers each
 * visible UserInputForm with the next entry and closes error message boxes. It returns the check's
 * result and, through prompts, how many prompts it answered.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Telvotec.Controls.Forms;
using Telvotec.EZLadder.Framework;
using Telvotec.EZLadder.Framework.Targets;
using Telvotec.EZLadder.LDVerify;
using Telvotec.EZLadder.ST;
using Telvotec.LDDLL;
using Xunit;
using Permissions = Telvotec.LDDLL.ProjectSettings.PasswordPermissions.enumPermissions;

namespace Toolkit.Tests.Framework
{
    /// <summary>A target that no plug-in offers.</summary>
    public class TestTarget : Target
    {
        /// <summary>
        /// It offers neither a target type nor a code generation type.
        /// </summary>
        public TestTarget() : base("TEST-T2", "Test target", (enumTargetId)0x7E58, false, new[] { "T2" }) { }
        public override Version MinTgtVer { get { return new Version(1, 0); } }
        public override Type TargetType { get { return null; } }
        public override Type GenerateTargetCodeType { get { return null; } }
    }

    public class FrameworkTests
    {
        [Fact]
        public void Compile_ForATargetNoPlugInOffers_Fails()
        {
            int prompts;
            // The plug-ins beside the tests (VelvoVex) may show error boxes; they are closed.
            Assert.True(Prompted(() =>
            {
                CompositionContainer.Init();
                // Compile returns -1 for this target.
                return new LDVerifyDllCompile().Compile(new Telvotec.LDDLL.LDData(), new TestTarget()) == -1;
            }, new string[0], out prompts));
        }

        /// <summary>Runs check on a UI thread that answers each password prompt with the next entry and closes error boxes.</summary>
        static bool Prompted(Func<bool> check, string[] answers, out int prompts)
        {
            bool result = false;
            int asked = 0;
            TestUi.OnUiThread(() => result = check(), form =>
            {
                if (form is UserInputForm input && form.Visible)
                {
                    // answers must hold at least as many entries as there are prompts; setting
                    // DialogResult closes the modal prompt.
                    input.StringValue = answers[asked++];
                    input.DialogResult = DialogResult.OK;
                }
                else if (form.Name == "ErrorMessageBoxForm")
                    form.Close();
            });
            prompts = asked;
            return result;
        }

        [Fact]
        public void PasswordsAndPermissionsDecideWhatTheUserMayDo()
        {
            var ldData = new Telvotec.LDDLL.LDData();
            var settings = ldData.ProjectSettings;
            // With no passwords set, the permission is granted without a prompt.
            Assert.True(settings.CheckUserPermissions(ldData, false, Permissions.MonitorDownload));

            settings.passwords.MasterPassword = "master";
            settings.passwords.UserPasswords.Add(new ProjectSettings.PasswordPermissions { Password = "op", IsAllowedMonitor = true, IsAllowedMonitorViewEEProm = true });

            int prompts;
            Assert.True(Prompted(() => settings.CheckUserPermissions(ldData, false, Permissions.Monitor), new[] { "op" }, out prompts));
            Assert.Equal(1, prompts);
            // The accepted password and its permission bits stay on ldData, so the following
            // checks ask nothing.
            Assert.Equal("op", ldData.UserPassword);
            Assert.Equal((uint)(Permissions.Monitor | Permissions.MonitorViewEEProm), ldData.PasswordPermissions);
            Assert.False(settings.CheckUserPermissions(ldData, false, Permissions.MonitorDownload));
            // The check passes when any one of the listed permissions is held, and op holds
            // MonitorViewEEProm.
            Assert.True(settings.CheckUserPermissions(ldData, false, Permissions.MonitorDownload, Permissions.MonitorViewEEProm));
            // A user's own password at the master prompt does not open the password setup.
            Assert.False(Prompted(() => settings.CheckUserPermissions_IsMaster(ldData), new[] { "op" }, out prompts));

            var other = new Telvotec.LDDLL.LDData();
            other.ProjectSettings.passwords = settings.passwords;
            // A project sharing the passwords but holding none gets three tries; three wrong
            // answers are refused and store no password.
            Assert.False(Prompted(() => other.ProjectSettings.CheckUserPermissions(other, false, Permissions.Monitor), new[] { "x", "y", "z" }, out prompts));
            Assert.Equal(3, prompts);
            Assert.Null(other.UserPassword);
            Assert.True(Prompted(() => other.ProjectSettings.CheckUserPermissions(other, false, Permissions.MonitorDownload), new[] { "master" }, out prompts));
            // The master password grants every permission bit.
            Assert.Equal(uint.MaxValue, other.PasswordPermissions);
        }
    }
}
