/*
 * End-to-end tests of export and import against the fixture's database. Each test starts from
 * emptied tables and storage and seeds rows with raw SQL. It exports into its own temp work
 * folder, then usually empties the database again before reading the file back with
 * ImportDatabaseCommand. The ids dictionary keeps the original database ids by login, path,
 * storage or category key, so assertions can compare them with the ids rows get after import. The
 * database, the default storage folder and the static user-mapping callback are shared between
 * tests, so the constructor resets them.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ExportImportTool.Synchronization;
using ExportImportTool.Tables;
using ExportImportTool.Tables.Entities;
using ExportImportTool.Tables.Mappings;
using Xunit;

namespace ExportImportTool.Tests
{
    [Collection("Database")]
    public class ExportImportTests : IDisposable
    {
        private static readonly string[] tables = { "storages", "users", "categories", "cameras", "files", "fsengine_files", "fileCategories", "masterlog", "cloudAccount", "userQuestions" };
        private readonly string work = Path.Combine(Path.GetTempPath(), "ExportImportTool-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Imported videos are copied under the configured default storage; the full path lets
        /// tests delete it and build expected file paths.
        /// </summary>
        private readonly string storage = Path.GetFullPath(ServerSettings.GetDefaultStoragePath());
        private readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        public ExportImportTests()
        {
            ClearDatabase();
            // The callback is static and survives from one test to the next. Clearing it means an
            // import only sees a callback the current test passes.
            UsersTable.AskToMapUserCallback = null;
        }

        public void Dispose()
        {
            if (Directory.Exists(work)) Directory.Delete(work, true);
        }

        #region Helpers

        private static object Sql(string sql, params object[] values)
        {
            using (SqlConnection connection = Database.CreateConnection())
            using (SqlCommand command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = sql;
                for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
                return command.ExecuteScalar();
            }
        }

        private void ClearDatabase()
        {
            // Deleting the storage folder as well means file checks only see what the current
            // import copied.
            foreach (string table in tables) Sql(string.Format("DELETE FROM [{0}]", table));
            if (Directory.Exists(storage)) Directory.Delete(storage, true);
        }

        private int AddUser(string login, bool canUpload = false)
        {
            // Keeps the new id under the login. The stored name is the login in upper case and the
            // badge is "B-" plus the login, so alice gives ALICE and B-alice.
            return ids[login] = (int)Sql("INSERT INTO [users] (role, login, password, name, badgeNumber, canUploadFromComputer) OUTPUT INSERTED.userId VALUES (1, @p0, 'secret', @p1, @p2, @p3)",
                login, login.ToUpper(), "B-" + login, canUpload);
        }

        private int AddFile(string path, string owner, DateTime created, string category)
        {
            // Every file is placed in the local storage and its fileName is the path's last
            // segment plus .avi, so a path ending in video1 gives video1.avi.
            int fileId = (int)Sql("INSERT INTO [files] (storageId, ownerId, creationDate, signature, fileName, comments, caseNumber, status, cameraSerialNumber) OUTPUT INSERTED.fileId VALUES (@p0, @p1, @p2, @p3, @p4, 'comment', 'C-1', 2, 'CAM-1')",
                ids["local"], ids[owner], created, new byte[] { 0xAB, 0x01 }, Path.GetFileName(path) + ".avi");
            // fsengine_files holds the relative path; tests later join on it to find a file whose
            // id changed on import.
            Sql("INSERT INTO [fsengine_files] (fileId, fileName) VALUES (@p0, @p1)", fileId, path);
            if (category != null) Sql("INSERT INTO [fileCategories] (fileId, categoryId) VALUES (@p0, @p1)", fileId, ids[category]);
            // A short text file stands in the video's place under the local storage folder, so
            // export has a file to copy and import has content to compare.
            string video = Path.Combine(work, "videos", path);
            Directory.CreateDirectory(Path.GetDirectoryName(video));
            System.IO.File.WriteAllText(video, "video of " + path);
            return ids[path] = fileId;
        }

        private void AddEvent(string owner, DateTime timestamp, string fileName)
        {
            // The second field of the message is the owner's id, which import has to rewrite to
            // the owner's new id.
            Sql("INSERT INTO [masterlog] (severity, sourceName, timestamp, eventMessage) VALUES (1, 'web', @p0, @p1)",
                timestamp, string.Format("Play;{0};{1};watched", ids[owner], fileName));
        }

        // Two of every entity, the files' videos in a local storage.
        private void Seed()
        {
            // The local storage's name is the work videos folder, the same place AddFile writes
            // its files.
            ids["local"] = (int)Sql("INSERT INTO [storages] (storageName, isStorageLocal) OUTPUT INSERTED.storageId VALUES (@p0, 1)", Path.Combine(work, "videos"));
            ids["remote"] = (int)Sql("INSERT INTO [storages] (storageName, isStorageLocal) OUTPUT INSERTED.storageId VALUES ('//nas/videos', 0)");
            AddUser("alice", true);
            AddUser("bob");
            ids["Traffic"] = (int)Sql("INSERT INTO [categories] (categoryName, retentionPeriod) OUTPUT INSERTED.categoryId VALUES ('Traffic', 30)");
            ids["Patrol"] = (int)Sql("INSERT INTO [categories] (categoryName, retentionPeriod) OUTPUT INSERTED.categoryId VALUES ('Patrol', 60)");
            Sql("INSERT INTO [cameras] (serialNo, ownerId, publicKey, password) VALUES ('CAM-1', @p0, @p1, 'pw1')", ids["alice"], new byte[] { 0x01, 0x02, 0xA0 });
            Sql("INSERT INTO [cameras] (serialNo, ownerId, publicKey, password) VALUES ('CAM-2', @p0, @p1, 'pw2')", ids["bob"], new byte[] { 0x03 });
            // The two files fall in different months so a date filter can separate them, and only
            // the first has a category.
            AddFile("2026/01/video1", "alice", new DateTime(2026, 1, 5, 10, 0, 0), "Traffic");
            AddFile("2026/02/video2", "bob", new DateTime(2026, 2, 10, 12, 30, 0), null);
            AddEvent("alice", new DateTime(2026, 1, 5, 10, 5, 0), "video1.avi");
            AddEvent("bob", new DateTime(2026, 2, 10, 12, 35, 0), "video2.avi");
            Sql("INSERT INTO [cloudAccount] (userToken, accessKeyId, secretAccessKey, bucketPrefix, fullComputerName) VALUES ('token1', 'key1', 'secret1', 'bucket1', 'PC1')");
            Sql("INSERT INTO [cloudAccount] (userToken, accessKeyId, secretAccessKey, bucketPrefix, fullComputerName) VALUES ('token2', 'key2', 'secret2', 'bucket2', 'PC2')");
            Sql("INSERT INTO [userQuestions] (userId, questionId, answer) VALUES (@p0, 1, 'blue')", ids["alice"]);
            Sql("INSERT INTO [userQuestions] (userId, questionId, answer) VALUES (@p0, 2, 'cat')", ids["bob"]);
        }

        private string Export(DateFilter dateFilter = null)
        {
            // Without a filter AllData is true and everything is exported; with one, AllData is
            // false and the filter goes into the settings.
            var settings = new DataflowSettings { FileName = Path.Combine(work, "Export", "SvdsDB2.xml"), AllData = dateFilter == null };
            if (dateFilter != null) settings.DateTimeFilter = dateFilter;
            // Execute runs synchronously; the version test drives ExecuteAsync and waits on its
            // events instead.
            new ExportDatabaseCommand(Database.CreateConnection(), settings).Execute();
            return settings.FileName;
        }

        private static void Import(string fileName, UsersTable.AskToMapUser askToMapUser = null)
        {
            var command = new ImportDatabaseCommand(Database.CreateConnection(), new DataflowSettings { FileName = fileName });
            // A null callback leaves the import with no way to ask about unknown users.
            command.AskToMapUserCallback = askToMapUser;
            command.Execute();
        }

        private static int UserId(string login)
        {
            return (int)Sql("SELECT userId FROM [users] WHERE login=@p0", login);
        }

        private static int FileColumn(string column, string path)
        {
            // The column name is formatted into the SQL and the path is bound as a parameter; the
            // join through fsengine_files finds the file by its path because its id changes on
            // import.
            return (int)Sql(string.Format("SELECT f.[{0}] FROM [files] f JOIN [fsengine_files] fe ON f.fileId = fe.fileId WHERE fe.fileName=@p0", column), path);
        }

        #endregion

        [Fact]
        public void ExportWritesEveryTableAndCopiesTheVideos()
        {
            Seed();

            string fileName = Export();

            XElement root = XDocument.Load(fileName).Root;
            // The export records its own format version, which import later checks.
            Assert.Equal("4.28.0", (string)root.Element("Version"));
            // Each of these tables gets an element holding one child per row, two each after Seed.
            Assert.Equal(new[] { 2, 2, 2, 2, 2, 2, 2, 2 }, new[] { "storages", "users", "categories", "cameras", "files", "masterlog", "cloudAccount", "userQuestions" }
                .Select(table => root.Element(table).Elements().Count()));
            XElement alice = root.Element("users").Elements("User").Single(user => (string)user.Element("login") == "alice");
            Assert.Equal(ids["alice"].ToString(), (string)alice.Attribute("userId"));
            // Booleans are written as True or False text. useADAuth, which AddUser never sets,
            // comes out False.
            Assert.Equal(new[] { "B-alice", "True", "False" }, new[] { "badgeNumber", "canUploadFromComputer", "useADAuth" }.Select(name => (string)alice.Element(name)));
            // Binary columns are written as uppercase hex, so bytes 01 02 A0 give 0102A0.
            Assert.Equal("0102A0", (string)root.Element("cameras").Elements("Camera").First().Element("publicKey"));
            Assert.Equal("Traffic", (string)root.Element("categories").Elements("Category").First().Element("categoryName"));
            XElement video1 = root.Element("files").Elements("File").Single(file => (string)file.Element("filePath") == "2026/01/video1");
            // A file's category is written inline as fileCategory, and dates appear in ISO form
            // without a time zone.
            Assert.Equal(new[] { ids["alice"].ToString(), ids["Traffic"].ToString(), "2026-01-05T10:00:00", "AB01", "True", "2", "CAM-1" },
                new[] { "ownerId", "fileCategory", "creationDate", "signature", "isVideoLocal", "status", "cameraSerialNumber" }.Select(name => (string)video1.Element(name)));
            Assert.Equal(string.Format("Play;{0};video1.avi;watched", ids["alice"]), (string)root.Element("masterlog").Elements("Event").First().Element("eventMessage"));
            // Videos are copied next to the XML into a folder named after the storage id. They
            // keep the relative folders and take the files row's fileName, .avi included.
            Assert.Equal("video of 2026/01/video1", System.IO.File.ReadAllText(Path.Combine(work, "Export", ids["local"].ToString(), "2026", "01", "video1.avi")));
        }

        [Fact]
        public void ImportIntoAnEmptyDatabaseRemapsIdsAndCopiesTheVideos()
        {
            Seed();
            // Seed never sets this column, so the test checks that it also survives the round
            // trip.
            Sql("UPDATE [users] SET resetSecurityQuestions=1 WHERE login='alice'");
            string fileName = Export();
            ClearDatabase();

            Import(fileName);

            int alice = UserId("alice");
            // DELETE keeps identity counters, so reinserted rows get new ids; this makes any
            // missed remapping show up as a mismatch.
            Assert.NotEqual(ids["alice"], alice);
            Assert.True((bool)Sql("SELECT canUploadFromComputer FROM [users] WHERE userId=@p0", alice));
            Assert.True((bool)Sql("SELECT resetSecurityQuestions FROM [users] WHERE userId=@p0", alice));
            Assert.Equal(alice, FileColumn("ownerId", "2026/01/video1"));
            Assert.Equal(UserId("bob"), FileColumn("ownerId", "2026/02/video2"));
            int storageId = FileColumn("storageId", "2026/01/video1");
            Assert.NotEqual(ids["local"], storageId);
            // The storage is recreated with its old name under a new id, and the files point to
            // the new id.
            Assert.Equal(Path.Combine(work, "videos"), Sql("SELECT storageName FROM [storages] WHERE storageId=@p0", storageId));
            Assert.Equal(Sql("SELECT categoryId FROM [categories] WHERE categoryName='Traffic'"),
                Sql("SELECT fc.categoryId FROM [fileCategories] fc JOIN [fsengine_files] fe ON fc.fileId = fe.fileId WHERE fe.fileName='2026/01/video1'"));
            // The user id inside the event message is rewritten to the new id.
            Assert.Equal(string.Format("Play;{0};video1.avi;watched", alice), Sql("SELECT eventMessage FROM [masterlog] WHERE eventMessage LIKE '%video1%'"));
            Assert.Equal(new byte[] { 0x01, 0x02, 0xA0 }, Sql("SELECT publicKey FROM [cameras] WHERE ownerId=@p0", alice));
            // Only one of the two exported cloudAccount rows exists after import.
            Assert.Equal(1, Sql("SELECT COUNT(*) FROM [cloudAccount]"));
            // The imported copy sits under the default storage at the relative path, without the
            // .avi the export copy had.
            Assert.Equal("video of 2026/01/video1", System.IO.File.ReadAllText(Path.Combine(storage, "2026", "01", "video1")));
        }

        [Fact]
        public void ImportDeletesTheCopiedVideoWhenItsFileCannotBeInserted()
        {
            Seed();
            string fileName = Export();
            ClearDatabase();
            // Without fsengine_files every file insert fails partway. The finally block recreates
            // the table even if Import throws, so later tests still have it.
            Sql("DROP TABLE [fsengine_files]");
            try
            {
                Import(fileName);
            }
            finally
            {
                Sql("CREATE TABLE [fsengine_files] ([fileId] int NOT NULL PRIMARY KEY, [fileName] varchar(260) NOT NULL)");
            }

            // There is no catch, so Import must finish without throwing. No files row and no
            // copied video may remain, while the users imported before the files stay.
            Assert.Null(Sql("SELECT fileId FROM [files]"));
            Assert.False(System.IO.File.Exists(Path.Combine(storage, "2026", "01", "video1")));
            Assert.NotNull(Sql("SELECT userId FROM [users] WHERE login='alice'"));
        }

        [Fact]
        public void ImportMapsAnExistingLoginWithoutAskingAndOffersUnknownUsersToTheCallback()
        {
            Seed();
            // This user exists only in the export, so import has to create or map it.
            AddUser("dave");
            string fileName = Export();
            ClearDatabase();
            int alice = AddUser("alice");
            int carol = AddUser("carol");
            var asked = new List<string>();

            Import(fileName, (user, existingUsers) =>
            {
                asked.Add(user.Login);
                // The existing list includes users added to the database before the import began.
                Assert.Contains(existingUsers, existing => existing.UserId == carol);
                if (user.Login != "bob") return false;
                // The callback records the mapping itself before returning true. Insert then skips
                // this user, and later rows that name it take carol's id.
                UsersMapping.Add(user.UserId, carol);
                return true;
            });

            // alice matches an existing login and is mapped without asking; only the unknown
            // logins reach the callback, in export order.
            Assert.Equal(new[] { "bob", "dave" }, asked);
            Assert.Null(Sql("SELECT userId FROM [users] WHERE login='bob'"));
            Assert.Equal(carol, FileColumn("ownerId", "2026/02/video2"));
            Assert.Equal(alice, FileColumn("ownerId", "2026/01/video1"));
            Assert.NotNull(Sql("SELECT userId FROM [users] WHERE login='dave'"));
        }

        [Fact]
        public void ImportRefusesAFileWithAnUnsupportedOrMissingVersion()
        {
            Directory.CreateDirectory(work);
            string fileName = Path.Combine(work, "SvdsDB2.xml");

            System.IO.File.WriteAllText(fileName, "<DalleRex><Version>1.2.3</Version><users /></DalleRex>");
            // An unsupported version is reported as the parsed value on the exception.
            Assert.Equal(new Version(1, 2, 3), Assert.Throws<UnsupportedDatabaseVersionException>(() => Import(fileName)).DatabaseVersion);

            System.IO.File.WriteAllText(fileName, "<DalleRex><users /></DalleRex>");
            // A file with no Version element is refused too, with a null version.
            Assert.Null(Assert.Throws<UnsupportedDatabaseVersionException>(() => Import(fileName)).DatabaseVersion);

            // As the wizard runs it: the error is raised and nothing reports the import as done.
            var command = new ImportDatabaseCommand(Database.CreateConnection(), new DataflowSettings { FileName = fileName });
            var messages = new List<string>();
            Exception error = null;
            var finished = new System.Threading.ManualResetEventSlim();
            command.ProgressChanged += (sender, e) => messages.Add(e.Message);
            command.Finished += (sender, e) => finished.Set();
            command.FinishedWithError += (sender, e) => { error = e.GetException(); finished.Set(); };
            command.ExecuteAsync();
            // The wait is bounded at 30 s, so a hang fails the test instead of blocking it.
            Assert.True(finished.Wait(TimeSpan.FromSeconds(30)));
            Assert.IsType<UnsupportedDatabaseVersionException>(error);
            // The error path must not emit the success message.
            Assert.DoesNotContain("Done!", messages);
        }

        [Fact]
        public void ImportReadsAnExportOfVersion228()
        {
            Directory.CreateDirectory(work);
            string fileName = Path.Combine(work, "SvdsDB2.xml");
            // Written in the older format: ids are attributes, and names such as severety differ
            // from the current columns.
            System.IO.File.WriteAllText(fileName, @"<DalleRex><Version>2.2.8</Version>
                <storages><Storage storageId='3'><storageName>//old/videos</storageName></Storage></storages>
                <users><User userId='7'><role>2</role><login>olduser</login><password>pw</password><name>Old User</name><storageName /><active>True</active><forceToChangePassword>True</forceToChangePassword><allowViewAllVideos>False</allowViewAllVideos></User></users>
                <categories><Category categoryId='4'><categoryName>Old category</categoryName></Category></categories>
                <cameras><Camera cameraId='5'><serialNo>OLD-CAM</serialNo><ownerId>7</ownerId><publicKey>0A0B</publicKey></Camera></cameras>
                <masterlog><Event eventId='5'><severety>2</severety><sourceName>web</sourceName><timestamp>not a date</timestamp><eventMessage>broken</eventMessage></Event>
                <Event eventId='6'><severety>2</severety><sourceName>web</sourceName><timestamp>2015-03-01T08:00:00</timestamp><eventMessage>Login;7;;old</eventMessage></Event></masterlog>
                </DalleRex>");

            // The first event's timestamp cannot be parsed, and it must not stop the rest of the
            // import.
            Import(fileName);

            int user = UserId("olduser");
            Assert.True((bool)Sql("SELECT forceToChangePassword FROM [users] WHERE userId=@p0", user));
            // The camera's owner 7 from the file is remapped to the user's new id.
            Assert.Equal(user, Sql("SELECT ownerId FROM [cameras] WHERE serialNo='OLD-CAM'"));
            Assert.Equal(string.Format("Login;{0};;old", user), Sql("SELECT eventMessage FROM [masterlog] WHERE timestamp=@p0", new DateTime(2015, 3, 1, 8, 0, 0)));
            Assert.NotNull(Sql("SELECT categoryId FROM [categories] WHERE categoryName='Old category'"));
        }

        [Fact]
        public void ExportOfACustomDateRangeHasOnlyTheFilesAndEventsInside()
        {
            Seed();

            // The range covers only the first file's month.
            string fileName = Export(new DateFilter { FromDate = new DateTime(2026, 1, 1), ToDate = new DateTime(2026, 1, 31) });

            XElement root = XDocument.Load(fileName).Root;
            Assert.Equal(new[] { "2026/01/video1" }, root.Element("files").Elements("File").Select(file => (string)file.Element("filePath")));
            Assert.Equal(new[] { "video1.avi" }, root.Element("masterlog").Elements("Event").Select(e => ((string)e.Element("eventMessage")).Split(';')[2]));
            // Users are not limited by the date filter; both are still exported.
            Assert.Equal(2, root.Element("users").Elements("User").Count());
        }
    }
}
