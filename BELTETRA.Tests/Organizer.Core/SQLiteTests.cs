/*
 * Tests the SQLite persistence layer on temporary files. The repository factory creates a database
 * by copying a template file and can restore the template over it. Its connection factory pools
 * open connections per thread and hands a finished thread's connection to the next thread. The
 * update service applies an ordered list of embedded schema scripts and records the schema
 * version. It skips scripts that were already applied, rejects a shorter list, and rolls back a
 * failing update.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using BELTETRA.Organizer.Core;
using BELTETRA.Organizer.Core.Database;
using BELTETRA.Organizer.Core.Persistence;
using BELTETRA.Organizer.Core.Persistence.SQLite;
using Xunit;

namespace BELTETRA.Tests.OrganizerCore
{
    public class SQLiteTests
    {
        private class Clock : IEnvironment
        {
            private DateTime now = new DateTime(2020, 1, 1);
            /// <summary>
            /// Each read moves the clock one minute forward, so no two timestamps from the update
            /// service are equal.
            /// </summary>
            public DateTime Now { get { return now = now.AddMinutes(1); } }
        }

        private static object Scalar(IDbConnection connection, string sql)
        {
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                return command.ExecuteScalar();
            }
        }

        private static string TempDir()
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        }

        /// <summary>
        /// Runs func on a fresh thread and waits for it, so per-thread pool behaviour can be
        /// checked in sequence.
        /// </summary>
        private static T OnNewThread<T>(Func<T> func)
        {
            T result = default(T);
            var thread = new Thread(() => result = func());
            thread.Start();
            thread.Join();
            return result;
        }

        [Fact]
        public void RepositoryFactoryCopiesTemplateRestoresItAndPoolsConnections()
        {
            string dir = TempDir(), location = Path.Combine(dir, "show"), template = Path.Combine(dir, "template.db3");
            Directory.CreateDirectory(dir);
            using (var connection = new SQLiteConnection("Data Source=" + template))
            {
                connection.Open();
                Scalar(connection, "CREATE TABLE Note (Text text)");
            }

            var factory = new SQLiteDatabaseRepositoryFactory("show.db3", template);
            IDatabaseConnectionFactory<SQLiteConnection> pool = factory.CreateConnectionFactory(location);
            SQLiteConnection open = pool.GetOpenConnection();
            // Within one thread the pool returns the same open connection.
            Assert.Same(open, pool.GetOpenConnection());
            Scalar(open, "INSERT INTO Note VALUES ('kept')");
            using (SQLiteConnection again = factory.CreateConnectionFactory(location).GetOpenConnection())
            {
                // A second factory for the same location opens the same file and so sees the row
                // written through the first pool.
                Assert.Equal(1L, Scalar(again, "SELECT COUNT(*) FROM Note"));
            }

            // Closed connections are reopened; a restored file is the bare template again.
            open.Close();
            factory.RestoreOriginalRepository(location);
            Assert.Same(open, pool.GetOpenConnection());
            // The reopened connection finds no rows, because the restored file is a fresh copy of
            // the template.
            Assert.Equal(0L, Scalar(open, "SELECT COUNT(*) FROM Note"));
            open.Close();

            // A finished thread's connection goes back to the pool and stays with the next thread.
            SQLiteConnection first = OnNewThread(() => pool.GetOpenConnection());
            SQLiteConnection[] twice = OnNewThread(() => new[] { pool.GetOpenConnection(), pool.GetOpenConnection() });
            Assert.Same(first, twice[0]);
            Assert.Same(first, twice[1]);
            // A third thread also gets the same connection, since each earlier thread had finished
            // before it started.
            Assert.Same(first, OnNewThread(() => pool.GetOpenConnection()));
            first.Close();

            // A bare file name lies in the current directory.
            string bare = Guid.NewGuid() + ".db3";
            new SQLiteDatabaseConnectionFactory(bare).GetOpenConnection().Close();
            Assert.True(File.Exists(bare));
            File.Delete(bare);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void UpdatesSchemaWithEmbeddedScripts()
        {
            IList<string> scripts = new EmbeddedScriptExtractor(GetType().Assembly).LoadScripts("v_");
            // Loading with the v_ argument yields two scripts from the test assembly, and the
            // first one creates the Photo table.
            Assert.Equal(2, scripts.Count);
            Assert.Contains("CREATE TABLE Photo", scripts[0]);
            string dir = TempDir();
            using (SQLiteConnection connection = new SQLiteDatabaseConnectionFactory(Path.Combine(dir, "a.db3")).GetOpenConnection())
            {
                var service = new SQLiteDatabaseUpdateService(connection, new Clock());
                // UpdateSchema returns the resulting version: one script gives 1, the full list
                // gives 2, and running the full list again changes nothing.
                Assert.Equal(1, service.UpdateSchema(scripts.Take(1).ToList()));
                Assert.Equal(1, service.ReadVersion());
                Assert.Equal(2, service.UpdateSchema(scripts));
                Assert.Equal(2, service.UpdateSchema(scripts));
                Assert.Equal(2, service.ReadVersion());
                Scalar(connection, "INSERT INTO Photo (Id, Title) VALUES (1, 'Beach')");

                // A script list shorter than the stored version is rejected.
                Assert.Throws<DatabaseUpdateException>(() => service.UpdateSchema(scripts.Take(1).ToList()));
                var broken = scripts.Concat(new[] { "CREATE TABLE Album (Id int)", "NOT SQL" }).ToList();
                // With two applied scripts plus two new ones, the failing "NOT SQL" is the fourth,
                // so the message names version 4. The third script's Album table is rolled back
                // along with it.
                Assert.Contains("version 4", Assert.Throws<DatabaseUpdateException>(() => service.UpdateSchema(broken)).Message);
                Assert.Equal(2, service.ReadVersion());
                Assert.Equal(0L, Scalar(connection, "SELECT COUNT(*) FROM sqlite_master WHERE name = 'Album'"));
            }

            using (SQLiteConnection connection = new SQLiteDatabaseConnectionFactory(Path.Combine(dir, "b.db3")).GetOpenConnection())
            {
                var service = new SQLiteDatabaseUpdateService(connection, new Clock());
                // A fresh file runs both scripts in one call and ends at version 2.
                Assert.Equal(2, service.UpdateSchema(scripts));
                Assert.Equal(2, service.ReadVersion());
                Assert.Equal(0L, Scalar(connection, "SELECT COUNT(*) FROM Photo WHERE Title IS NULL"));
            }
            Directory.Delete(dir, true);
        }
    }
}
