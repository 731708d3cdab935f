namespace ExportImportTool.Gui
{
    partial class ChooseTargetFileWizardStep
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxExportPath = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new ExportImportTool.Gui.VButton();
            this.labelExportTo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textBoxExportPath
            // 
            this.textBoxExportPath.Location = new System.Drawing.Point(48, 116);
            this.textBoxExportPath.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxExportPath.Name = "textBoxExportPath";
            this.textBoxExportPath.ReadOnly = true;
            this.textBoxExportPath.Size = new System.Drawing.Size(507, 22);
            this.textBoxExportPath.TabIndex = 0;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.BackgroundImage = global::ExportImportTool.Properties.Resources.pushbutton;
            this.buttonBrowse.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonBrowse.FlatAppearance.BorderSize = 0;
            this.buttonBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBrowse.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            this.buttonBrowse.Location = new System.Drawing.Point(391, 165);
            this.buttonBrowse.Margin = new System.Windows.Forms.Padding(0);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(165, 48);
            this.buttonBrowse.TabIndex = 1;
            this.buttonBrowse.Text = "ButtonBrowse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            // 
            // labelExportTo
            // 
            this.labelExportTo.AutoSize = true;
            this.labelExportTo.ForeColor = System.Drawing.Color.White;
            this.labelExportTo.Location = new System.Drawing.Point(44, 80);
            this.labelExportTo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelExportTo.Name = "labelExportTo";
            this.labelExportTo.Size = new System.Drawing.Size(65, 17);
            this.labelExportTo.TabIndex = 2;
            this.labelExportTo.Text = "ExportTo";
            // 
            // ChooseTargetFileWizardStep
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelExportTo);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textBoxExportPath);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.MaximumSize = new System.Drawing.Size(832, 374);
            this.MinimumSize = new System.Drawing.Size(832, 374);
            this.Name = "ChooseTargetFileWizardStep";
            this.Size = new System.Drawing.Size(832, 374);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBoxExportPath;
        private VButton buttonBrowse;
        private System.Windows.Forms.Label labelExportTo;
    }
}
