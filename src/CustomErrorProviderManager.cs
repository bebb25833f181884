using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace SELLELOR.Applications.MainDialog
{
    /// <summary>
    /// Keeps the error icons' tooltips of a CustomErrorProvider showing. Once a second it hooks an
    /// ErrorProviderNativeWindowHook to each tooltip window of the provider; when a hook reports
    /// that its tooltip stopped, every error whose tooltip is not shown is set again, which makes
    /// the provider rebuild its tooltips. It reads the provider's private fields (windows, items,
    /// ErrorWindow.tipWindow, ControlItem.toolTipShown); where the runtime has none, as under
    /// Mono, it does nothing.
    /// </summary>
    public class CustomErrorProviderManager : IDisposable
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private static readonly FieldInfo windowsField = typeof(ErrorProvider).GetField("windows", Private);
        private static readonly FieldInfo itemsField = typeof(ErrorProvider).GetField("items", Private);
        private static readonly FieldInfo tipWindowField = NestedField("ErrorWindow", "tipWindow");
        private static readonly FieldInfo toolTipShownField = NestedField("ControlItem", "toolTipShown");

        private ErrorProvider provider;
        private Timer timer;
        private Dictionary<IntPtr, ErrorProviderNativeWindowHook> hooks = new Dictionary<IntPtr, ErrorProviderNativeWindowHook>();

        public CustomErrorProviderManager(ErrorProvider provider)
        {
            this.provider = provider;
            if (windowsField == null || itemsField == null || tipWindowField == null || toolTipShownField == null)
                return;
            timer = new Timer();
            timer.Interval = 1000;
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
        }

        private static FieldInfo NestedField(string typeName, string fieldName)
        {
            Type nested = typeof(ErrorProvider).GetNestedType(typeName, BindingFlags.NonPublic);
            return nested == null ? null : nested.GetField(fieldName, Private);
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            bool refresh = false;
            foreach (object window in ((Hashtable)windowsField.GetValue(provider)).Values)
            {
                NativeWindow tip = (NativeWindow)tipWindowField.GetValue(window);
                if (tip == null || tip.Handle == IntPtr.Zero)
                    continue;
                ErrorProviderNativeWindowHook hook;
                if (!hooks.TryGetValue(tip.Handle, out hook))
                {
                    hook = new ErrorProviderNativeWindowHook();
                    hook.AssignHandle(tip.Handle);
                    hooks.Add(tip.Handle, hook);
                }
                else if (hook.mBlnTrigerRefresh)
                {
                    // The hook has let go of the window; a new one is attached on the next tick.
                    hooks.Remove(tip.Handle);
                    refresh = true;
                }
            }
            if (!refresh)
                return;
            foreach (DictionaryEntry entry in (Hashtable)itemsField.GetValue(provider))
            {
                Control control = (Control)entry.Key;
                if (!(bool)toolTipShownField.GetValue(entry.Value))
                {
                    string text = provider.GetError(control);
                    provider.SetError(control, "");
                    provider.SetError(control, text);
                }
            }
        }

        public void Dispose()
        {
            if (timer != null)
                timer.Dispose();
            timer = null;
            foreach (ErrorProviderNativeWindowHook hook in hooks.Values)
                hook.ReleaseHandle();
            hooks.Clear();
        }
    }
}
