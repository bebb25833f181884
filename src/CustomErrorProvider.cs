/*
 * ErrorProvider that, from each of its constructors, attaches a CustomErrorProviderManager to
 * itself and disposes that manager on Dispose.
 */
using System.Windows.Forms;

namespace SELLELOR.Applications.MainDialog
{
    public class CustomErrorProvider : ErrorProvider
    {
        private CustomErrorProviderManager mToolTipFix = null;

        public CustomErrorProvider()
        {
            mToolTipFix = new CustomErrorProviderManager(this);
        }

        public CustomErrorProvider(ContainerControl parentControl)
            : base(parentControl)
        {
            mToolTipFix = new CustomErrorProviderManager(this);
        }

        public CustomErrorProvider(System.ComponentModel.IContainer container)
            : base(container)
        {
            mToolTipFix = new CustomErrorProviderManager(this);
        }

        protected override void Dispose(bool disposing)
        {
            // The manager is disposed first, while the base provider is not yet disposed.
            mToolTipFix.Dispose();
            base.Dispose(disposing);
        }
    }
}
