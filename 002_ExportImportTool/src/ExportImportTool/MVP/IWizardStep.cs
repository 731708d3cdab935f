/*
 * Contract for one wizard page: validate its input, and pass DataflowSettings in and out. SetData
 * takes the settings by ref, so it may replace the caller's instance.
 */
using ExportImportTool.Synchronization;

namespace ExportImportTool.MVP
{
    public interface IWizardStep
	{
		bool VerifyData();
        void SetData(ref DataflowSettings settings);
		DataflowSettings GetData();
    }
}
