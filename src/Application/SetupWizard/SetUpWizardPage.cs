using System.Windows.Forms;
using SELLELOR.Applications.MainDialog.Application.Discovery;

namespace SELLELOR.Applications.MainDialog.Application.SetupWizard
{
    /// <summary>
    /// Base of the setup wizard's pages: the events SetUpWizardDlg2 raises on them, and the
    /// device services' ports.
    /// </summary>
    public class SetUpWizardPage : UserControl
    {
        /// <summary>Port of the device's application-platform SOAP service.</summary>
        protected const int nPortNum = 8080;
        /// <summary>Port of the device's sheet-extension SOAP service.</summary>
        protected const int nSheetExtensionPort = 9090;

        public event WizardPageEventHandler SubWizardNext;
        public event WizardPageEventHandler SubWizardSetActive;

        public SubWizardIndex OnSubWizardNext(WizardPageEventArgs e)
        {
            return SubWizardNext != null ? SubWizardNext(this, e) : SubWizardIndex.None;
        }

        public SubWizardIndex OnSubWizardSetActive(WizardPageEventArgs e)
        {
            return SubWizardSetActive != null ? SubWizardSetActive(this, e) : SubWizardIndex.None;
        }

        protected void EnableNextButton(bool bEnable)
        {
            SetUpWizardDlg2 wizard = this.ParentForm as SetUpWizardDlg2;
            if (wizard != null)
                wizard.EnableNextButton(bEnable);
        }
    }
}
