/*
 * Wizard page where the user picks the file to import; the chosen path is stored in the shared
 * dataflowSettings and shown in a read-only text box. The box is refreshed from the settings
 * whenever DataChanged is raised, and VerifyData keeps the wizard from moving on unless the path's
 * directory exists.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ExportImportTool.MVP;
using ExportImportTool.Properties;

namespace ExportImportTool.Gui
{
    public partial class ChooseSourceFileWizardStep : WizardStep
    {
        public ChooseSourceFileWizardStep()
        {
            InitializeComponent();
            Initialize();

            // Replaces the label's font with a bold copy of the same face and size.
            labelImportFrom.Font = new System.Drawing.Font(labelImportFrom.Font, System.Drawing.FontStyle.Bold);
        }
        protected override void InitEventHandlers()
        {
            buttonBrowse.Click += ChooseImportFile;
            // Keeps the text box in step with dataflowSettings.FileName when the settings are
            // changed outside this page.
            DataChanged += UpdateData;
        }

        protected override void Translate()
        {
            buttonBrowse.Text = Translator.GetString("ButtonBrowse");
            labelImportFrom.Text = Translator.GetString("ImportFrom");
        }

        public override IWizardView WizardView
        {
            set
            {
                wizardView = value;
                // Previous is enabled as soon as this page is attached to a view.
                wizardView.SetPreviousButtonEnabled(true);
            }
        }

        private void UpdateData(object sender, EventArgs e)
        {
            textBoxImportFile.Text = dataflowSettings.FileName;
        }

        public override bool VerifyData()
        {
            // Only the directory part of FileName is tested. For example, C:\Data\x.xml passes
            // when C:\Data exists, even if x.xml itself does not.
            if (!Directory.Exists(Path.GetDirectoryName(dataflowSettings.FileName)))
            {
                MessageBoxForm.ShowWarning(Translator.GetString("CheckPath"));
                return false;
            }

            return true;
        }
        
        private void ChooseImportFile(object sender, EventArgs e)
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                // The dialog refuses names of files that do not exist, so only existing files
                // reach dataflowSettings.
                openFileDialog.CheckFileExists = true;
                openFileDialog.Filter = "Exported DalleRex database | SvdsDB2.xml";
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The settings change only on OK; cancelling the dialog keeps the earlier
                    // path.
                    dataflowSettings.FileName = openFileDialog.FileName;
                    textBoxImportFile.Text = dataflowSettings.FileName;
                }
            }
        }
    }
}
