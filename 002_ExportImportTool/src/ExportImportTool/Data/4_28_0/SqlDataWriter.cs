/*
 * Builds the users insert for _4_28_0, adding canUploadFromComputer as a sixteenth column to the
 * columns of the insert inherited through _4_23_0 from _3_9_0. The command is returned unexecuted.
 * The caller runs it, reads the new userId from the OUTPUT clause and disposes it. Files and every
 * other entity still use the inherited write paths.
 */
using System.Data.SqlClient;
using ExportImportTool.Data._2_2_8;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._4_28_0
{
	internal class SqlDataWriter : _4_23_0.SqlDataWriter
	{
		protected override SqlCommand CreateInsertSqlCommandForUser(SqlConnection connection, User user)
		{
			SqlCommand command = connection.CreateCommand();
			// Sixteen columns are matched by position with the sixteen parameters below; @userName
			// feeds the name column.
			command.CommandText = string.Format("INSERT INTO [{0}] (role, login, password, name, storageName, active, forceToChangePassword, allowViewAllVideos, viewLockdownVideos, canUseMobileApp, deleteVideoInAdmin, logInAttempts, badgeNumber, resetSecurityQuestions, useADAuth, canUploadFromComputer) OUTPUT INSERTED.userId VALUES (@role, @login, @password, @userName, @storageName, @active, @forceToChangePassword, @allowViewAllVideos, @viewLockdownVideos, @canUseMobileApp, @deleteVideoInAdmin, @logInAttempts, @badgeNumber, @resetSecurityQuestions, @useADAuth, @canUploadFromComputer)", "users");

			command.Parameters.Add(SqlDataWriter.CreateParameter("@role", System.Data.SqlDbType.Int, user.Role));
			command.Parameters.Add(SqlDataWriter.CreateParameter("@login", System.Data.SqlDbType.VarChar, 50, user.Login));
			command.Parameters.Add(SqlDataWriter.CreateParameter("@password", System.Data.SqlDbType.VarChar, 40, user.Password));
			command.Parameters.Add(SqlDataWriter.CreateParameter("@userName", System.Data.SqlDbType.NVarChar, 50, user.Name));
			command.Parameters.Add(SqlDataWriter.CreateParameter("@storageName", System.Data.SqlDbType.NVarChar, 512, user.StorageName));
			// Each Bit parameter here gets the bool itself, where the _3_1_6 insert converted
			// flags to 1 or 0 first.
			command.Parameters.Add(SqlDataWriter.CreateParameter("@active", System.Data.SqlDbType.Bit, user.Active));
			command.Parameters.Add(SqlDataWriter.CreateParameter("@forceToChangePassword", System.Data.SqlDbType.Bit, user.ForceToChangePassword));
			command.Parameters.Add(SqlDataWriter.CreateParameter("@allowViewAllVideos", System.Data.SqlDbType.Bit, user.AllowViewAllVideos));
			command.Parameters.Add(SqlDataWriter.CreateParameter("@viewLockdownVideos", System.Data.SqlDbType.Bit, user.ViewLockdownVideos));
			command.Parameters.Add(SqlDataWriter.CreateParameter("@canUseMobileApp", System.Data.SqlDbType.Bit, user.CanUseMobileApp));
			command.Parameters.Add(SqlDataWriter.CreateParameter("@deleteVideoInAdmin", System.Data.SqlDbType.Bit, user.DeleteVideoInAdmin));
			command.Parameters.Add(SqlDataWriter.CreateParameter("@logInAttempts", System.Data.SqlDbType.Int, user.LogInAttempts));
			// No size is given for badgeNumber, unlike the 50, 40, 50 and 512 set for login,
			// password, name and storageName.
			command.Parameters.Add(SqlDataWriter.CreateParameter("@badgeNumber", System.Data.SqlDbType.VarChar, user.BadgeNumber));
			command.Parameters.Add(SqlDataWriter.CreateParameter("@resetSecurityQuestions", System.Data.SqlDbType.Bit, user.ResetSecurityQuestions));
			command.Parameters.Add(SqlDataWriter.CreateParameter("@useADAuth", System.Data.SqlDbType.Bit, user.UseADAuth));
			// Column added over the _3_9_0 insert.
			command.Parameters.Add(SqlDataWriter.CreateParameter("@canUploadFromComputer", System.Data.SqlDbType.Bit, user.CanUploadFromComputer));

			return command;
		}
	}
}
