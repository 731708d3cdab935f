/*
 * Writes entities into SQL Server, extending the _3_0_33 writer with an insert for
 * security-question answers and a users insert that includes resetSecurityQuestions. EntityToSql
 * sends entities named "UserQuestions" to WriteUserQuestionsData, which builds and runs its own
 * command, and passes every other entity to the base. CreateInsertSqlCommandForUser only builds
 * the command and returns it unexecuted, so the caller runs it and disposes it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ExportImportTool.Data._2_2_8;
using ExportImportTool.Tables;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._3_1_6
{
    class SqlDataWriter : _3_0_33.SqlDataWriter
	{
        protected override void EntityToSql(SqlConnection connection, Entity entity)
        {
			string entityName = entity.GetEntityName();
			// Matches the entity name, which is capitalised, not the table name "userQuestions"
			// that the reader checks.
			if (entityName == "UserQuestions")
			{
				WriteUserQuestionsData(connection, entity as UserQuestions);
			}
			else
			{
				base.EntityToSql(connection, entity);
			}
        }

		protected virtual void WriteUserQuestionsData(SqlConnection connection, UserQuestions userQuestionsEntry)
		{
			using (SqlCommand command = connection.CreateCommand())
			{
				// The OUTPUT clause echoes the userId supplied in @userId rather than a generated
				// key, so the scalar equals the value sent.
				command.CommandText = string.Format("INSERT INTO [{0}] (userId, questionId, answer) OUTPUT INSERTED.userId VALUES (@userId, @questionId, @answer)", "userQuestions");

				command.Parameters.Add(SqlDataWriter.CreateParameter("@userId", SqlDbType.Int, userQuestionsEntry.UserId));
				command.Parameters.Add(SqlDataWriter.CreateParameter("@questionId", SqlDbType.Int, userQuestionsEntry.QuestionId));
				command.Parameters.Add(SqlDataWriter.CreateParameter("@answer", SqlDbType.NText, userQuestionsEntry.Answer));

				// A negative scalar counts as a failed insert; since the scalar echoes the input,
				// an entry whose UserId is -1 also takes this branch.
				if ((int)command.ExecuteScalar() < 0)
				{
					throw new Exception(string.Format("Failed to insert event: {0}", userQuestionsEntry.UserId));
				}
			}
		}

        protected override SqlCommand CreateInsertSqlCommandForUser(SqlConnection connection, User user)
		{
			SqlCommand command = connection.CreateCommand();
			// Fourteen columns are paired by position with the fourteen parameters below, and
			// @userName feeds the name column; OUTPUT INSERTED.userId makes running the command
			// return the new row's userId.
			command.CommandText = string.Format("INSERT INTO [{0}] (role, login, password, name, storageName, active, forceToChangePassword, allowViewAllVideos, viewLockdownVideos, canUseMobileApp, deleteVideoInAdmin, logInAttempts, badgeNumber, resetSecurityQuestions) OUTPUT INSERTED.userId VALUES (@role, @login, @password, @userName, @storageName, @active, @forceToChangePassword, @allowViewAllVideos, @viewLockdownVideos, @canUseMobileApp, @deleteVideoInAdmin, @logInAttempts, @badgeNumber, @resetSecurityQuestions)", "users");

			command.Parameters.Add(CreateParameter("@role", SqlDbType.Int, user.Role));
			command.Parameters.Add(CreateParameter("@login", SqlDbType.VarChar, 50, user.Login));
			command.Parameters.Add(CreateParameter("@password", SqlDbType.VarChar, 40, user.Password));
			command.Parameters.Add(CreateParameter("@userName", SqlDbType.NVarChar, 50, user.Name));
			command.Parameters.Add(CreateParameter("@storageName", SqlDbType.NVarChar, 512, user.StorageName));
			// Bit parameters get 1 or 0 from the bool, for example Active true is sent as 1.
			command.Parameters.Add(CreateParameter("@active", SqlDbType.Bit, (user.Active ? 1 : 0)));
			command.Parameters.Add(CreateParameter("@forceToChangePassword", SqlDbType.Bit, (user.ForceToChangePassword ? 1 : 0)));
			command.Parameters.Add(CreateParameter("@allowViewAllVideos", SqlDbType.Bit, (user.AllowViewAllVideos ? 1 : 0)));
			command.Parameters.Add(CreateParameter("@viewLockdownVideos", SqlDbType.Bit, (user.ViewLockdownVideos ? 1 : 0)));
			command.Parameters.Add(CreateParameter("@canUseMobileApp", SqlDbType.Bit, (user.CanUseMobileApp ? 1 : 0)));
			command.Parameters.Add(CreateParameter("@deleteVideoInAdmin", SqlDbType.Bit, (user.DeleteVideoInAdmin ? 1 : 0)));
			command.Parameters.Add(CreateParameter("@logInAttempts", SqlDbType.Int, user.LogInAttempts));
			// badgeNumber uses the overload without a size, unlike login and password, which set
			// 50 and 40.
			command.Parameters.Add(CreateParameter("@badgeNumber", SqlDbType.VarChar, user.BadgeNumber));
			// This is the column the insert adds over the base one.
			command.Parameters.Add(CreateParameter("@resetSecurityQuestions", SqlDbType.Bit, (user.ResetSecurityQuestions ? 1 : 0)));
            return command;
		}
	}
}
