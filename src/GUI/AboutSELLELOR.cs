/*
 * Builds the About box in code: labels with the assembly's product name and version, laid out
 * through DialogLayout, with the version label, title and button text read from StringResources.
 */
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace SELLELOR.Applications.MainDialog.GUI
{
    /// <summary>
    /// The About box: the product name and version, and OK.
    /// </summary>
    public class AboutSELLELOR : Form
    {
        private static ResourceManager resmgr = new ResourceManager("SELLELOR.Applications.MainDialog.Resources.StringResources", Assembly.GetExecutingAssembly());

        public AboutSELLELOR()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            DialogLayout.Add(this, new Label(), System.Windows.Forms.Application.ProductName, 20, 20, 280, 20);
            DialogLayout.Add(this, new Label(), resmgr.GetString("IDS_VERSION") + " " + System.Windows.Forms.Application.ProductVersion, 20, 46, 280, 20);
            DialogLayout.Dialog(this, resmgr.GetString("IDS_ABOUT_TITLE"), 320, 115, resmgr.GetString("IDS_OK"));
        }
    }
}
