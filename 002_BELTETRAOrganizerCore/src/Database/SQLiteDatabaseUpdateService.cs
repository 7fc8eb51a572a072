/*
 * Brings a SQLite schema up to date by running numbered upgrade scripts and recording the reached
 * version in a DBVersion table. The script at index i moves the schema from version i to i+1.
 * UpdateSchema creates that table on first use and compares the newest recorded version with the
 * script count. InternalUpdateSchema runs the pending scripts and the version insert in one
 * transaction, so a failure keeps neither.
 */
using System.Collections.Generic;
using System.Data;
using BELTETRA.Core;
using static BELTETRA.Core.Check;
using log4net;

namespace BELTETRA.Organizer.Core.Database {
    public class SQLiteDatabaseUpdateService : IDatabaseUpdateService {
        private static readonly ILog log = LogManager.GetLogger(typeof(SQLiteDatabaseUpdateService));
        private IDbConnection dbConnection;
        private IEnvironment environment;

        public SQLiteDatabaseUpdateService(IDbConnection dbConnection, IEnvironment environment) {
            Require.IsNotNull(dbConnection, "dbConnection");
            Require.IsNotNull(environment, "environment");

            this.environment = environment;
            this.dbConnection = dbConnection;
        }

        /// <summary>
        /// Returns the version of the most recently created row. On an empty table ExecuteScalar
        /// yields null and Convert.ToInt32 turns it into 0, so a fresh database reads as version 0.
        /// </summary>
        public int ReadVersion() {
            using(IDbCommand command = dbConnection.CreateCommand())
            {
                command.CommandText = "SELECT Version FROM DBVersion ORDER BY Created DESC LIMIT 1";
                return System.Convert.ToInt32(command.ExecuteScalar());
            }
        }

        internal void CreateVersionTable() {
            // Throws if DBVersion already exists, so callers check VersionTableExists first, as
            // UpdateSchema does.
            Require.IsFalse(VersionTableExists(), "The version table already exists.");

            using(IDbTransaction transaction = dbConnection.BeginTransaction()) {
                using(IDbCommand command = dbConnection.CreateCommand()) {
                    // Version is the primary key, so each version number can be recorded only
                    // once.
                    command.CommandText = @"CREATE TABLE [DBVersion] (" +
                                           "[Version] int PRIMARY KEY NOT NULL," +
                                           "[Created] datetime NOT NULL);";
                    command.ExecuteScalar();
                }

                transaction.Commit();
            }
        }

        internal bool VersionTableExists() {
            using(IDbCommand command = dbConnection.CreateCommand()) {
                command.CommandText = @"SELECT COUNT(*) FROM sqlite_master WHERE type='table' and name = 'DBVersion'";
                return System.Convert.ToInt32(command.ExecuteScalar()) > 0;
            }
        }

        public int UpdateSchema(IList<string> scripts) {
            log.Info("Checking database schema version");
            if (!VersionTableExists()) {
                log.Info("Creating version table");
                CreateVersionTable();
            }

            int oldVersion = ReadVersion();

            // More recorded versions than scripts means a build with more scripts upgraded this
            // database; nothing is run.
            if (oldVersion > scripts.Count) {
                throw new DatabaseUpdateException("Database is newer than expected. Please use the latest program version.");
            }

            log.Info("Current database schema version: " + oldVersion);
            
            if (oldVersion == scripts.Count) {
                log.Info("Database schema is up to date");
            }
            else {
                log.Info("Updating database schema");
                InternalUpdateSchema(scripts);
                log.Info("New database schema version: " + scripts.Count);
            }
            // The script count is the schema version after a successful call, whether or not any
            // script ran.
            return scripts.Count;
        }

        protected void InternalUpdateSchema(IList<string> scripts) {
            using(IDbTransaction transaction = dbConnection.BeginTransaction()) {
                int current = 0;

                try {
                    // Example: at version 2 with five scripts, the loop runs scripts[2],
                    // scripts[3] and scripts[4], then records version 5.
                    int startFromVersion = ReadVersion();

                    using(IDbCommand command = dbConnection.CreateCommand()) {
                        for(current = startFromVersion; current < scripts.Count; current++) {
                            command.CommandText = scripts[current];
                            command.ExecuteNonQuery();
                        }
                    }

                    // Only the final version gets a row, not one row per script.
                    UpdateVersion(scripts.Count);
                    transaction.Commit();
                }
                catch (System.Exception exception) {
                    // current is the index of the failing script, so a failure in scripts[3]
                    // reports version 4.
                    string message = string.Format("Exception updating to version {0}. See inner exception for details.", current + 1);
                    log.Error(message, exception);
                    // Rolling back undoes every script this call ran, leaving the database at its
                    // starting version.
                    transaction.Rollback();
                    throw new DatabaseUpdateException(message, exception);
                }
            }
        }

        /// <summary>
        /// The row is stamped with environment.Now, and ReadVersion picks the newest row by that
        /// Created value, not by Version.
        /// </summary>
        protected void UpdateVersion(int newVersion) {
            using(IDbCommand command = dbConnection.CreateCommand()) {
                command.CommandText = "INSERT INTO DBVersion (Version, Created) VALUES (@VERSION, @CREATED)";
                CreateParameter(command, "@VERSION", newVersion);
                CreateParameter(command, "@CREATED", environment.Now);
                command.ExecuteNonQuery();
            }
        }

        private void CreateParameter(IDbCommand command, string name, object value) {
            IDbDataParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value;
            command.Parameters.Add(parameter);
        }
    }
}
