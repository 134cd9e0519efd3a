using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RalriLio.Office.WordAddin.Tests
{
    /// <summary>
    /// Answers the dialogs that a job shows, on whatever thread they run: every shown form is
    /// recorded (caption and, for a message box, its text) and handed to the answer, which by
    /// default closes it with OK.
    /// </summary>
    internal sealed class DialogAnswerer : IDisposable
    {
        private readonly Action<Form> answer;
        private readonly HashSet<Form> handled = new HashSet<Form>();
        private readonly Dictionary<Form, DateTime> shown = new Dictionary<Form, DateTime>();
        private readonly System.Threading.Timer timer;
        public readonly List<string> Seen = new List<string>();

        public DialogAnswerer(Action<Form> answer = null)
        {
            this.answer = answer ?? (f => f.DialogResult = DialogResult.OK);
            timer = new System.Threading.Timer(Poll, null, 200, 200);
        }

        /// <summary>The texts of the message boxes seen so far.</summary>
        public string All { get { lock (Seen) return string.Join("\n", Seen); } }

        public static string MessageText(Form form)
        {
            FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return field == null ? null : field.GetValue(form) as string;
        }

        private void Poll(object state)
        {
            Form[] forms;
            try { forms = Application.OpenForms.Cast<Form>().ToArray(); }
            catch (InvalidOperationException) { return; }
            foreach (Form form in forms)
            {
                if (!form.Visible || !form.Modal || !form.IsHandleCreated)
                    continue;
                lock (handled)
                {
                    // A dialog is answered once, when it has been showing for a while.
                    if (!shown.ContainsKey(form))
                        shown[form] = DateTime.Now;
                    if (DateTime.Now - shown[form] < TimeSpan.FromMilliseconds(500) || !handled.Add(form))
                        continue;
                }
                lock (Seen)
                    Seen.Add(form.Text + ": " + MessageText(form));
                form.BeginInvoke(new Action(() =>
                {
                    try { answer(form); }
                    catch (Exception ex)
                    {
                        lock (Seen)
                            Seen.Add("answer failed: " + ex);
                        form.DialogResult = DialogResult.Cancel;
                    }
                }));
            }
        }

        /// <summary>Waits until the condition holds, or fails after the timeout.</summary>
        public static void WaitFor(Func<bool> condition, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(100);
            }
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
