/*
 * Drives the wizard. It opens a database connection and registers import and export commands that
 * share that connection and one DataflowSettings object. It keeps the steps that have been shown
 * on a stack. Next pushes a step from the factory only after the current step verifies its data,
 * Previous pops and disposes the top step, and Cancel or Finish exit the application.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ExportImportTool.Gui;
using ExportImportTool.Synchronization;
using System.Windows.Forms;


namespace ExportImportTool.MVP
{
    public class MainPresenter : IDisposable
    {
        readonly IWizardView view;

        readonly SqlConnection connection;

        readonly Stack<WizardStep> wizardSteps = new Stack<WizardStep>();

        private DataflowSettings dataflowSettings;

        public MainPresenter(IWizardView view)
        {
            // A failure here is only logged. Construction goes on, and the commands receive the
            // connection as it stands: null if creation failed, or unopened if Open failed.
            try
            {
                connection = Database.CreateConnection();
                connection.Open();
            }
            catch (Exception e)
            {
                Log.Error(e);
            }

            this.view = view;
            dataflowSettings = new DataflowSettings();

            // Commands and steps are created after dataflowSettings, so they all hold the same
            // instance.
            CreateCommands();
            AttachEventHandlers();
            CreateInitialStep();
        }

        private void AttachEventHandlers()
        {
            view.NextButtonClick += CreateNextStep;
            view.PreviousButtonClick += CreatePreviousStep;
            view.CancelButtonClick += OnExit;
            view.FinishButtonClick += OnExit;
        }

        private void CreateCommands()
        {
            CommandManager.AddCommand(new ImportDatabaseCommand(connection, dataflowSettings));
            CommandManager.AddCommand(new ExportDatabaseCommand(connection, dataflowSettings));
        }

        private void CreateInitialStep()
        {
            wizardSteps.Push(WizardStepFactory.CreateInitial(view));
            // Each step is given the shared settings before it becomes the current step.
            wizardSteps.Peek().SetData(ref dataflowSettings);
            
            view.CurrentWizardStep = wizardSteps.Peek();
            view.SetPreviousButtonEnabled(false);
        }

        private void CreateNextStep(object sender, EventArgs e)
        {
            // A step that fails VerifyData stays on screen, and nothing is pushed.
            if (view.CurrentWizardStep.VerifyData())
            {
                wizardSteps.Push(WizardStepFactory.CreateNext(view));
                if (wizardSteps.Peek() != null && view.CurrentWizardStep != null)
                {
                    wizardSteps.Peek().SetData(ref dataflowSettings);
                }
                view.CurrentWizardStep = wizardSteps.Peek();
            }
        }

        private void CreatePreviousStep(object sender, EventArgs e)
        {
            // The top step is removed and disposed, and the one below becomes current. Previous
            // stays enabled only while more than one step remains: going from 3 steps to 2 keeps
            // it on, and going from 2 to 1 turns it off.
            wizardSteps.Pop()?.Dispose();
            view.CurrentWizardStep = wizardSteps.Peek();
            view.SetPreviousButtonEnabled(wizardSteps.Count > 1);
        }

        private static void OnExit(object sender, EventArgs e)
        {
            Application.Exit();
        }

        public void Dispose()
        {
            // The connection is closed only if it is open, so a null or unopened connection is
            // left alone.
            if (connection != null && connection.State == System.Data.ConnectionState.Open)
                connection.Close();
        }
    }
}
