/*
 * Declares the value structs, page-index enums and callback delegates that the setup wizards pass
 * between pages. Page-change handlers return a SubWizardIndex that names the sub-wizard to show
 * next. The WizardPageEventHandler declared here has the same name as the Discovery one, but it
 * returns SubWizardIndex instead of int. Code inside this namespace resolves that name to this
 * version.
 */
using System;
using System.Collections.Generic;
using SELLELOR.Applications.MainDialog.Application.Discovery;

namespace SELLELOR.Applications.MainDialog.Application.SetupWizard
{
    // +
    // + Summary : Public delegate Signatures for the Discovery Wizard UI
    // + Event Type.
    // +
    // + Parameter :[IN]e
    // +
    // + Parameter :[IN]path
    // +
    // =====================================================
    public delegate void ChangedEventHandler(System.EventArgs e,string path);

    #region DeviceSettings Class
    // +
    // + TypeName :DeviceSelectionValue
    // + Summary : DeviceSelectionValue holds the device settings, the device
    // + list and the authentication status of the selected device.
    // +
    // =====================================================
    public struct DeviceSelectionValue
    {
        public SELLELOR.Data.DeviceInfoData.ValueObject.DeviceSettingsValue deviceSettingsValue;
        /// <summary>
        /// As a struct field this starts null in a default DeviceSelectionValue until it is
        /// assigned.
        /// </summary>
        public DataSet1 deviceListDataSet;
        public bool authenticationStatus;
    }
    #endregion // End DeviceSettings Class

    public struct WorkflowDetailsValue
    {
        public int WorkflowId;
        public string WorkflowName;
        public string WorkflowOwner;
        public bool AccessSettings;
        public string PublicityPassword;
        public string ShareFolder;
        public string Filename;
        public string IPAddress;
        public string LoginUsername;
        public string LoginPassword;
        /// <summary>
        /// Each flag pairs with the password field of the same prefix and defaults to false.
        /// </summary>
        public bool PublicityPWChanged;
        public bool LoginUserPWChanged;
    }

    public struct WorkflowControlValues
    {
        public int ControlCategoryIndex;
        public string ControlType;
        public string ControlTitle;
        public string ControlInstruction;
        /// <summary>
        /// The list is null in a default instance, so it must be created before items are added.
        /// </summary>
        public List<string> ItemList;
    }

    /// <summary>
    /// Members take the implicit values 0 to 3 in declaration order, so reordering them changes any
    /// index that is stored or cast.
    /// </summary>
    public enum WorkflowSetupWizardPageIndex
    {
        DeviceWizardPage,
        WorkflowDetailWizardPage,
        WorkflowControlWizardPage,
        EndWizardPage
    }

    public enum DeviceSetupWizardPageIndex
    {
        DeviceListPage
    }
    public enum FolderSetupWizardPageIndex
    {
        /// <summary>
        /// These also run from 0 to 3. This EndWizardPage is 3, like the workflow enum's member,
        /// but the two enums are distinct types.
        /// </summary>
        ReceivingFolderWizardPage,
        DistributionFolderWizardPage,
        DeleteAndErrorFolderSettings,
        EndWizardPage,
    }

    public enum SubWizardIndex
    {
        /// <summary>
        /// None is 0, the default value of any uninitialised SubWizardIndex.
        /// </summary>
        None,
        FolderSetup,
        DeviceSetup,
        WorkflowSetup,
    }

    /// <summary>
    /// Defining the WizardPageEventHandler.
    /// this controls the sub wizard page index. 
    /// </summary>
    public delegate SubWizardIndex WizardPageEventHandler(object sender, SELLELOR.Applications.MainDialog.Application.Discovery.WizardPageEventArgs e);

}
