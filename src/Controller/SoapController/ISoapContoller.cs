using System.Collections.Generic;
using SELLELOR.Controller.SoapController.ValueObject;

namespace SELLELOR.Controller.SoapController
{
    /// <summary>
    /// A client of one of the device's SOAP services. A method that fails throws
    /// Exceptions.SoapControllerException, except where its comment says otherwise. While the
    /// device's authentication is on, all but GetServiceInformation, GetAuthStatus and InitProc
    /// need the session InitProc opens.
    /// </summary>
    public interface ISoapContoller
    {
        /// <summary>Logs in with the device's CommunicationData user and password.</summary>
        bool InitProc();

        /// <summary>Ends the session InitProc opened; false when there is none or the device
        /// did not end it. Never throws.</summary>
        bool Logout();

        bool GetUserInfomation(ref UserInformation userInformation);

        bool GetAuthStatus(ref AuthenticationStatus authenticationStatus);

        /// <summary>The number of workflows on the device; -1 when it cannot be read.</summary>
        int GetWorkflowCount();

        /// <summary>The name of the service; throws when the device does not run it.</summary>
        string GetServiceInformation();

        /// <summary>The workflows on the device, with number, name, owner, publicity, access
        /// permission and share password filled in.</summary>
        List<WorkflowSettingsValue> GetWorkflowList();

        /// <summary>All of one workflow; sharePassword opens a workflow that has one.</summary>
        WorkflowSettingsValue GetWorkflow(int workflowNumber, string sharePassword);

        /// <summary>Adds a workflow and returns the number the device gave it.</summary>
        int AddWorkflow(WorkflowSettingsValue workflow);

        bool DeleteWorkflow(int workflowNumber);
    }
}
