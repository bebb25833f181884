using System.Collections.Generic;
using SELLELOR.Controller.SoapController;
using SELLELOR.Controller.SoapController.ValueObject;
using SELLELOR.Data.DeviceInfoData.ValueObject;

namespace SELLELOR.Data.DataConverter
{
    /// <summary>
    /// Makes workflows read from one device or a template file ready for a target device: the
    /// display sheets and fields the target's service takes, as the setup wizard's end page sets
    /// them for a new workflow (EndWizardPage.generateSettingValue).
    /// </summary>
    public class DataConverter
    {
        private readonly List<WorkflowSettingsValue> source;
        private readonly DeviceSettingsValue target;
        private readonly AuthenticationStatus targetAuthentication;

        /// <summary>The converted workflows; after GenerateDataforSet, the ones to add.</summary>
        public List<WorkflowSettingsValue> lstWorkflowSettingsValue = new List<WorkflowSettingsValue>();

        public DataConverter(List<WorkflowSettingsValue> source, DeviceSettingsValue target, AuthenticationStatus targetAuthentication)
        {
            this.source = source;
            this.target = target;
            this.targetAuthentication = targetAuthentication;
        }

        /// <summary>
        /// A copy of each source workflow with the target's display sheets. On a sheet-extension
        /// device a public workflow has no password, and without authentication no owner; on an
        /// application-platform device an IPv6 host is written in brackets.
        /// </summary>
        public void ConvertData()
        {
            lstWorkflowSettingsValue = new List<WorkflowSettingsValue>();
            bool sheetExtension = target.SupportType == DeviceSettingsValue.SUPPORT_TYPE.SheetExtension;
            foreach (WorkflowSettingsValue workflow in source)
            {
                WorkflowSettingsValue value = workflow.Clone();
                value.WorkFlowList = workflow.WorkFlowList == null ? null : new List<WorkflowSettingsValue.WorkflowData>(workflow.WorkFlowList);
                value.DisplaySheetList = new List<WorkflowSettingsValue.DisplaySheet>(sheetExtension
                    ? new[] { WorkflowSettingsValue.DisplaySheet.AddToHome, WorkflowSettingsValue.DisplaySheet.Workflow, WorkflowSettingsValue.DisplaySheet.SetUp,
                              WorkflowSettingsValue.DisplaySheet.Quickset, WorkflowSettingsValue.DisplaySheet.Setting, WorkflowSettingsValue.DisplaySheet.Scan }
                    : new[] { WorkflowSettingsValue.DisplaySheet.CopySheet, WorkflowSettingsValue.DisplaySheet.FaxSheet, WorkflowSettingsValue.DisplaySheet.SendSheet,
                              WorkflowSettingsValue.DisplaySheet.SendFileSheet, WorkflowSettingsValue.DisplaySheet.IFaxSheet });
                if (sheetExtension)
                {
                    if (value.PublicityData == WorkflowSettingsValue.Publicity.PUBLIC)
                        value.SharePassword = string.Empty;
                    if (targetAuthentication == AuthenticationStatus.OFF)
                        value.OwnerName = null;
                }
                else if (value.IPAddress != null && value.IPAddress.Split(':').Length > 2 && !value.IPAddress.StartsWith("["))
                {
                    value.IPAddress = "[" + value.IPAddress + "]";
                }
                lstWorkflowSettingsValue.Add(value);
            }
        }

        /// <summary>
        /// The converted workflows as new ones: the device numbers them, and both passwords are
        /// sent.
        /// </summary>
        public void GenerateDataforSet()
        {
            foreach (WorkflowSettingsValue value in lstWorkflowSettingsValue)
            {
                value.WorkflowNumber = 0;
                value.WorkflowPasswordSpecified = true;
                value.LoginUserPasswordSpecified = true;
            }
        }
    }
}
