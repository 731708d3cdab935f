/*
 * Runs the import command in the background when this step's data changes, with wizard navigation
 * locked and progress sent to the list box and log. For each imported user the command may ask,
 * through a callback, whether to map it to an existing user. A dialog answers that question, and
 * an "apply to all" choice is kept in two fields so later users are handled without asking. A true
 * answer means the user was mapped in UsersMapping, and false means a new user is created. When
 * the command ends, any error is shown and Finish is turned on.
 */
using System;
using ExportImportTool.MVP;
using ExportImportTool.Synchronization;
using ExportImportTool.Tables;
using System.Windows.Forms;
using ExportImportTool.Tables.Entities;
using ExportImportTool.Tables.Mappings;
using System.Collections.Generic;

namespace ExportImportTool.Gui
{
    public partial class ImportProgressWizardStep : WizardStep
    {
        /// <summary>
        /// The answer remembered from an "apply to all" choice; None means each user is asked
        /// about.
        /// </summary>
        enum ApplyToAllStrategy
        {
            None,
            MatchUser,
            CreateNewUser
        }

        /// <summary>
        /// The existing user id that every later user is mapped to once MatchUser is chosen for
        /// all.
        /// </summary>
        private int matchToUserId;
        private ApplyToAllStrategy matchStrategy = ApplyToAllStrategy.None;

        public ImportProgressWizardStep()
        {
            InitializeComponent();

            DataChanged += new EventHandler(RunImport);
        }

        private void RunImport(object sender, EventArgs e)
        {
            wizardView.SetPreviousButtonEnabled(false);
            wizardView.SetCancelButtonEnabled(false);
            wizardView.SetNextButtonEnabled(false);

            // The callback property exists only on ImportDatabaseCommand, which is why the general
            // command is cast to that type.
            ImportDatabaseCommand command = CommandManager.GetCommand(CommandName.ImportDatabase) as ImportDatabaseCommand;
            command.AskToMapUserCallback = AskToMapUser;
            command.ProgressChanged += WriteMessage;
            command.Finished += OnImportFinished;
            command.FinishedWithError += OnImportFinished;
            command.ExecuteAsync();
        }

        private void OnImportFinished(object sender, EventArgs e)
        {
            if (e is System.IO.ErrorEventArgs)
            {
                Exception exception = ((System.IO.ErrorEventArgs)e).GetException();
                if(exception is UnsupportedDatabaseVersionException) 
                    MessageBox.Show(string.Format("Unsupported database version: {0}!", ((UnsupportedDatabaseVersionException)exception).DatabaseVersion));
                else
                    MessageBox.Show(exception.Message);
            }

            wizardView.SetFinishButtonEnabled(true);
        }

        private void WriteMessage(object sender, ProgressEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(delegate { 
                    WriteMessage(sender, e);
                }));
                return;
            }

            // A progress message goes through string.Format with no arguments, so braces in it
            // must form valid placeholders.
            WriteMessage(e.Message);
        }

        private void WriteMessage(string messageFormat, params object[] args)
        {
            string message = string.Format(messageFormat, args);
            listBox1.Items.Add(message);
            listBox1.SelectedIndex++;
            Log.Message(message);
        }

        delegate bool AskToMapUserDelegate(User user, List<User> existingUsers);

        private bool AskToMapUser(User user, List<User> existingUsers)
        {
            if (InvokeRequired)
            {
                // The command calls this from its worker thread; the dialog must run on the UI
                // thread, and the worker waits for the bool result.
                return (bool)Invoke(new AskToMapUserDelegate(AskToMapUser), new object[] { user, existingUsers });
            }

            // Once "create new" is chosen for all, every later user returns false without a
            // dialog.
            if (matchStrategy == ApplyToAllStrategy.CreateNewUser)
            {
                WriteMessage("\tCreate new user from {0} automatically", user.UserId, matchToUserId);
                return false;
            }

            if (matchStrategy == ApplyToAllStrategy.MatchUser)
            {
                // With MatchUser, every later user is mapped to the same remembered id, and true
                // is returned.
                UsersMapping.Add(user.UserId, matchToUserId);
                WriteMessage("\t{0} automatically mapped to existing {1}", user.UserId, matchToUserId);
                return true;
            }

            using (MapUserDialog dialog = new MapUserDialog())
            {
                dialog.Initialize(user, existingUsers);
                DialogResult result = dialog.ShowDialog(wizardView as IWin32Window);

                // Closing the dialog any other way (for example Cancel) counts as no choice: a
                // warning is shown and the dialog is shown again through recursion until Yes or No
                // is picked.
                if (result != DialogResult.Yes && result != DialogResult.No)
                {
                    MessageBoxForm.ShowWarning(Translator.GetString("SelectUserInList"));
                    Log.Error("Incorrect match.");
                    return AskToMapUser(user, existingUsers);
                }
                else if (result == DialogResult.Yes)
                {
                    try
                    {
                        // A failure to read the selected id, for example when no row is selected,
                        // ends in the catch block and asks again.
                        int matchedUserId = dialog.GetSelectedUserId();
                        if(dialog.ApplyToAll)
                        {
                            // The strategy is stored before the mapping is added, so it stays set
                            // even if adding the mapping throws and the user is asked again.
                            matchStrategy = ApplyToAllStrategy.MatchUser;
                            matchToUserId = matchedUserId;
                        }
                        UsersMapping.Add(user.UserId, matchedUserId);
                    }
                    catch (Exception e)
                    {
                        MessageBoxForm.ShowWarning(Translator.GetString("SelectUserInList"));
                        Log.Error("Incorrect match.", e);
                        return AskToMapUser(user, existingUsers);
                    }

                    return true;
                }
                else if(result == DialogResult.No && dialog.ApplyToAll)
                {
                    matchStrategy = ApplyToAllStrategy.CreateNewUser;
                }
            }

            return false;
        }
    }
}
