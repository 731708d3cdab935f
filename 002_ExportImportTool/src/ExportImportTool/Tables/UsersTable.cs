using System.Collections.Generic;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Tables
{
    public class UsersTable : Table
    {
        /// <summary>
        /// Asks how to import a user that the database doesn't have: true when it was mapped to an existing user, false to create it.
        /// </summary>
        public delegate bool AskToMapUser(User importedUser, List<User> existingUsers);

        public static AskToMapUser AskToMapUserCallback { get; set; }

        public UsersTable() : base("users", User.EntityName)
        {
        }
    }
}
