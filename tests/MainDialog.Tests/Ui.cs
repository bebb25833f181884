using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MainDialog.Tests
{
    /// <summary>Runs a script inside a modal form's message loop, closing each message box it raises.</summary>
    public static class Ui
    {
        /// <summary>The texts of the message boxes closed during the last Run.</summary>
        public static readonly List<string> Messages = new List<string>();

        /// <summary>
        /// Scripts for the forms the form under test opens, by type name, each run once when its
        /// form is shown (a "MessageBoxForm" script answers the next message box instead of
        /// closing it); the next Run starts without them.
        /// </summary>
        public static readonly Dictionary<string, Action<Form>> Nested = new Dictionary<string, Action<Form>>();

        public static void Run(Form form, Action script)
        {
            Messages.Clear();
            Exception failure = null;
            Timer closer = new Timer();
            closer.Interval = 100;
            closer.Tick += delegate
            {
                foreach (Form open in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (open.GetType().Name == "MessageBoxForm")
                    {
                        Messages.Add(string.Join(" ", open.Controls.Cast<Control>().Select(c => c.Text)) + (open.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(open) ?? ""));
                        Action<Form> answer;
                        if (Nested.TryGetValue("MessageBoxForm", out answer))
                        {
                            Nested.Remove("MessageBoxForm");
                            answer(open);
                        }
                        else
                            open.Close();
                    }
                    else if (open.Visible && Nested.ContainsKey(open.GetType().Name))
                    {
                        Action<Form> nested = Nested[open.GetType().Name];
                        Nested.Remove(open.GetType().Name);
                        nested(open);
                    }
                }
            };
            form.Shown += delegate
            {
                closer.Start();
                try
                {
                    script();
                }
                catch (Exception e)
                {
                    failure = e;
                }
                if (form.Visible)
                {
                    // A form left disabled (a failed script) would refuse to close.
                    form.Enabled = true;
                    form.Close();
                }
                closer.Stop();
            };
            form.ShowDialog();
            closer.Dispose();
            Nested.Clear();
            if (failure != null)
                throw new Exception("UI script failed", failure);
        }

        [DllImport("libX11")]
        private static extern int XSetInputFocus(IntPtr display, IntPtr window, int revertTo, IntPtr time);

        [DllImport("libX11")]
        private static extern int XFlush(IntPtr display);

        /// <summary>
        /// Runs an action while the form holds the X input focus, which Mono reports as the active
        /// form, as a window manager does for the window the user works in; then the focus follows
        /// the pointer again (1 is PointerRoot and RevertToPointerRoot), and no form is active.
        /// </summary>
        public static void WithFocus(Form form, Action action)
        {
            IntPtr display = (IntPtr)System.Type.GetType("System.Windows.Forms.XplatUIX11, System.Windows.Forms").GetField("DisplayHandle", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            XSetInputFocus(display, form.Handle, 1, IntPtr.Zero);
            XFlush(display);
            try
            {
                action();
            }
            finally
            {
                XSetInputFocus(display, (IntPtr)1, 1, IntPtr.Zero);
                XFlush(display);
            }
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static void Type(Control parent, string name, string text)
        {
            Find<TextBox>(parent, name).Text = text;
        }

        public static void Click(Control parent, string name)
        {
            Find<Button>(parent, name).PerformClick();
        }
    }
}
