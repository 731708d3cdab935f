/*
 * Base for operations that either run on the calling thread through Execute or run on a
 * BackgroundWorker through ExecuteAsync. Subclasses override Run and report progress through
 * ProgressChanged. Only the asynchronous path raises Finished, FinishedWithError or the closing
 * "Done!" progress message.
 */
using System;
using System.ComponentModel;
using System.IO;

namespace ExportImportTool.MVP
{
    abstract class Command
    {
        public event EventHandler Finished;
        public event ErrorEventHandler FinishedWithError;
        public event ProgressEventHandler ProgressChanged;

        public void Execute()
        {
            Run();
        }

        public void ExecuteAsync()
        {
            // A new worker is created on each call. An exception thrown inside Run is caught by
            // the worker and arrives in e.Error in Completed.
            var backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += Run;
            backgroundWorker.RunWorkerCompleted += Completed;

            backgroundWorker.RunWorkerAsync();
        }

        private void Run(object sender, DoWorkEventArgs e)
        {
            Run();
        }

        void Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            // On success, "Done!" is reported before Finished. On failure, only FinishedWithError
            // is raised.
            if (e.Error == null && ProgressChanged != null)
                ProgressChanged(sender, new ProgressEventArgs("Done!"));

            if (e.Error != null && FinishedWithError != null)
                FinishedWithError(sender, new ErrorEventArgs(e.Error));
            else if (e.Error == null && Finished != null)
                Finished(sender, new EventArgs());
        }
        #region Virtual interface

        protected virtual void Run()
        {
        }

        public virtual bool CanDo()
        {
            return true;
        }

        #endregion

        protected void ReportProgress(string messageFormat, params object[] args)
        {
            // The message is built with string.Format; for example, ("{0} rows", 5) gives "5
            // rows".
            if (ProgressChanged != null)
                ProgressChanged(this, new ProgressEventArgs(messageFormat, args));
        }

        public abstract CommandName Name { get; }
    }
}
