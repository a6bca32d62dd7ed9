using System;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Windows;
using Telvotec.EZLadder.Windows.Variables;

namespace Telvotec.LDDLL
{
    /// <summary>
    /// The variable browser as the ladder object dialogs open it: the types offered and the one
    /// shown first are attribute flags; the chosen variable definition comes back.
    /// </summary>
    public class VarDlg : IDisposable
    {
        private readonly LDData ldData;
        private readonly IntPtr parent;

        public VarDlg(LDData ldData, IntPtr parent)
        {
            this.ldData = ldData;
            this.parent = parent;
        }

        public uint SupVarAttribs { get; set; }
        public uint CurVarAttrib { get; set; }

        /// <summary>
        /// Shows the browser; varDef is the chosen variable, or null when none was chosen.
        /// </summary>
        public bool ShowDialog(out VarDef varDef)
        {
            var dialog = new VariableDialog(ldData)
            {
                SupportedVarAttribs = (enumVariableAttributes)SupVarAttribs,
                DefaultVarAttrib = (enumVariableAttributes)CurVarAttrib,
            };
            bool ok = dialog.ShowDialog(parent) == true && dialog.SelectedVariable != null;
            varDef = ok ? dialog.SelectedVariable.VarDef as VarDef : null;
            return varDef != null;
        }

        public void Dispose()
        {
        }
    }
}
