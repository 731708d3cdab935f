/*
 * Reads rows from SQL Server, extending the _3_0_33 reader with handling for the userQuestions
 * table and one more users column. Each hook the base class calls to build a command or map a row
 * first checks the table name. For "userQuestions" it supplies its own SQL or row mapping, and for
 * every other table it hands the call to the base. The userQuestions table is always fetched
 * whole, and its id lookup is a fixed query.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ExportImportTool.Data._2_2_8;
using ExportImportTool.Synchronization;
using ExportImportTool.Tables;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._3_1_6
{
	internal class SqlDataReader : _3_0_33.SqlDataReader
	{
		/// <summary>
		/// Used as the id search for userQuestions; it yields one row holding -1 whatever entity is
		/// passed.
		/// </summary>
		private const string searchUserQuestionsId = "SELECT -1";

		protected override void ModifyIndexesCommand(SqlCommand command, string tableName, DateFilter dateFilter)
		{
			if (tableName == "userQuestions")
			{
				GetSecurityQuestionsIndexesSqlCommand(command, tableName);
			}
			else
			{
				base.ModifyIndexesCommand(command, tableName, dateFilter);
			}
		}

		protected override void ModifyEntitiesCommand(string tableName, SqlCommand command, DateFilter dateFilter)
		{
			if (tableName == "userQuestions")
			{
				// The shared base query is formatted with the table name only, so dateFilter has
				// no effect on this table.
				command.CommandText = String.Format(getAllEntitiesSql, tableName);
			}
			else
			{
				base.ModifyEntitiesCommand(tableName, command, dateFilter);
			}
		}

		protected override Entity ReadEntityTableData(System.Data.SqlClient.SqlDataReader reader, string tableName)
		{
			if (tableName == "userQuestions")
			{
				return ReadUserQuestions(reader);
			}

			return base.ReadEntityTableData(reader, tableName);
		}

		protected override void SetBoundariesCommand(string tableName, SqlCommand command, int start, int finish, DateFilter dateFilter)
		{
			if (tableName == "userQuestions")
			{
				// start and finish are not used here, so every boundary request for userQuestions
				// returns the whole table.
				command.CommandText = String.Format(getAllEntitiesSql, tableName);
			}
			else
			{
				base.SetBoundariesCommand(tableName, command, start, finish, dateFilter);
			}
		}

		protected override void SearchEntityIdCommand(SqlCommand command, string tableName, Entity entity)
		{
			if (tableName == "userQuestions")
			{
				command.CommandText = searchUserQuestionsId;
			}
			else
			{
				base.SearchEntityIdCommand(command, tableName, entity);
			}
		}

		/// <summary>
		/// Maps ordinals 0, 1 and 2 to UserId, QuestionId and Answer, so the select must return
		/// those columns in that order; a NULL in any of them makes the typed getter throw.
		/// </summary>
		protected virtual UserQuestions ReadUserQuestions(System.Data.SqlClient.SqlDataReader reader)
		{
			return new UserQuestions
			{
                UserId = reader.GetInt32(0),
                QuestionId = reader.GetInt32(1),
                Answer = reader.GetString(2)
			};
		}

		protected virtual void GetSecurityQuestionsIndexesSqlCommand(SqlCommand command, string tableName)
		{
			command.CommandText = string.Format("SELECT sq.[questionId] FROM {0} sq", tableName);
		}

		protected override User ReadUserTableData(System.Data.SqlClient.SqlDataReader reader)
		{
			User user = base.ReadUserTableData(reader);
			// The flag must sit at ordinal 14, after every column the base mapping reads.
			user.ResetSecurityQuestions = reader.GetBoolean(14);
			return user;
		}
	}
}
