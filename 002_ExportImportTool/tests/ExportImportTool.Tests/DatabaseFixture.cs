/*
 * Test fixture shared by the Database collection. It locates the repository root and starts the
 * newest built SqlServer.dll with dotnet, on the port from Database's connection string, with a
 * fresh temp database file built from SvdsDB2.sql. The constructor blocks until that port accepts
 * TCP connections. Dispose kills the process and deletes the database file.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace ExportImportTool.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in on a new database made from SvdsDB2.sql, on the port of the ConnectionString setting.
    /// </summary>
    public sealed class DatabaseFixture : IDisposable
    {
        public static readonly string Root = FindRoot();
        private readonly Process server;
        /// <summary>
        /// A new GUID per fixture keeps separate runs from sharing or overwriting a database file.
        /// </summary>
        private readonly string databaseFile = Path.Combine(Path.GetTempPath(), "SvdsDB2-tests-" + Guid.NewGuid().ToString("N") + ".db");

        public DatabaseFixture()
        {
            // Only builds under a net10.0 folder qualify, and the most recently written one wins.
            // First throws when no build exists.
            string serverDll = Directory.GetFiles(Path.Combine(Root, "stubs", "SqlServer", "bin"), "SqlServer.dll", SearchOption.AllDirectories)
                .Where(path => path.Contains("net10.0")).OrderByDescending(System.IO.File.GetLastWriteTime).First();
            // DataSource is taken as host,port; for example host,1500 gives "1500". A DataSource
            // without a comma makes the index throw.
            string port = new SqlConnectionStringBuilder(Database.CreateConnection().ConnectionString).DataSource.Split(',')[1];
            server = Process.Start(new ProcessStartInfo("dotnet", string.Format("\"{0}\" {1} \"{2}\" \"{3}\"", serverDll, port, databaseFile,
                Path.Combine(Root, "002_ExportImportTool", "src", "ExportImportTool", "SvdsDB2.sql"))) { UseShellExecute = false });

            // Polls every 200 ms. The filter lets attempts 0 to 99 retry, so after about 20 s of
            // waiting the next failure escapes as a SocketException.
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", int.Parse(port))) break;
                }
                catch (SocketException) when (attempt < 100)
                {
                    Thread.Sleep(200);
                }
            }
        }

        private static string FindRoot()
        {
            // Walks up from the test binary folder until a child folder named stubs exists. If
            // none does, GetDirectoryName reaches null and Path.Combine throws.
            string directory = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(directory, "stubs"))) directory = Path.GetDirectoryName(directory);
            return directory;
        }

        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
            System.IO.File.Delete(databaseFile);
        }
    }

    /// <summary>
    /// Test classes marked with this collection share one fixture instance, and xUnit runs them one
    /// after another rather than in parallel.
    /// </summary>
    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }
}
