using System.Drawing;
using System.Resources;

namespace SELLELOR.Applications.MainDialog.Properties
{
    /// <summary>The images of Properties/Resources.resx, typed.</summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("SELLELOR.Applications.MainDialog.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static Bitmap wizard_setup_new
        {
            get { return (Bitmap)ResourceManager.GetObject("wizard_setup_new"); }
        }

        internal static Bitmap device_add
        {
            get { return (Bitmap)ResourceManager.GetObject("device_add"); }
        }

        internal static Bitmap device_login
        {
            get { return (Bitmap)ResourceManager.GetObject("device_login"); }
        }

        internal static Bitmap preferences1
        {
            get { return (Bitmap)ResourceManager.GetObject("preferences1"); }
        }

        internal static Bitmap receiving_folder
        {
            get { return (Bitmap)ResourceManager.GetObject("receiving_folder"); }
        }

        internal static Bitmap distribution_folder
        {
            get { return (Bitmap)ResourceManager.GetObject("distribution_folder"); }
        }

        internal static Bitmap log_distribution
        {
            get { return (Bitmap)ResourceManager.GetObject("log_distribution"); }
        }

        internal static Bitmap add_workflow
        {
            get { return (Bitmap)ResourceManager.GetObject("add_workflow"); }
        }

        internal static Bitmap import_exportWorkflow
        {
            get { return (Bitmap)ResourceManager.GetObject("import_exportWorkflow"); }
        }

        internal static Bitmap notConnectedIE
        {
            get { return (Bitmap)ResourceManager.GetObject("notConnectedIE"); }
        }

        internal static Bitmap successfulIE
        {
            get { return (Bitmap)ResourceManager.GetObject("successfulIE"); }
        }

        internal static Bitmap errorIE
        {
            get { return (Bitmap)ResourceManager.GetObject("errorIE"); }
        }
    }
}
