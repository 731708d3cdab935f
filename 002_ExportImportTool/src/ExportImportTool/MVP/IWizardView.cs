/*
 * View contract for the wizard. It raises an event for each of the Next, Previous, Cancel and
 * Finish buttons, lets each button be enabled or disabled, and exposes the current step.
 */
using System;
using ExportImportTool.Gui;

namespace ExportImportTool.MVP
{
    public interface IWizardView
	{
		event EventHandler NextButtonClick;
		event EventHandler PreviousButtonClick;
		event EventHandler CancelButtonClick;
		event EventHandler FinishButtonClick;
        void SetPreviousButtonEnabled(bool enable);
        void SetNextButtonEnabled(bool enable);
        void SetCancelButtonEnabled(bool enable);
        void SetFinishButtonEnabled(bool enable);
		WizardStep CurrentWizardStep { get; set; }
    }
}
