/*
 * Base user control for one wizard page, holding the DataflowSettings the page edits and the view
 * it belongs to. Subclasses override Translate, InitEventHandlers and VerifyData, and listen to
 * the protected DataChanged and Finished events.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ExportImportTool.MVP;
using ExportImportTool.Synchronization;

namespace ExportImportTool.Gui
{
    public class WizardStep : UserControl, IWizardStep
    {
		protected DataflowSettings dataflowSettings = new DataflowSettings();
		protected IWizardView wizardView;

        #region events
        protected event EventHandler DataChanged;
        protected event EventHandler Finished;

        /// <summary>
        /// Raises Finished for subclass listeners. Nothing happens when none are attached.
        /// </summary>
        protected void Finish()
        {
            if (Finished != null) Finished(this, new EventArgs());
        }

        #endregion

        #region Init

        public WizardStep()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Translate runs before InitEventHandlers, so handlers are attached only after the texts
        /// are set.
        /// </summary>
        public void Initialize()
        {
            Translate();
            InitEventHandlers();
        }

        protected virtual void InitEventHandlers()
        {
        }

        protected virtual void Translate()
        {
        }

        public virtual IWizardView WizardView
        {
            set { wizardView = value; }
        }

        #endregion

        /// <summary>
        /// The default returns true. Subclasses override it to report invalid input.
        /// </summary>
        public virtual bool VerifyData()
        {
            return true;
        }

        /// <summary>
        /// Stores the caller's object itself, not a copy, then raises DataChanged so a subclass can
        /// refresh from it. The ref parameter is never reassigned here.
        /// </summary>
        public void SetData(ref DataflowSettings dataflowSettings)
        {
            this.dataflowSettings = dataflowSettings;
            if (DataChanged != null) DataChanged(this, new EventArgs());
        }

        public DataflowSettings GetData()
        {
            return dataflowSettings;
        }

        #region Components

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fixes the control at 468 by 247 pixels by giving it equal minimum, maximum and current
        /// sizes.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // WizardStep
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.MaximumSize = new System.Drawing.Size(468, 247);
            this.MinimumSize = new System.Drawing.Size(468, 247);
            this.Name = "WizardStep";
            this.Size = new System.Drawing.Size(468, 247);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
