using System;
using System.Windows.Forms;

namespace SELLELOR.Applications.MainDialog
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            WorkspaceSettingsLoader.Instance.Load();
            System.Windows.Forms.Application.EnableVisualStyles();
            WorkspaceSettingsLoader.Instance.Save();
        }
    }
}
