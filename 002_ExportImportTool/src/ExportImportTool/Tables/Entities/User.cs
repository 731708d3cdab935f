/*
 * Mutable entity for a user record holding identity, credentials, role, permission flags and a
 * login attempt count, named by the constant "User". StorageName reads back as an empty string
 * when unset, and ToString builds a readable label that marks inactive users.
 */
namespace ExportImportTool.Tables.Entities
{
    public class User : Entity
    {
        public int UserId { get; set; }
        public int Role { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public string Name { get; set; }
        public string BadgeNumber { get; set; }

        private string storageName;
        public string StorageName { get => storageName ?? string.Empty; set => storageName = value; }

        public bool Active { get; set; }
        public bool ForceToChangePassword { get; set; }
        public bool AllowViewAllVideos { get; set; }
        public bool ViewLockdownVideos { get; set; }
        public bool CanUploadFromComputer { get; set; }
        public bool CanUseMobileApp { get; set; }
        public bool DeleteVideoInAdmin { get; set; }
        public bool ResetSecurityQuestions { get; set; }
        public bool UseADAuth { get; set; }
        public int LogInAttempts { get; set; }

        public const string EntityName = "User";
        public const string RemoteServerLogin = "@rs";

        public override string GetEntityName()
        {
            return EntityName;
        }

        public override string ToString()
        {
            // Puts Name in parentheses after Login and appends " - deleted" only when Active is
            // false; for example, Login "admin", Name "Admin" and Active false give "admin (Admin)
            // - deleted".
            return string.Format("{0} ({1}){2}", Login, Name, Active ? "" : " - deleted");
        }
    }
}
