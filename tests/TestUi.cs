using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Toolkit.Tests
{
    /// <summary>
    /// What the WinForms tests share: a UI thread that answers the dialogs its job opens, finding
    /// controls, pumping messages, and reaching the private members of the code under test.
    /// </summary>
    internal static class TestUi
    {
        internal const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>
        /// Runs the job on an STA thread; a timer hands the modal window on top to onDialog, which
        /// answers or closes it.
        /// </summary>
        internal static void OnUiThread(Action job, Action<Form> onDialog = null, int ms = 30000)
        {
            OnUiThread(job, () =>
            {
                // Only this thread's windows: a progress or splash window runs modal on a thread of its own.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && !f.InvokeRequired);
                if (dialog != null && onDialog != null) onDialog(dialog);
            }, ms);
        }

        /// <summary>
        /// Runs the job on an STA thread with a timer calling onTick, which answers the windows the
        /// job opens. An exception or failed assert in the job fails the calling test, as does a job
        /// still running after ms.
        /// </summary>
        internal static void OnUiThread(Action job, Action onTick, int ms = 30000)
        {
            Exception error = null;
            var ui = new Thread(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += delegate { onTick(); };
                timer.Start();
                try { job(); } catch (Exception ex) { error = ex; }
                timer.Stop();
            }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(ms));
            if (error != null) throw new Exception("UI job failed", error);
        }

        /// <summary>Handles the window messages until done holds or ms pass; returns done.</summary>
        internal static bool Pump(Func<bool> done, int ms = 3000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            return done();
        }

        internal static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>The text of Mono's message box, which draws it itself and keeps it in msgbox_text; null for other forms.</summary>
        internal static string MessageBoxText(Form form)
        {
            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return text != null ? (string)text.GetValue(form) : null;
        }

        /// <summary>Calls a method by name and argument count; target is the object, or the type for a static method.</summary>
        internal static object Call(object target, string name, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            return type.GetMethods(Any).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(target is Type ? null : target, args);
        }

        internal static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Any).GetValue(target);
        }
    }
}
