/*
 * Creates the wizard's steps and gives each one the view. CreateNext picks the step after the
 * view's current one by its type and, for the strategy step, by the chosen direction.
 */
using ExportImportTool.MVP;
using ExportImportTool.Synchronization;

namespace ExportImportTool.Gui
{
    /// <summary>
    /// The wizard's steps: strategy, then target file (export) or source file (import), then progress.
    /// </summary>
    public static class WizardStepFactory
    {
        public static WizardStep CreateInitial(IWizardView view)
        {
            return Attach(new ChooseStrategyWizardStep(), view);
        }

        public static WizardStep CreateNext(IWizardView view)
        {
            WizardStep current = view.CurrentWizardStep;

            if (current is ChooseStrategyWizardStep)
            {
                // Any direction other than Export leads to the import branch.
                if (current.GetData().Direction == DataflowDirection.Export)
                {
                    return Attach(new ChooseTargetFileWizardStep(), view);
                }
                return Attach(new ChooseSourceFileWizardStep(), view);
            }
            if (current is ChooseTargetFileWizardStep)
            {
                return Attach(new ExportProgressWizardStep(), view);
            }
            if (current is ChooseSourceFileWizardStep)
            {
                return Attach(new ImportProgressWizardStep(), view);
            }
            // After a progress step, or for an unknown one, there is no next step.
            return null;
        }

        private static WizardStep Attach(WizardStep step, IWizardView view)
        {
            step.WizardView = view;
            return step;
        }
    }
}
