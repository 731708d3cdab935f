/*
 * Starts the WinForms app with a MainForm driven by a MainPresenter, and checks whether a database
 * version is supported.
 */
using System;
using System.Windows.Forms;
using ExportImportTool.Data;
using ExportImportTool.Gui;
using ExportImportTool.MVP;
using ExportImportTool.Synchronization;

namespace ExportImportTool
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            using (MainForm form = new MainForm())
            {
                MainPresenter presenter = new MainPresenter(form);
                Application.Run(form);
                // The presenter is disposed after the message loop ends and before the using block
                // disposes the form.
                presenter.Dispose();
            }
        }

        /// <summary>
        /// Whether the database version is one that the data readers and writers handle.
        /// </summary>
        public static bool Supports(Version version)
        {
            if (version == null)
            {
                return false;
            }

            try
            {
                // The reader is discarded; only whether the factory throws
                // UnsupportedDatabaseVersionException matters, and other exceptions propagate.
                DataReaderWriterFactory.CreateSqlDataReader(version);
                return true;
            }
            catch (UnsupportedDatabaseVersionException)
            {
                return false;
            }
        }
    }
}
