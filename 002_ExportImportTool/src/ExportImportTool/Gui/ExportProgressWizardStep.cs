/*
 * Runs the export command in the background as soon as this step's data changes. While it runs,
 * all wizard navigation is locked. Progress messages go to the list box and the log. When the
 * command ends, with or without an error, any error is logged and shown, and the Finish button is
 * turned on.
 */
using System;
using ExportImportTool.MVP;
using System.IO;
using System.Windows.Forms;
using ExportImportTool.Synchronization;

namespace ExportImportTool.Gui
{
    public partial class ExportProgressWizardStep : WizardStep
    {
        public ExportProgressWizardStep()
        {
            InitializeComponent();

            DataChanged += new EventHandler(RunExport);
        }

        private void RunExport(object sender, EventArgs e)
        {
            // Previous, Cancel and Next stay off for good; only Finish is turned back on when the
            // command ends.
            wizardView.SetPreviousButtonEnabled(false);
            wizardView.SetCancelButtonEnabled(false);
            wizardView.SetNextButtonEnabled(false);

            Command command = CommandManager.GetCommand(CommandName.ExportDatabase);
            command.ProgressChanged += WriteMessage;
            command.Finished += OnExportFinished;
            // Success and failure share one handler, which tells them apart by whether the event
            // args are ErrorEventArgs.
            command.FinishedWithError += OnExportFinished;
            command.ExecuteAsync();
        }

        private void OnExportFinished(object sender, EventArgs e)
        {
            if (e is ErrorEventArgs)
            {
                Exception exception = ((ErrorEventArgs)e).GetException();
              
                if (exception is UnsupportedDatabaseVersionException)
                {
                    string message = string.Format("Unsupported database version: {0}!", ((UnsupportedDatabaseVersionException)exception).DatabaseVersion);
                    Log.Error(message);
                    MessageBox.Show(message);
                }
                else
                {
                    Log.Error(exception.Message);
                    MessageBox.Show(exception.Message);
                }
            }

            wizardView.SetFinishButtonEnabled(true);
        }

        private void WriteMessage(object sender, ProgressEventArgs e) 
        {
            // Progress can be raised off the UI thread, so the call is passed synchronously to the
            // UI thread and runs again there.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(delegate {
                    WriteMessage(sender, e);
                }));
                return;
            }

            listBox1.Items.Add(e.Message);
            // Moving the selection onto the item just added keeps the newest line in view; with
            // one item, the index goes from -1 to 0.
            listBox1.SelectedIndex++;

            Log.Message(e.Message);
        }
    }
}
