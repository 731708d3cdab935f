/*
 * A fixed-size wizard window that shows one WizardStep at a time in a panel below a logo, with
 * Previous, Next, Cancel and Finish buttons underneath. A presenter drives it through IWizardView:
 * it swaps the shown step and enables or disables each button. It learns of clicks through the
 * form's four events, which pass the form as sender. Controls are built in InitializeComponent
 * before the base form's Initialize runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ExportImportTool.MVP;

namespace ExportImportTool.Gui
{
    /// <summary>
    /// The wizard's window: the current step between the logo and the buttons.
    /// </summary>
    public class MainForm : VForm, IWizardView
    {
        private readonly Panel stepPanel = new Panel();
        private readonly VButton buttonPrevious = new VButton();
        private readonly VButton buttonNext = new VButton();
        private readonly VButton buttonCancel = new VButton();
        private readonly VButton buttonFinish = new VButton();
        /// <summary>
        /// Step now hosted in stepPanel, or null when the panel is empty.
        /// </summary>
        private WizardStep currentWizardStep;

        public event EventHandler NextButtonClick;
        public event EventHandler PreviousButtonClick;
        public event EventHandler CancelButtonClick;
        public event EventHandler FinishButtonClick;

        public MainForm()
        {
            InitializeComponent();
            Initialize();
        }

        #region IWizardView

        public void SetPreviousButtonEnabled(bool enable)
        {
            buttonPrevious.Enabled = enable;
        }

        public void SetNextButtonEnabled(bool enable)
        {
            buttonNext.Enabled = enable;
        }

        public void SetCancelButtonEnabled(bool enable)
        {
            buttonCancel.Enabled = enable;
        }

        public void SetFinishButtonEnabled(bool enable)
        {
            buttonFinish.Enabled = enable;
        }

        public WizardStep CurrentWizardStep
        {
            get { return currentWizardStep; }
            set
            {
                // Clearing first keeps at most one step in the panel, and assigning null leaves it
                // empty. The removed step is detached but not disposed.
                stepPanel.Controls.Clear();
                currentWizardStep = value;
                if (value != null)
                {
                    value.Dock = DockStyle.Fill;
                    stepPanel.Controls.Add(value);
                }
            }
        }

        #endregion

        protected override void Translate()
        {
            Text = Properties.Resources.ApplicationTitle;
            buttonPrevious.Text = Translator.GetString("ButtonPrevious");
            buttonNext.Text = Translator.GetString("ButtonNext");
            buttonCancel.Text = Translator.GetString("ButtonCancel");
            buttonFinish.Text = Translator.GetString("ButtonFinish");
        }

        protected override void InitEventHandlers()
        {
            // Listeners get the form, not the button, as sender. The null-conditional call makes a
            // click with no subscriber do nothing.
            buttonPrevious.Click += (sender, e) => PreviousButtonClick?.Invoke(this, e);
            buttonNext.Click += (sender, e) => NextButtonClick?.Invoke(this, e);
            buttonCancel.Click += (sender, e) => CancelButtonClick?.Invoke(this, e);
            buttonFinish.Click += (sender, e) => FinishButtonClick?.Invoke(this, e);
        }

        /// <summary>
        /// Lays the controls out by hand. The buttons are 92 wide and placed 100 apart from x 84,
        /// so Finish ends at 84 + 3·100 + 92 = 476, inside the 492-wide client area; tab order
        /// follows the array. Finish starts disabled until SetFinishButtonEnabled turns it on. The
        /// icon is read from an embedded resource stream that must exist under that exact name.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();

            var logo = new PictureBox
            {
                Image = Properties.Resources.logo,
                SizeMode = PictureBoxSizeMode.Zoom,
                BackColor = Color.Transparent,
                Location = new Point(12, 12),
                Size = new Size(468, 60)
            };

            stepPanel.BackColor = Color.Transparent;
            stepPanel.Location = new Point(12, 80);
            stepPanel.Size = new Size(468, 247);

            VButton[] buttons = { buttonPrevious, buttonNext, buttonCancel, buttonFinish };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Location = new Point(84 + i * 100, 340);
                buttons[i].Size = new Size(92, 26);
                buttons[i].TabIndex = i;
            }
            buttonFinish.Enabled = false;

            AutoScaleMode = AutoScaleMode.Font;
            BackgroundImage = Properties.Resources.background;
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new Size(492, 380);
            Controls.Add(logo);
            Controls.Add(stepPanel);
            Controls.AddRange(buttons);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = new Icon(typeof(MainForm).Assembly.GetManifestResourceStream("ExportImportTool.Resources.icon.ico"));
            MaximizeBox = false;
            Name = "MainForm";
            StartPosition = FormStartPosition.CenterScreen;

            ResumeLayout(false);
        }
    }
}
