namespace ExportImportTool.Gui
{
    partial class ChooseSourceFileWizardStep
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.buttonBrowse = new ExportImportTool.Gui.VButton();
            this.textBoxImportFile = new System.Windows.Forms.TextBox();
            this.labelImportFrom = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.BackgroundImage = global::ExportImportTool.Properties.Resources.pushbutton;
            this.buttonBrowse.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonBrowse.FlatAppearance.BorderSize = 0;
            this.buttonBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBrowse.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            this.buttonBrowse.Location = new System.Drawing.Point(401, 166);
            this.buttonBrowse.Margin = new System.Windows.Forms.Padding(0);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(165, 48);
            this.buttonBrowse.TabIndex = 3;
            this.buttonBrowse.Text = "ButtonBrowse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            // 
            // textBoxImportFile
            // 
            this.textBoxImportFile.Location = new System.Drawing.Point(59, 116);
            this.textBoxImportFile.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxImportFile.Name = "textBoxImportFile";
            this.textBoxImportFile.ReadOnly = true;
            this.textBoxImportFile.Size = new System.Drawing.Size(507, 22);
            this.textBoxImportFile.TabIndex = 2;
            // 
            // labelImportFrom
            // 
            this.labelImportFrom.AutoSize = true;
            this.labelImportFrom.ForeColor = System.Drawing.Color.White;
            this.labelImportFrom.Location = new System.Drawing.Point(55, 81);
            this.labelImportFrom.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelImportFrom.Name = "labelImportFrom";
            this.labelImportFrom.Size = new System.Drawing.Size(79, 17);
            this.labelImportFrom.TabIndex = 4;
            this.labelImportFrom.Text = "ImportFrom";
            // 
            // ChooseSourceFileWizardStep
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelImportFrom);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textBoxImportFile);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.MaximumSize = new System.Drawing.Size(832, 374);
            this.MinimumSize = new System.Drawing.Size(832, 374);
            this.Name = "ChooseSourceFileWizardStep";
            this.Size = new System.Drawing.Size(832, 374);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private VButton buttonBrowse;
        private System.Windows.Forms.TextBox textBoxImportFile;
        private System.Windows.Forms.Label labelImportFrom;

        #endregion
    }
}
