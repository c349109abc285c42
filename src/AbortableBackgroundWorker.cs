using System.ComponentModel;
using System.Threading;

namespace RagDoram
{
    /// <summary>
    /// Records the thread running DoWork so that Abort can stop the work part way through and
    /// report it as cancelled.
    /// </summary>
    public class AbortableBackgroundWorker : BackgroundWorker
    {
        private Thread workerThread;

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            this.workerThread = Thread.CurrentThread;
            try
            {
                base.OnDoWork(e);
            }
            catch (ThreadAbortException)
            {
                e.Cancel = true; //We must set Cancel property to true!
                Thread.ResetAbort(); //Prevents ThreadAbortException propagation
            }
            finally
            {
                // The pool thread goes on to other work once DoWork returns.
                this.workerThread = null;
            }
        }


        public void Abort()
        {
            // Does nothing before DoWork has started, after it has ended or after an earlier Abort.
            if (this.workerThread != null)
            {
                this.workerThread.Abort();
                this.workerThread = null;
            }
        }
    }
}
