using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace SSD_Scope.Tests
{
    /// <summary>
    /// Drives the program's forms in this process: their private members, the message loop and the message boxes
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// These flags do not find private members of base classes; a member must be declared on
        /// the target's own type.
        /// </summary>
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Texts ("caption: text") of the message boxes shown since the last Answer call
        /// </summary>
        public static readonly List<string> Shown = new List<string>();
        private static DialogResult answer = DialogResult.OK;
        private static System.Windows.Forms.Timer answerer;
        /// <summary>
        /// A box stays open until its posted DialogResult runs, so later ticks must skip boxes
        /// already answered.
        /// </summary>
        private static readonly HashSet<Form> answered = new HashSet<Form>();

        public static T Get<T>(object target, string member)
        {
            // Fields are tried first, then properties.
            FieldInfo field = target.GetType().GetField(member, All);
            if (field != null)
                return (T)field.GetValue(target);
            return (T)target.GetType().GetProperty(member, All).GetValue(target, null);
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, All).Invoke(target, args);
        }

        public static void Click(object form, string button)
        {
            Get<Button>(form, button).PerformClick();
            // 50 ms of pumping lets the click's queued work run.
            Pump(50);
        }

        /// <summary>
        /// From now on every message box is recorded in Shown and answered with reply (OK where it has no such button)
        /// </summary>
        public static void Answer(DialogResult reply)
        {
            // Every call clears Shown, so counts start again from zero.
            lock (Shown)
                Shown.Clear();
            answer = reply;
            // One timer serves every call; later calls only change the reply.
            if (answerer != null)
                return;
            // A Forms timer ticks on the UI thread, even inside a modal box's loop. That is how
            // boxes close while Click waits.
            answerer = new System.Windows.Forms.Timer();
            answerer.Interval = 50;
            answerer.Tick += delegate { CloseMessageBoxes(); };
            answerer.Start();
        }

        /// <summary>
        /// Runs the message loop until the condition holds (false when it did not within the time)
        /// </summary>
        public static bool PumpUntil(Func<bool> condition, int timeoutMs = 20000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            // A condition that already holds returns at once, without pumping.
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        public static void Pump(int ms)
        {
            PumpUntil(() => false, ms);
        }

        private static void CloseMessageBoxes()
        {
            foreach (Form form in Forms())
            {
                // MessageBoxForm is the form Mono shows for MessageBox.
                if (form.GetType().Name != "MessageBoxForm" || !form.Visible || !answered.Add(form))
                    continue;
                MessageBoxButtons buttons = Get<MessageBoxButtons>(form, "msgbox_buttons");
                DialogResult reply = answer;
                // An OK-only box gets OK, since the set reply has no button there.
                if (buttons == MessageBoxButtons.OK)
                    reply = DialogResult.OK;
                lock (Shown)
                    Shown.Add(form.Text + ": " + Get<string>(form, "msgbox_text"));
                // Posted, so the box closes after this tick returns.
                form.BeginInvoke((MethodInvoker)delegate { form.DialogResult = reply; });
            }
        }

        private static Form[] Forms()
        {
            // A copy, since OpenForms changes as boxes close.
            List<Form> forms = new List<Form>();
            foreach (Form form in Application.OpenForms)
                forms.Add(form);
            return forms.ToArray();
        }
    }
}
