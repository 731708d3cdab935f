/*
 * Wizard page that chooses export or import and, for export, either all data or a custom date
 * range. All four radio buttons share one handler. It recomputes the AllData flag, which controls
 * are enabled and the dataflow direction in dataflowSettings. The two date pickers limit each
 * other and write into a DateFilter that this page owns and assigns to dataflowSettings.
 */
using System;
using System.Windows.Forms;
using ExportImportTool.MVP;
using ExportImportTool.Synchronization;

namespace ExportImportTool.Gui
{
    public partial class ChooseStrategyWizardStep : WizardStep
    {
        /// <summary>
        /// One filter lives as long as the page. The pickers change it in place, and the same
        /// reference is assigned to the settings again after every change.
        /// </summary>
        private readonly DateFilter dateTimeFilter = new DateFilter();

        public ChooseStrategyWizardStep()
        {
            InitializeComponent();
            Initialize();

            radioButtonImport.Font = new System.Drawing.Font(radioButtonImport.Font, System.Drawing.FontStyle.Bold);
            radioButtonExport.Font = new System.Drawing.Font(radioButtonExport.Font, System.Drawing.FontStyle.Bold);

            // The pickers start from the filter's default range.
            fromDateTimePicker.Value = dateTimeFilter.FromDate;
            toDateTimePicker.Value = dateTimeFilter.ToDate;
        }

        public override IWizardView WizardView
        {
            set
            {
                wizardView = value; 
                // Previous is disabled whenever this page is attached to a view.
                wizardView.SetPreviousButtonEnabled(false);
            }
        }

        protected override void InitEventHandlers()
        {
            radioButtonExport.CheckedChanged += UpdateStrategy;
            radioButtonImport.CheckedChanged += UpdateStrategy;

            allRadioButton.CheckedChanged += UpdateStrategy;
            customRadioButton.CheckedChanged += UpdateStrategy;

            fromDateTimePicker.ValueChanged += UpdateDateFilter;
            toDateTimePicker.ValueChanged += UpdateDateFilter;
        }

        private void UpdateDateFilter(object sender, EventArgs e)
        {
            // Each picker bounds the other: moving From raises To's minimum, and moving To lowers
            // From's maximum, so From never passes To. For example, once From is 2020/03/01,
            // earlier To dates can no longer be picked.
            if (sender == fromDateTimePicker)
            {
                toDateTimePicker.MinDate = fromDateTimePicker.Value;
                dateTimeFilter.FromDate = fromDateTimePicker.Value;
            }
            else
            {
                fromDateTimePicker.MaxDate = toDateTimePicker.Value;
                dateTimeFilter.ToDate = toDateTimePicker.Value;
            }

            dataflowSettings.DateTimeFilter = dateTimeFilter;
        }

        protected override void Translate()
        {
            radioButtonImport.Text = Translator.GetString("ImportStrategy");
            radioButtonExport.Text = Translator.GetString("ExportStrategy");

            allRadioButton.Text = Translator.GetString("AllData");
            customRadioButton.Text = Translator.GetString("CustomRange");

            fromDateLabel.Text = Translator.GetString("FromDate");
            toDateLabel.Text = Translator.GetString("ToDate");
        }

        private void UpdateStrategy(object sender, EventArgs e)
        {
            // For import, AllData is always true whatever the range buttons show. For export it is
            // true only when "All data" is checked, so export with Custom Range gives false.
            dataflowSettings.AllData = !radioButtonExport.Checked || allRadioButton.Checked;

            // The range choice is usable only for export, and the date pickers only when Custom
            // Range is checked and import is not.
            allRadioButton.Enabled = customRadioButton.Enabled = radioButtonExport.Checked;
            fromDateLabel.Enabled = fromDateTimePicker.Enabled = customRadioButton.Checked && !radioButtonImport.Checked;
            toDateLabel.Enabled = toDateTimePicker.Enabled = customRadioButton.Checked && !radioButtonImport.Checked;
            
            // Any state in which Export is not checked maps to Import, including the start, when
            // neither button is checked.
            dataflowSettings.SetDirection(radioButtonExport.Checked ? DataflowDirection.Export : DataflowDirection.Import);
        }

        public override bool VerifyData()
        {
            return true;
        }
    }
}
