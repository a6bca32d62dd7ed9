/*
 * Static entry points for an error dialog: each single-argument overload passes null for the part
 * it lacks, and every path ends in the three-argument overload with an OK button.
 */
using System;
using System.Windows.Forms;
using Telvotec.Controls.Forms;

namespace Telvotec.Controls
{
    /// <summary>
    /// Shows the <see cref="ErrorMessageBoxForm"/> with a message, an exception, or both.
    /// </summary>
    public static class ErrorMessageBox
    {
        public static DialogResult ShowDialog(string message)
        {
            return ShowDialog(message, null);
        }

        public static DialogResult ShowDialog(Exception ex)
        {
            return ShowDialog(null, ex);
        }

        public static DialogResult ShowDialog(string message, Exception ex)
        {
            // A new form is built for each call, and the using block disposes it once its modal
            // ShowDialog returns the result.
            using (ErrorMessageBoxForm form = new ErrorMessageBoxForm())
                return form.ShowDialog(message, ex, null, MessageBoxButtons.OK);
        }
    }
}
