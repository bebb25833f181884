/*
 * Window hook that counts consecutive 0x407 messages; the fourth in a row releases the handle and
 * sets mBlnTrigerRefresh.
 */
using System.Windows.Forms;

namespace SELLELOR.Applications.MainDialog
{
    public class ErrorProviderNativeWindowHook : NativeWindow
    {
        private int mInt407Count = 0;
        internal bool mBlnTrigerRefresh = false;

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x407)
            {
                mInt407Count++;
                // A count of 4 means four in a row, since any other message resets it.
                if (mInt407Count > 3)
                {
                    this.ReleaseHandle();
                    mBlnTrigerRefresh = true;
                }
            }
            else
                mInt407Count = 0;

            base.WndProc(ref m);
        }
    }
}
