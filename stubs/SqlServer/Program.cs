// Stand-in for SQL Server: listens on 127.0.0.1, speaks TDS 7.4 to System.Data.SqlClient
// and hands the SQL on to a SQLite database file.
// Usage: SqlServer <port> <database file> <schema script>
using System.Net;
using System.Net.Sockets;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("Usage: SqlServer <port> <database file> <schema script>");
                Environment.Exit(2);
            }

            int port = int.Parse(args[0]);
            string databaseFile = Path.GetFullPath(args[1]);
            bool created = !File.Exists(databaseFile);

            var database = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = databaseFile }.ToString());
            database.Open();
            if (created)
            {
                CreateDatabase(database, File.ReadAllText(args[2]));
            }

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in on 127.0.0.1:{0}, database {1}", port, databaseFile);

            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                // Every session shares one SqliteConnection that Execute locks, so statements run
                // one at a time, whereas SQL Server runs sessions concurrently.
                new Thread(() => new TdsSession(client, database).Run()) { IsBackground = true }.Start();
            }
        }

        // Runs the T-SQL script, batch by batch (split at GO lines).
        private static void CreateDatabase(SqliteConnection database, string script)
        {
            foreach (string batch in System.Text.RegularExpressions.Regex.Split(script, @"^\s*GO\s*$",
                System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                if (batch.Trim().Length == 0) continue;
                using var command = database.CreateCommand();
                command.CommandText = SqlTranslator.Translate(batch);
                command.ExecuteNonQuery();
            }
        }
    }
}
