/*
 * Lets the user match an imported user to an existing one or create a new one; the designer gives
 * Match DialogResult.Yes and Create DialogResult.No. Callers fill the list through
 * Initialize(importedUser, users), show the dialog, then read GetSelectedUserId and ApplyToAll.
 */
using System.Collections.Generic;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Gui
{
    public partial class MapUserDialog : VForm
    {
        public MapUserDialog()
        {
            InitializeComponent();
            Initialize();

            MaximizeBox = false;
        }

        protected override void Translate()
        {
            Text = Translator.GetString("ImportUser");
            labelUser.Text = string.Empty;
            buttonMatchUser.Text =Translator.GetString("ButtonMatchUser");
            buttonCreateUser.Text = Translator.GetString("ButtonCreateNewUser");
            checkBoxApplyForAll.Text = Translator.GetString("CheckApplyForAll");
        }

        public void Initialize(User importedUser, List<User> users)
        {
            labelUser.Text = importedUser.ToString();
            labelImportUsers.Text = Translator.GetString("ImportUsersMessage");

            foreach(var user in users)
            {
                // The user whose login equals User.RemoteServerLogin is left out, so it can never
                // be picked as a match.
                if (user.Login != User.RemoteServerLogin)
                    existingUsers.Items.Add(user);
            }
        }

        public bool ApplyToAll
        {
            get { return checkBoxApplyForAll.Checked; }
        }

        public int GetSelectedUserId()
        {
            // Needs a selected item: with none, SelectedItem is null and reading UserId throws.
            return ((User)existingUsers.SelectedItem).UserId;
        }
    }
}
