/*
 * Drives two of the toolkit's WinForms dialogs. The error box is shown through TestUi.OnUiThread,
 * read back through its named controls, then closed. The threaded progress form is filled through
 * its setter methods; its private form is fetched by field name, checked, and its Cancel button
 * clicked on the form's own thread.
 */
using System;
using System.Windows.Forms;
using Telvotec.Controls;
using Telvotec.Util.ProgressForms;
using Xunit;

namespace Toolkit.Tests.Base
{
    public class FormsTests
    {
        [Fact]
        public void ErrorMessageBoxShowsMessageAndExceptionDetails()
        {
            string message = null, trace = null, title = null;
            DialogResult result = DialogResult.None;
            TestUi.OnUiThread(() =>
            {
                // The exception is thrown and caught, not just constructed, so it has a stack
                // trace for the dialog to show.
                try { throw new InvalidOperationException("port busy"); }
                catch (Exception ex) { result = ErrorMessageBox.ShowDialog("ERROR Opening Serial Port", ex); }
            }, form =>
            {
                // The callback is handed other forms too; anything but the error box is left
                // alone.
                if (form.Name != "ErrorMessageBoxForm")
                    return;
                title = form.Text;
                message = form.Controls.Find("labelMessage", true)[0].Text;
                trace = form.Controls.Find("labelStackTrace", true)[0].Text;
                // The form is closed without a button click, which gives the Cancel result checked
                // below.
                form.Close();
            }, 20000);
            Assert.Equal("ERROR Opening Serial Port" + Environment.NewLine + "port busy", message);
            Assert.Contains("Stack Trace:", trace);
            Assert.Contains("Version", title);
            Assert.Equal(DialogResult.Cancel, result);
        }

        [Fact]
        public void ThreadedProgressFormShowsProgressAndReportsCancel()
        {
            using (ThreadedProgressFormThread progress = new ThreadedProgressFormThread(true))
            {
                progress.SetTitle("Downloading");
                progress.SetStatusTextLines(new[] { "Erasing", "Record 3 of 10" });
                progress.SetPosition(30);
                Assert.False(progress.IsCancelRequested);

                Form form = TestUi.Field<Form>(progress, "progForm");
                // The form's controls belong to its own thread, so they are read and the click is
                // made through Invoke.
                form.Invoke(new Action(() =>
                {
                    Assert.Equal("Downloading", form.Text);
                    Assert.Equal("Erasing" + Environment.NewLine + "Record 3 of 10", form.Controls["labelStatus"].Text);
                    Assert.Equal(30, ((ProgressBar)form.Controls["progressBar"]).Value);
                    ((Button)form.Controls["buttonCancel"]).PerformClick();
                }));
                // The click made on the form's thread is visible from the test thread.
                Assert.True(progress.IsCancelRequested);
            }
        }
    }
}
