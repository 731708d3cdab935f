namespace ExportImportTool.Gui
{
    partial class MapUserDialog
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.existingUsers = new System.Windows.Forms.ListBox();
            this.checkBoxApplyForAll = new System.Windows.Forms.CheckBox();
            this.labelUser = new System.Windows.Forms.Label();
            this.buttonCreateUser = new ExportImportTool.Gui.VButton();
            this.buttonMatchUser = new ExportImportTool.Gui.VButton();
            this.labelImportUsers = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // existingUsers
            // 
            this.existingUsers.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.existingUsers.FormattingEnabled = true;
            this.existingUsers.ItemHeight = 16;
            this.existingUsers.Location = new System.Drawing.Point(16, 101);
            this.existingUsers.Margin = new System.Windows.Forms.Padding(4);
            this.existingUsers.Name = "existingUsers";
            this.existingUsers.Size = new System.Drawing.Size(578, 356);
            this.existingUsers.TabIndex = 0;
            // 
            // checkBoxApplyForAll
            // 
            this.checkBoxApplyForAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxApplyForAll.AutoSize = true;
            this.checkBoxApplyForAll.ForeColor = System.Drawing.Color.White;
            this.checkBoxApplyForAll.Location = new System.Drawing.Point(16, 478);
            this.checkBoxApplyForAll.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxApplyForAll.Name = "checkBoxApplyForAll";
            this.checkBoxApplyForAll.Size = new System.Drawing.Size(101, 21);
            this.checkBoxApplyForAll.TabIndex = 1;
            this.checkBoxApplyForAll.Text = "ApplyForAll";
            this.checkBoxApplyForAll.UseVisualStyleBackColor = true;
            // 
            // labelUser
            // 
            this.labelUser.AutoSize = true;
            this.labelUser.ForeColor = System.Drawing.Color.White;
            this.labelUser.Location = new System.Drawing.Point(20, 69);
            this.labelUser.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelUser.Name = "labelUser";
            this.labelUser.Size = new System.Drawing.Size(77, 17);
            this.labelUser.TabIndex = 5;
            this.labelUser.Text = "ImportUser";
            // 
            // buttonCreateUser
            // 
            this.buttonCreateUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCreateUser.BackgroundImage = global::ExportImportTool.Properties.Resources.pushbutton;
            this.buttonCreateUser.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonCreateUser.DialogResult = System.Windows.Forms.DialogResult.No;
            this.buttonCreateUser.FlatAppearance.BorderSize = 0;
            this.buttonCreateUser.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCreateUser.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            this.buttonCreateUser.Location = new System.Drawing.Point(422, 464);
            this.buttonCreateUser.Margin = new System.Windows.Forms.Padding(0);
            this.buttonCreateUser.Name = "buttonCreateUser";
            this.buttonCreateUser.Size = new System.Drawing.Size(177, 48);
            this.buttonCreateUser.TabIndex = 3;
            this.buttonCreateUser.Text = "ButtonCreateNewUser";
            this.buttonCreateUser.UseVisualStyleBackColor = true;
            // 
            // buttonMatchUser
            // 
            this.buttonMatchUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonMatchUser.BackgroundImage = global::ExportImportTool.Properties.Resources.pushbutton;
            this.buttonMatchUser.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonMatchUser.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.buttonMatchUser.FlatAppearance.BorderSize = 0;
            this.buttonMatchUser.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonMatchUser.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            this.buttonMatchUser.Location = new System.Drawing.Point(230, 464);
            this.buttonMatchUser.Margin = new System.Windows.Forms.Padding(0);
            this.buttonMatchUser.Name = "buttonMatchUser";
            this.buttonMatchUser.Size = new System.Drawing.Size(187, 48);
            this.buttonMatchUser.TabIndex = 2;
            this.buttonMatchUser.Text = "ButtonMatchUser";
            this.buttonMatchUser.UseVisualStyleBackColor = true;
            // 
            // labelImportUsers
            // 
            this.labelImportUsers.ForeColor = System.Drawing.Color.White;
            this.labelImportUsers.Location = new System.Drawing.Point(20, 11);
            this.labelImportUsers.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelImportUsers.Name = "labelImportUsers";
            this.labelImportUsers.Size = new System.Drawing.Size(520, 44);
            this.labelImportUsers.TabIndex = 0;
            this.labelImportUsers.Text = "ImportUsersMessage";
            // 
            // MapUserDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.ClientSize = new System.Drawing.Size(612, 523);
            this.Controls.Add(this.buttonCreateUser);
            this.Controls.Add(this.buttonMatchUser);
            this.Controls.Add(this.checkBoxApplyForAll);
            this.Controls.Add(this.labelImportUsers);
            this.Controls.Add(this.labelUser);
            this.Controls.Add(this.existingUsers);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "MapUserDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ImportUser";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListBox existingUsers;
        private VButton buttonMatchUser;
        private VButton buttonCreateUser;
        private System.Windows.Forms.CheckBox checkBoxApplyForAll;
        private System.Windows.Forms.Label labelUser;
        private System.Windows.Forms.Label labelImportUsers;
    }
}
