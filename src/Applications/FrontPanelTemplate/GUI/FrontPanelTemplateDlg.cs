// Placeholder for the workflow dialog, which step 5 writes: only the static resmgr that InputDlg
// reads its help titles through. Step 5's FrontPanelTemplateDlg replaces this file.
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace SELLELOR.Applications.FrontPanelTemplate.GUI
{
    public partial class FrontPanelTemplateDlg : Form
    {
        public static ResourceManager resmgr = new ResourceManager("SELLELOR.Applications.MainDialog.Resources.StringResources", Assembly.GetExecutingAssembly());
    }
}
