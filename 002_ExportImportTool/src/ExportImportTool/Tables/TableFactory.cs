/*
 * Maps a table name, matched exactly and case-sensitively, to a Table with its entity name;
 * unknown names throw ArgumentException.
 */
using System;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Tables
{
    public static class TableFactory
    {
        public static Table CreateTable(string name)
        {
            switch (name)
            {
                case "storages": return new Table(name, Storage.EntityName);
                // UsersTable carries the same name and User.EntityName, plus the static callback
                // for mapping imported users.
                case "users": return new UsersTable();
                case "categories": return new Table(name, Category.EntityName);
                case "cameras": return new Table(name, Camera.EntityName);
                case "files": return new Table(name, File.EntityName);
                case "masterlog": return new Table(name, Event.EntityName);
                case "cloudAccount": return new Table(name, CloudAccount.EntityName);
                case "userQuestions": return new Table(name, UserQuestions.EntityName);
                default: throw new ArgumentException(String.Format("There is no table with name '{0}'.", name));
            }
        }
    }
}
