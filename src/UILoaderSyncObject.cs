using System.Threading;

namespace SELLELOR.Applications.MainDialog
{
    /// <summary>
    /// The lock that MainList and the setup wizard's device page hold around the device tables
    /// they share between the UI thread and pool threads. Enter and Exit pair up on one thread.
    /// </summary>
    public class UILoaderSyncObject
    {
        public void Enter()
        {
            Monitor.Enter(this);
        }

        public void Exit()
        {
            Monitor.Exit(this);
        }
    }
}
