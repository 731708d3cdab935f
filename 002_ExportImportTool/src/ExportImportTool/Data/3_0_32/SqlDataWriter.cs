/*
 * Replaces the inherited user insert with one parameterized INSERT that covers every user column,
 * including the delete-video, mobile-app and login-attempt fields, and returns the generated
 * userId through an OUTPUT clause.
 */
using System.Data.SqlClient;
using ExportImportTool.Data._2_2_8;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._3_0_32
{
    class SqlDataWriter : _3_0_29.SqlDataWriter
    {
        protected override SqlCommand CreateInsertSqlCommandForUser(SqlConnection connection, User user)
        {
            // The connection creates the command, so the command is bound to that connection, and
            // no transaction is attached to it here.
            SqlCommand result = connection.CreateCommand();
            // The column list and the VALUES list must stay in the same order; the @userName
            // parameter feeds the name column, so parameter names need not match column names.
            result.CommandText = string.Format(
                "INSERT INTO [{0}] (role, login, password, name, storageName, active, forceToChangePassword, allowViewAllVideos, viewLockdownVideos, canUseMobileApp, deleteVideoInAdmin, logInAttempts) " +
                "OUTPUT INSERTED.userId VALUES (@role, @login, @password, @userName, @storageName, @active, @forceToChangePassword, @allowViewAllVideos, @viewLockdownVideos, @canUseMobileApp, @deleteVideoInAdmin, @logInAttempts)", "users");

            result.Parameters.Add(CreateParameter("@role", System.Data.SqlDbType.Int, user.Role));
            result.Parameters.Add(CreateParameter("@login", System.Data.SqlDbType.VarChar, 50, user.Login));
            result.Parameters.Add(CreateParameter("@password", System.Data.SqlDbType.VarChar, 40, user.Password));
            result.Parameters.Add(CreateParameter("@userName", System.Data.SqlDbType.NVarChar, 50, user.Name));
            result.Parameters.Add(CreateParameter("@storageName", System.Data.SqlDbType.NVarChar, 512, user.StorageName));
            // Booleans go to the Bit parameters as 1 or 0; for example, Active true becomes 1.
            result.Parameters.Add(CreateParameter("@active", System.Data.SqlDbType.Bit, user.Active ? 1 : 0));
            result.Parameters.Add(CreateParameter("@forceToChangePassword", System.Data.SqlDbType.Bit, user.ForceToChangePassword ? 1 : 0));
            result.Parameters.Add(CreateParameter("@allowViewAllVideos", System.Data.SqlDbType.Bit, user.AllowViewAllVideos ? 1 : 0));
            result.Parameters.Add(CreateParameter("@viewLockdownVideos", System.Data.SqlDbType.Bit, user.ViewLockdownVideos ? 1 : 0));
            result.Parameters.Add(CreateParameter("@canUseMobileApp", System.Data.SqlDbType.Bit, user.CanUseMobileApp ? 1 : 0));
            result.Parameters.Add(CreateParameter("@deleteVideoInAdmin", System.Data.SqlDbType.Bit, user.DeleteVideoInAdmin ? 1 : 0));
            // LogInAttempts is passed as an Int with no size, like role.
            result.Parameters.Add(CreateParameter("@logInAttempts", System.Data.SqlDbType.Int, user.LogInAttempts));

            return result;
        }
    }
}
