using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Runs code that shows message boxes and answers them from a background thread.
/// </summary>
static class MessageBoxes
{
    /// <summary>
    /// Clicks, on the n-th message box that opens, the n-th of the buttons (past them, its first button),
    /// and returns each box's caption and text.
    /// </summary>
    public static List<string> Answer(Action action, params string[] buttons)
    {
        List<string> seen = new List<string>();
        // Each form is clicked at most once; without the set, a box still open on the next 50 ms
        // poll would be clicked and recorded again.
        HashSet<Form> answered = new HashSet<Form>();
        bool running = true;
        Thread clicker = new Thread(() =>
        {
            while (Volatile.Read(ref running))
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (form.IsHandleCreated && form.Visible && answered.Add(form))
                    {
                        // The click runs on the form's own UI thread, as Windows Forms controls
                        // require.
                        form.BeginInvoke((MethodInvoker)(() => Click(form, seen, buttons)));
                    }
                }
                Thread.Sleep(50);
            }
        }) { IsBackground = true };
        clicker.Start();
        try
        {
            action();
        }
        finally
        {
            Volatile.Write(ref running, false);
            // Joining before returning means the poller no longer reads the form list once the
            // caller has the results.
            clicker.Join();
        }
        return seen;
    }

    static void Click(Form form, List<string> seen, string[] buttons)
    {
        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
        seen.Add(form.Text + " | " + text.GetValue(form));
        Button[] all = form.Controls.OfType<Button>().ToArray();
        // seen.Count is this box's 1-based position, since its text was added above. Past the
        // list, or with no button of that text, the first button is clicked.
        string wanted = seen.Count <= buttons.Length ? buttons[seen.Count - 1] : null;
        (all.FirstOrDefault(b => b.Text == wanted) ?? all[0]).PerformClick();
    }
}
