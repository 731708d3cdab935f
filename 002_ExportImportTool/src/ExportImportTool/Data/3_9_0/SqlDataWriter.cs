/*
 * Builds the users insert with useADAuth as a fifteenth column, replacing the _3_1_6 command as a
 * whole rather than adding to it. The method creates the command on the given connection and
 * returns it unexecuted. The caller runs it, reads the userId from the OUTPUT clause and disposes
 * it. Every other write path is inherited unchanged.
 */
using System.Data;
using System.Data.SqlClient;
using ExportImportTool.Data._2_2_8;
using ExportImportTool.Tables;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._3_9_0
{
    class SqlDataWriter : _3_1_6.SqlDataWriter
    {
        protected override SqlCommand CreateInsertSqlCommandForUser(SqlConnection connection, User user)
        {
            SqlCommand command = connection.CreateCommand();
            // Column names and parameter names must stay in the same order; @userName is the
            // parameter for the name column.
            command.CommandText = string.Format("INSERT INTO [{0}] (role, login, password, name, storageName, active, forceToChangePassword, allowViewAllVideos, viewLockdownVideos, canUseMobileApp, deleteVideoInAdmin, logInAttempts, badgeNumber, resetSecurityQuestions, useADAuth) OUTPUT INSERTED.userId VALUES (@role, @login, @password, @userName, @storageName, @active, @forceToChangePassword, @allowViewAllVideos, @viewLockdownVideos, @canUseMobileApp, @deleteVideoInAdmin, @logInAttempts, @badgeNumber, @resetSecurityQuestions, @useADAuth)", "users");

            command.Parameters.Add(SqlDataWriter.CreateParameter("@role", SqlDbType.Int, user.Role));
            command.Parameters.Add(SqlDataWriter.CreateParameter("@login", SqlDbType.VarChar, 50, user.Login));
            command.Parameters.Add(SqlDataWriter.CreateParameter("@password", SqlDbType.VarChar, 40, user.Password));
            command.Parameters.Add(SqlDataWriter.CreateParameter("@userName", SqlDbType.NVarChar, 50, user.Name));
            command.Parameters.Add(SqlDataWriter.CreateParameter("@storageName", SqlDbType.NVarChar, 512, user.StorageName));
            // The older flags are still turned into 1 or 0 before binding, for example Active
            // false is sent as 0.
            command.Parameters.Add(SqlDataWriter.CreateParameter("@active", SqlDbType.Bit, (user.Active ? 1 : 0)));
            command.Parameters.Add(SqlDataWriter.CreateParameter("@forceToChangePassword", SqlDbType.Bit, (user.ForceToChangePassword ? 1 : 0)));
            command.Parameters.Add(SqlDataWriter.CreateParameter("@allowViewAllVideos", SqlDbType.Bit, (user.AllowViewAllVideos ? 1 : 0)));
            command.Parameters.Add(SqlDataWriter.CreateParameter("@viewLockdownVideos", SqlDbType.Bit, (user.ViewLockdownVideos ? 1 : 0)));
            command.Parameters.Add(SqlDataWriter.CreateParameter("@canUseMobileApp", SqlDbType.Bit, (user.CanUseMobileApp ? 1 : 0)));
            command.Parameters.Add(SqlDataWriter.CreateParameter("@deleteVideoInAdmin", SqlDbType.Bit, (user.DeleteVideoInAdmin ? 1 : 0)));
            command.Parameters.Add(SqlDataWriter.CreateParameter("@logInAttempts", SqlDbType.Int, user.LogInAttempts));
            command.Parameters.Add(SqlDataWriter.CreateParameter("@badgeNumber", SqlDbType.VarChar, user.BadgeNumber));
            // resetSecurityQuestions and useADAuth are bound with the bool itself, while the flags
            // above are converted to 1 or 0 first.
            command.Parameters.Add(SqlDataWriter.CreateParameter("@resetSecurityQuestions", SqlDbType.Bit, user.ResetSecurityQuestions));
            // Column added over the _3_1_6 insert.
            command.Parameters.Add(SqlDataWriter.CreateParameter("@useADAuth", SqlDbType.Bit, user.UseADAuth));
            return command;
        }
    }
}
