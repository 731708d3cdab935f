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
            using (MessageBoxForm dialog = new MessageBoxForm())
            {
                dialog.Text = Translator.GetString("WarningCaption");
                dialog.messageBoxLabel.Text = message;
                dialog.imageLabel.Text = ""; //not translatable
                dialog.imageLabel.Image = Bitmap.FromHicon(SystemIcons.Warning.Handle);
                dialog.ShowDialog();
            }
        }
    }
}
