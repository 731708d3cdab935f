// Stand-in for SQL Server: turns the T-SQL that the program and its schema send into SQLite,
// and gives written values the declared type of their column, as SQL Server converts them.
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public static class SqlTranslator
    {
        public const string DateTimeFormat = "yyyy-MM-ddTHH:mm:ss";

        private static readonly Regex identity = new Regex(@"\bint\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)\s+PRIMARY\s+KEY", RegexOptions.IgnoreCase);
        private static readonly Regex output = new Regex(@"\s+OUTPUT\s+INSERTED\.\[?(\w+)\]?", RegexOptions.IgnoreCase);
        private static readonly Regex insert = new Regex(@"^\s*INSERT\s+INTO\s+\[?(\w+)\]?\s*\(([^)]*)\)\s*VALUES\s*\(([^)]*)\)", RegexOptions.IgnoreCase);

        public static string Translate(string sql)
        {
            // Only int IDENTITY primary keys and OUTPUT INSERTED are rewritten; other T-SQL
            // reaches SQLite as written, unlike SQL Server, which runs it natively.
            sql = identity.Replace(sql, "INTEGER PRIMARY KEY AUTOINCREMENT");
            Match match = output.Match(sql);
            if (match.Success)
            {
                sql = output.Replace(sql, "").TrimEnd(' ', ';', '\r', '\n') + " RETURNING [" + match.Groups[1].Value + "]";
            }
            return sql;
        }

        // An INSERT's parameters take the declared types of the columns they are written into.
        public static void ConvertInsertedValues(SqliteConnection database, string sql, Dictionary<string, object> parameters)
        {
            // Only a single INSERT ... VALUES list of plain parameters is converted; other
            // statements keep parameters as sent, where SQL Server would convert them to the
            // column type.
            Match match = insert.Match(sql);
            if (!match.Success) return;

            var types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            using (var command = database.CreateCommand())
            {
                command.CommandText = string.Format("PRAGMA table_info([{0}])", match.Groups[1].Value);
                using var reader = command.ExecuteReader();
                while (reader.Read()) types[reader.GetString(1)] = reader.GetString(2);
            }

            string[] columns = match.Groups[2].Value.Split(',');
            string[] values = match.Groups[3].Value.Split(',');
            for (int i = 0; i < columns.Length && i < values.Length; i++)
            {
                string name = values[i].Trim();
                if (parameters.TryGetValue(name, out object value) && types.TryGetValue(columns[i].Trim(' ', '[', ']'), out string type))
                {
                    parameters[name] = ToColumnType(value, type);
                }
            }
        }

        public static object ToColumnType(object value, string declaredType)
        {
            if (!(value is string text)) return value;
            switch (Kind(declaredType))
            {
                case 'b': return bool.TryParse(text, out bool flag) ? (flag ? 1L : 0L) : long.Parse(text, CultureInfo.InvariantCulture) != 0 ? 1L : 0L;
                case 'i': return long.Parse(text, CultureInfo.InvariantCulture);
                case 'd': return FormatDateTime(DateTime.Parse(text, CultureInfo.InvariantCulture));
                default: return value;
            }
        }

        public static string FormatDateTime(DateTime value)
        {
            return value.Millisecond == 0 ? value.ToString(DateTimeFormat, CultureInfo.InvariantCulture)
                                          : value.ToString(DateTimeFormat + ".fff", CultureInfo.InvariantCulture);
        }

        // 'b' bit, 'i' integer, 'd' datetime, 'f' float, 'x' binary, 's' text
        public static char Kind(string declaredType)
        {
            string type = (declaredType ?? "").ToLowerInvariant();
            if (type.StartsWith("bit")) return 'b';
            if (type.Contains("int")) return 'i';
            if (type.StartsWith("date") || type.StartsWith("smalldatetime")) return 'd';
            if (type.StartsWith("float") || type.StartsWith("real") || type.StartsWith("decimal") || type.StartsWith("numeric")) return 'f';
            if (type.StartsWith("image") || type.Contains("binary") || type.StartsWith("blob")) return 'x';
            return 's';
        }
    }
}
