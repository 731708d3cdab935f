/*
 * Shows a modal warning with the system warning icon and a translated caption, through a static
 * helper that builds, shows and disposes the form in one call.
 */
using System.Windows.Forms;
using System.Drawing;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Gui
{
    public partial class MessageBoxForm : VForm
    {
        public MessageBoxForm()
        {
            InitializeComponent();

            Initialize();
        }

        public static void ShowWarning(string message)
        {
            // The warning icon becomes a bitmap for the label; the bitmap and the form are both
            // disposed once ShowDialog returns.
            using (Bitmap warningImage = Bitmap.FromHicon(SystemIcons.Warning.Handle))
            using (MessageBoxForm dialog = new MessageBoxForm())
            {
                dialog.Text = Translator.GetString("WarningCaption");
                dialog.messageBoxLabel.Text = message;
                dialog.imageLabel.Text = ""; //not translatable
                dialog.imageLabel.Image = warningImage;
                dialog.ShowDialog();
            }
        }
    }
}
