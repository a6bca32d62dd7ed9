using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using static Toolkit.Tests.TestUi;

namespace VelvoVexTests
{
    /// <summary>
    /// Plays a user on the modal dialogs the code under test opens: each step waits until a form
    /// of the named type is on top, then runs against it. Clicks that open another dialog are
    /// posted (Click), so the steps for that dialog can run while it is shown.
    /// </summary>
    sealed class Dialogs : IDisposable
    {
        readonly Queue<KeyValuePair<string, Action<Form>>> steps = new Queue<KeyValuePair<string, Action<Form>>>();
        readonly Timer timer = new Timer { Interval = 50 };
        readonly Stopwatch watch = Stopwatch.StartNew();
        readonly List<Form> before = Application.OpenForms.Cast<Form>().ToList();
        Form last;
        bool sawOther = true;

        public Dialogs()
        {
            timer.Tick += Tick;
            timer.Start();
        }

        /// <summary>The titles and texts of the message boxes that were closed.</summary>
        public List<string> Messages = new List<string>();

        public Dialogs On(string formType, Action<Form> act)
        {
            steps.Enqueue(new KeyValuePair<string, Action<Form>>(formType, act));
            return this;
        }

        /// <summary>Answers the next message box with the given result, keeping its text.</summary>
        public Dialogs Answer(DialogResult result)
        {
            return On("MessageBoxForm", f => { Messages.Add(MessageBoxText(f) ?? Texts(f)); f.DialogResult = result; });
        }

        public bool Done { get { return steps.Count == 0; } }

        void Tick(object sender, EventArgs e)
        {
            // Only the dialogs opened since this player started are looked at.
            List<Form> mine = Application.OpenForms.Cast<Form>().Where(f => f.Visible && !before.Contains(f)).ToList();
            Form top = mine.LastOrDefault();
            if (top != last) sawOther = true;
            if (watch.Elapsed.TotalSeconds > 60)
            {
                // A step that never matches must not hang the test run.
                foreach (Form f in mine) f.Close();
                return;
            }
            if (top == null || steps.Count == 0 || !sawOther || top.GetType().Name != steps.Peek().Key) return;
            Action<Form> act = steps.Dequeue().Value;
            last = top;
            sawOther = false;
            top.BeginInvoke(new Action(() => act(top)));
        }

        public void Dispose()
        {
            timer.Dispose();
        }

        /// <summary>Posts a click, so a dialog it opens does not block this step.</summary>
        public static void Click(Form form, string button)
        {
            Button b = Find<Button>(form, button);
            form.BeginInvoke(new Action(b.PerformClick));
        }

        static string Texts(Control c)
        {
            return string.Join(" ", new[] { c.Text }.Concat(c.Controls.Cast<Control>().Select(Texts)).Where(t => !string.IsNullOrEmpty(t)));
        }
    }
}
