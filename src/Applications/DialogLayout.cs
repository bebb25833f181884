using System;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace SELLELOR.Applications
{
    /// <summary>
    /// Lays out the dialogs that place their controls in their own InitializeComponent: a control
    /// with its text, location, size and the next tab index in its parent; the dialog's frame and
    /// its buttons at the bottom right; and the folder browser their Browse buttons open.
    /// </summary>
    internal static class DialogLayout
    {
        private static ResourceManager resmgr = new ResourceManager("SELLELOR.Applications.MainDialog.Resources.StringResources", Assembly.GetExecutingAssembly());

        public static T Add<T>(Control parent, T control, string text, int x, int y, int width, int height) where T : Control
        {
            control.Text = text;
            control.Location = new Point(x, y);
            control.Size = new Size(width, height);
            control.TabIndex = parent.Controls.Count;
            parent.Controls.Add(control);
            return control;
        }

        /// <summary>
        /// A fixed dialog of the given client size, centred on its owner, with OK (buttonOk, which
        /// runs ok; ok sets DialogResult OK to close the dialog) and Cancel. Under Mono a button
        /// whose own DialogResult is OK closes its dialog once ok has shown a message box, so
        /// buttonOk has none.
        /// </summary>
        public static void Dialog(Form form, string text, int width, int height, EventHandler ok)
        {
            Button buttonOk = Add(form, new Button(), resmgr.GetString("IDS_OK"), width - 168, height - 35, 75, 23);
            buttonOk.Name = "buttonOk";
            buttonOk.Click += ok;
            Button buttonCancel = Add(form, new Button(), resmgr.GetString("IDS_COMMON_CANCEL"), width - 87, height - 35, 75, 23);
            buttonCancel.DialogResult = DialogResult.Cancel;
            Frame(form, text, width, height, buttonOk, buttonCancel);
        }

        /// <summary>
        /// A fixed dialog of the given client size, centred on its owner, with one button that
        /// closes it.
        /// </summary>
        public static void Dialog(Form form, string text, int width, int height, string buttonText)
        {
            Button button = Add(form, new Button(), buttonText, width - 87, height - 35, 75, 23);
            button.DialogResult = DialogResult.Cancel;
            Frame(form, text, width, height, button, button);
        }

        private static void Frame(Form form, string text, int width, int height, IButtonControl accept, IButtonControl cancel)
        {
            form.Text = text;
            form.ClientSize = new Size(width, height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;
            form.AcceptButton = accept;
            form.CancelButton = cancel;
        }

        /// <summary>
        /// The folder the user picks, starting from path; null when the user cancels.
        /// </summary>
        public static string BrowseFolder(IWin32Window owner, string path)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = resmgr.GetString("IDS_SELECT_FOLDER");
                dialog.SelectedPath = path;
                return dialog.ShowDialog(owner) == DialogResult.OK ? dialog.SelectedPath : null;
            }
        }
    }
}
