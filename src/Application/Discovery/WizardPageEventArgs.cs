using System;

namespace SELLELOR.Applications.MainDialog.Application.Discovery 
{
    /// <summary> 
    /// Arguments passed when the wizard changes its page. 
    /// It contains the name of the new page and a Cancel flag used to control 
    /// the rest of the dialog. 
    /// </summary> 
    public class WizardPageEventArgs : EventArgs
    {
        // Internal member variables. 
        string _newPage = null;
        /// <summary>
        /// Defaults to false, so a handler that never sets Cancel lets the page change go ahead.
        /// </summary>
        bool bCancel = false;

        /// <summary>
        /// Null until a sender sets it; handlers must allow for a missing page name.
        /// </summary>
        public string NewPage
        {
            get
            {
                return _newPage;
            }
            set
            {
                _newPage = value;
            }
        }

        /// <summary>
        /// Handlers set this to true to stop the page change; it is the only value that flows back
        /// through the event args.
        /// </summary>
        public bool Cancel
        {
            get
            {
                return bCancel;
            }
            set
            {
                bCancel = value;
            }
        }
    }
}
