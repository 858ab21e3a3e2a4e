using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

// Windows Forms under Mono draws through fontconfig, which is not thread-safe: the tests run one
// at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace WelnoNix.Tests
{
    /// <summary>
    /// Runs code that may open modal windows on this thread and answers each of them (windows of
    /// other threads are left alone): by default it
    /// closes it; a handler may act on it first (fill a file name, press a button).
    /// </summary>
    internal static class Dialogs
    {
        /// <summary>
        /// A control's children, grandchildren and so on.
        /// </summary>
        public static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        public static List<string> Run(Action action, Action<Form> answer = null)
        {
            List<string> titles = new List<string>();
            HashSet<Form> seen = new HashSet<Form>();
            Exception failed = null;
            Timer timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.InvokeRequired || !form.Modal || !form.Visible || !seen.Add(form))
                    {
                        continue;
                    }
                    titles.Add(form.Text);
                    try
                    {
                        if (answer != null)
                        {
                            answer(form);
                        }
                    }
                    catch (Exception e2)
                    {
                        failed = failed ?? e2;
                    }
                    if (!form.IsDisposed && form.Visible)
                    {
                        form.Close();
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            if (failed != null)
            {
                throw new InvalidOperationException("A dialog could not be answered", failed);
            }
            return titles;
        }
    }
}
