using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Talrevan.Tests.Screens
{
    internal static class Modal
    {
        /// <summary>
        /// Runs the action on this thread and closes every window it opens modally (message boxes); returns
        /// how many were closed. answer first sees each such window; one it gives a DialogResult stays to end itself.
        /// </summary>
        public static int Dismissing(Action action, Action<Form> answer = null)
        {
            // A quit that an earlier Application.Exit (StartUp.Main refusing to start) left in this
            // thread's queue would end the next modal loop at once; an empty modal run takes it.
            using (Form drain = new Form())
            {
                drain.ShowInTaskbar = false;
                drain.Load += delegate { drain.BeginInvoke((MethodInvoker)drain.Close); };
                drain.ShowDialog();
            }
            int closed = 0;
            List<Form> before = new List<Form>();
            foreach (Form form in Application.OpenForms)
                before.Add(form);
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
            {
                timer.Interval = 200;
                timer.Tick += delegate
                {
                    foreach (Form form in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    {
                        if (!before.Contains(form) && form.Modal)
                        {
                            closed++;
                            if (answer != null)
                                answer(form);
                            if (form.DialogResult == DialogResult.None)
                                form.Close();
                        }
                    }
                };
                timer.Start();
                action();
            }
            return closed;
        }
    }
}
