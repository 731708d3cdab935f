/*
 * Lets the user pick a folder for an export and turns it into the export file path. The Browse
 * button opens a folder dialog, and if the chosen folder exists it builds folder, then a
 * timestamped "Export_" subfolder, then a fixed XML file name. It stores that path in
 * dataflowSettings.FileName and shows it in the text box. DataChanged copies the stored path back
 * into the text box, and VerifyData warns and returns false when the path has no directory part.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace ExportImportTool.Gui
{
    public partial class ChooseTargetFileWizardStep : WizardStep
    {
        public ChooseTargetFileWizardStep() 
        {
            InitializeComponent();
            // Initialize runs Translate and then InitEventHandlers, so it must come after
            // InitializeComponent has created the button and labels they touch.
            Initialize();
            labelExportTo.Font = new System.Drawing.Font(labelExportTo.Font, System.Drawing.FontStyle.Bold);
        }

        protected override void InitEventHandlers()
        {
            buttonBrowse.Click += new EventHandler(ChooseExportPath);
            DataChanged += new EventHandler(UpdateData);
        }

        public override MVP.IWizardView WizardView
        {
            set 
            {
                wizardView = value;
                // Every time a view is attached to this step, its Previous button is turned on.
                wizardView.SetPreviousButtonEnabled(true);
            }
        }

        protected override void Translate()
        {
            buttonBrowse.Text = Translator.GetString("ButtonBrowse");
            labelExportTo.Text = Translator.GetString("ExportTo");
        }

        private void UpdateData(object sender, EventArgs e)
        {
            textBoxExportPath.Text = dataflowSettings.FileName;
        }

        public override bool VerifyData()
        {
            // A bare file name such as "SvdsDB2.xml" has an empty directory part, so it fails here
            // with a warning.
            if (string.IsNullOrEmpty(Path.GetDirectoryName(dataflowSettings.FileName)))
            {
                MessageBoxForm.ShowWarning(Translator.GetString("CheckPath"));
                return false;
            }
            return true;
        }

        private void ChooseExportPath(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The folder is checked again after the dialog closes, and a missing folder
                    // leaves the earlier path unchanged.
                    if (!Directory.Exists(dialog.SelectedPath))
                    {
                        MessageBoxForm.ShowWarning(Translator.GetString("CheckPath"));
                        return;
                    }

                    // The name is stamped to the minute (year_month_day__hour_minute), so two
                    // exports picked within the same minute get the same subfolder.
                    string packDirName = string.Format("Export_{0}", DateTime.Now.ToString("yyyy_MM_dd__HH_mm"));
                    string fileName = Path.Combine(dialog.SelectedPath, packDirName);
                    // Only the path is built here; nothing in this method creates the timestamped
                    // subfolder.
                    dataflowSettings.FileName = Path.Combine(fileName, "SvdsDB2.xml");
                    textBoxExportPath.Text = dataflowSettings.FileName;
                }
            }
        }
    }
}
