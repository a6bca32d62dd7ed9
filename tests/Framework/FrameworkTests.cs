using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LDVerify.Compile;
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
    /// <summary>A target plug-in of the tests' own, exported as the VelvoVex plug-in exports its.</summary>
    [Export(typeof(IDll))]
    public class TestTargetDll : IDll, IDllTarget
    {
        public IEnumerable<Target> Targets { get { return new Target[] { new TestTarget() }; } }
        public ITargetFunctionInfo GetTargetFunctionInfo(Telvotec.EZLadder.Framework.LDData ldData, Target target) { return null; }
        public IGenerateTargetCode GetCompileCode(Telvotec.EZLadder.Framework.LDData ldData, Target target) { return new TestGenerateCode(ldData); }
    }

    public class TestTarget : Target
    {
        public TestTarget() : this(0x7E57) { }
        public TestTarget(uint id) : base("TEST-T1", "Test target", (enumTargetId)id, false, new[] { "T1" }) { }
        public override Version MinTgtVer { get { return new Version(1, 0); } }
        public override Type TargetType { get { return null; } }
        public override Type GenerateTargetCodeType { get { return typeof(TestGenerateCode); } }
    }

    public class TestGenerateCode : GenerateCCode
    {
        public TestGenerateCode(Telvotec.EZLadder.Framework.LDData ldData) : base(ldData) { }
        protected override bool WriteCode()
        {
            Write("int main(void) {{ return {0}; }}", 0);
            return true;
        }
    }

    public class FrameworkTests
    {
        [Fact]
        public void TargetPluginsAreFoundThroughMefAndCompiledForByTarget()
        {
            string folder = Path.GetDirectoryName(typeof(Dll).Assembly.Location);
            // A copy named as plug-ins are; an older copy may be loaded (mapped) already, so it is
            // unlinked rather than overwritten.
            string plugIn = Path.Combine(folder, "Toolkit.Tests.Target.dll");
            File.Delete(plugIn);
            File.Copy(typeof(TestTargetDll).Assembly.Location, plugIn);
            int prompts;
            // Other plug-ins beside the tests (VelvoVex) may show error boxes; they are closed.
            Assert.True(Prompted(() =>
            {
                CompositionContainer.Dispose();
                CompositionContainer.Init();

                Target target = Dll.FindTarget(0x7E57);
                Assert.Equal("TEST-T1", target.Name);
                Assert.Null(Dll.FindTarget(0x7E58));

                var ldData = new Telvotec.LDDLL.LDData { FileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ezl") };
                Assert.Equal(0, new LDVerifyDllCompile().Compile(ldData, target));
                Assert.Equal("int main(void) { return 0; }", File.ReadAllText(Path.ChangeExtension(ldData.Filename, ".c")).Trim());
                Assert.Equal(-1, new LDVerifyDllCompile().Compile(ldData, new TestTarget(0x7E58)));
                return true;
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
            Assert.True(settings.CheckUserPermissions(ldData, false, Permissions.MonitorDownload));

            settings.passwords.MasterPassword = "master";
            settings.passwords.UserPasswords.Add(new ProjectSettings.PasswordPermissions { Password = "op", IsAllowedMonitor = true, IsAllowedMonitorViewEEProm = true });

            int prompts;
            Assert.True(Prompted(() => settings.CheckUserPermissions(ldData, false, Permissions.Monitor), new[] { "op" }, out prompts));
            Assert.Equal(1, prompts);
            Assert.Equal("op", ldData.UserPassword);
            Assert.Equal((uint)(Permissions.Monitor | Permissions.MonitorViewEEProm), ldData.PasswordPermissions);
            Assert.False(settings.CheckUserPermissions(ldData, false, Permissions.MonitorDownload));
            Assert.True(settings.CheckUserPermissions(ldData, false, Permissions.MonitorDownload, Permissions.MonitorViewEEProm));

            var other = new Telvotec.LDDLL.LDData();
            other.ProjectSettings.passwords = settings.passwords;
            Assert.False(Prompted(() => other.ProjectSettings.CheckUserPermissions(other, false, Permissions.Monitor), new[] { "x", "y", "z" }, out prompts));
            Assert.Equal(3, prompts);
            Assert.Null(other.UserPassword);
            Assert.True(Prompted(() => other.ProjectSettings.CheckUserPermissions(other, false, Permissions.MonitorDownload), new[] { "master" }, out prompts));
            Assert.Equal(uint.MaxValue, other.PasswordPermissions);
        }
    }
}
