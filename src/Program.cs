using System;
using SELLELOR.Applications.MainDialog.GUI;

namespace SELLELOR.Applications.MainDialog
{
    static class Program
    {
        /// <summary>
        /// Loads the workspace settings, shows the main window until it is closed (its Close
        /// button and Esc work in a modal window), then saves the workspace settings.
        /// </summary>
        [STAThread]
        static void Main()
        {
            log4net.Config.XmlConfigurator.Configure();
            WorkspaceSettingsLoader.Instance.Load();
            System.Windows.Forms.Application.EnableVisualStyles();
            MainList.InitializeForm();
            MainList.bExitApp = true;
            MainList.Instance.ShowDialog();
            WorkspaceSettingsLoader.Instance.Save();
        }
    }
}
