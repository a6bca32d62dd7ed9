/*
 * Lays out the variable and cross-reference reports as positioned text items. Every layout step
 * takes the current y and returns the y below what it placed, so the calls are chained:
 * FormatHeader starts the report, FormatRow places one six-column row, and the report methods walk
 * the project's variables sorted by name. The checkboxes of the form passed in choose the
 * cross-reference sections.
 */
using System;
using System.Drawing;
using System.Linq;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.LDDLL;

namespace EZLadder
{
    public partial class LdReports2
    {
        /// <summary>The title, the project, its target and the date, with a rule below.</summary>
        private float FormatHeader(string title)
        {
            // The header rule runs from the left margin to the page width less the right margin.
            // It sits 2 units below the date line.
            float right = ((Rectangle)pageBounds).Width - m_fRightMargin;
            float y = AddText(m_fLeftMargin, m_fTopMargin, FontStyle.Bold, 14, title);
            y = AddText(m_fLeftMargin, y + 4, 10, "Project: " + (m_pDoc.Filename ?? "(new project)"));
            y = AddText(m_fLeftMargin, y, 10, "Target: " + (m_pDoc.TargetDescription ?? "(none)"));
            y = AddText(m_fLeftMargin, y, 10, "Date: " + DateTime.Now.ToString("g"));
            return AddLine(m_fLeftMargin, y + 2, right, y + 2);
        }

        /// <summary>One row of the columns name, I/O, type, data type, default, and the last text.</summary>
        private unsafe float FormatRow(float y, params string[] columns)
        {
            // Column positions are written for a left margin of 50 and then shifted by the real
            // margin. With a margin of 72, the columns start at 72, 212, 292, 362, 442 and 522.
            float* x = stackalloc float[] { 50, 190, 270, 340, 420, 500 };
            float* w = stackalloc float[] { 135, 75, 65, 75, 75, 300 };
            for (int i = 0; i < 6; i++) x[i] += m_fLeftMargin - 50;
            return AddText(x, y, w, 9, columns);
        }

        private float FormatRow(float y, VarDef v, string last)
        {
            return FormatRow(y, v.sName, v.sIONum, v.VarType.ToString(), v.VarAttrib.ToString(), v.sDefaultValue, last);
        }

        private void FormatVariableDefinitions()
        {
            float y = FormatHeader("Variable Definitions");
            y = FormatRow(y + 4, "Name", "I/O", "Type", "Data Type", "Default", "Description");
            // The sort is ordinal and ignores case, so "alpha" comes before "Beta". The
            // cross-reference uses the same order.
            foreach (VarDef v in m_pDoc.varDefList.OrderBy(v => v.sName, StringComparer.OrdinalIgnoreCase))
            {
                y = FormatRow(y, v, v.sDesc);
            }
        }

        /// <summary>The ladder objects that use a variable, or "Not Used".</summary>
        private string Uses(VarDef v)
        {
            var uses = m_pDoc.ObjectsUsing(v).ToList();
            // An object without a function name is listed by its numeric type instead, for example
            // "object type 3".
            return uses.Count == 0 ? "Not Used" : string.Join(", ", uses.Select(o => o.ObjInfoFunctionName ?? ("object type " + o.lType)));
        }

        /// <summary>The sections ticked in the form: each lists its variables and where they are used.</summary>
        private void FormatCrossReferenceReport(CrossReferenceReportForm form)
        {
            float y = FormatHeader("Cross Reference");
            var vars = m_pDoc.varDefList.OrderBy(v => v.sName, StringComparer.OrdinalIgnoreCase).ToList();
            // The filters, titles and ticked arrays are matched by index, so they must stay in the
            // same order. Sections can overlap: a variable flagged both Input and Output appears
            // in both, and Internal means neither flag is set.
            Func<VarDef, bool>[] filters = {
                v => (v.VarType & enumVariableTypes.Input) != 0,
                v => (v.VarType & enumVariableTypes.Output) != 0,
                v => (v.VarType & (enumVariableTypes.Input | enumVariableTypes.Output)) == 0,
                v => !m_pDoc.ObjectsUsing(v).Any(),
                v => !string.IsNullOrEmpty(v.sNetworkAddrReg),
            };
            string[] titles = { "Input", "Output", "Internal", "Unused Variables", "Network Address/Register" };
            bool[] ticked = { form.checkBoxInput.Checked, form.checkBoxOutput.Checked, form.checkBoxInternal.Checked, form.checkBoxNotUsed.Checked, form.checkBoxNetworkRegisters.Checked };
            for (int i = 0; i < titles.Length; i++)
            {
                if (!ticked[i]) continue;
                y = AddText(m_fLeftMargin, y + 8, FontStyle.Bold, 11, titles[i]);
                foreach (VarDef v in vars.Where(filters[i]))
                {
                    // The fifth section, index 4, shows the network address in the last column
                    // instead of the list of objects.
                    y = FormatRow(y, v, i == 4 ? v.sNetworkAddrReg : Uses(v));
                }
            }
            if (form.checkBoxFunction.Checked)
            {
                y = AddText(m_fLeftMargin, y + 8, FontStyle.Bold, 11, "Function");
                // Objects with no function name are left out. The rest are grouped by function
                // name, and each line lists the variable names of that function's objects.
                foreach (var f in m_pDoc.ldObjs.Where(o => o.ObjInfoFunctionName != null).GroupBy(o => o.ObjInfoFunctionName))
                {
                    y = AddText(m_fLeftMargin, y, 9, f.Key + ": " + string.Join(", ", f.Select(o => o.sVarName)));
                }
            }
        }
    }
}
