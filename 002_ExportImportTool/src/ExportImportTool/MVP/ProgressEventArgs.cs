/*
 * Carries one progress message, formatted once in the constructor from a format string and its
 * arguments and read through Message.
 */
namespace ExportImportTool.MVP
{
    public class ProgressEventArgs
    {
        private readonly string message;

        internal ProgressEventArgs(string messageFormat, params object[] args)
        {
            message = string.Format(messageFormat, args);
        }

        public string Message
        {
            get { return message; }
        }
    }
}
