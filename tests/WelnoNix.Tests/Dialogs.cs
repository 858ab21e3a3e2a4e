using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace WelnoNix.Tests
{
    /// <summary>
    /// Runs code that may open modal windows on this thread and answers each one: by default it
    /// closes it; a handler may act on it first (fill a file name, press a button).
    /// </summary>
    internal static class Dialogs
    {
        public static List<string> Run(Action action, Action<Form> answer = null)
        {
            List<string> titles = new List<string>();
            HashSet<Form> seen = new HashSet<Form>();
            Timer timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!form.Modal || !form.Visible || !seen.Add(form))
                    {
                        continue;
                    }
                    titles.Add(form.Text);
                    if (answer != null)
                    {
                        answer(form);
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
            return titles;
        }
    }
}
