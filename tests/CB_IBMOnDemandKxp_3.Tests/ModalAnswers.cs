using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

using Xunit;

namespace CB_IBMOnDemandKxp_3.Tests
{
    /// <summary>
    /// Answers the modal forms that a call opens, as a user would: a Windows Forms timer, started
    /// before the call, hands the form shown last to each step in turn and presses the button that
    /// the step returns.
    /// </summary>
    internal static class ModalAnswers
    {
        internal static void Run(Action call, params Func<Form, IButtonControl>[] steps)
        {
            Queue<Func<Form, IButtonControl>> pending = new Queue<Func<Form, IButtonControl>>(steps);
            Exception failure = null;
            bool pressing = false;
            using (Timer timer = new Timer())
            {
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    Form form = 0 == Application.OpenForms.Count ? null : Application.OpenForms[Application.OpenForms.Count - 1];
                    if (pressing || null == form || !form.Visible)
                    {
                        return;
                    }
                    try
                    {
                        if (null == failure && 0 < pending.Count)
                        {
                            IButtonControl button = pending.Dequeue()(form);
                            // Pressed after this tick, so that a form it opens meets the next one.
                            pressing = true;
                            form.BeginInvoke(new MethodInvoker(delegate { pressing = false; button.PerformClick(); }));
                            return;
                        }
                        failure = failure ?? new Exception("No step is left for the form \"" + form.Text + "\".");
                    }
                    catch (Exception e)
                    {
                        failure = e;
                    }
                    // After a failure every form still open is cancelled, so that the call returns.
                    form.DialogResult = DialogResult.Cancel;
                };
                timer.Start();
                call();
            }
            if (null != failure)
            {
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
            Assert.True(0 == pending.Count, "A step found no form to answer.");
        }

        /// <summary>
        /// Mono's message box draws its text itself and keeps it only in this field.
        /// </summary>
        internal static string MessageText(Form messageBox)
        {
            return (string)messageBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(messageBox);
        }
    }
}
