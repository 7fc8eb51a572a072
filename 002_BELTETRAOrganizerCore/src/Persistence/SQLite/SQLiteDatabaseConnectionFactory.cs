/*
 * Creates and opens a new SQLite connection to one database file on each call, and the caller owns
 * and closes it. Before opening, it creates the file's directory and an empty file if either is
 * missing.
 */
using System.Data.SQLite;
using System.IO;
using BELTETRA.Core;

namespace BELTETRA.Organizer.Core.Persistence.SQLite
{
	public class SQLiteDatabaseConnectionFactory : IDatabaseConnectionFactory<SQLiteConnection>
	{
		private  string databasePath;

		public SQLiteDatabaseConnectionFactory(string databasePath)
		{
			Check.Require.IsNotNullOrEmpty(databasePath, "databasePath");
			this.databasePath = databasePath;
		}

		public SQLiteConnection GetOpenConnection()
		{
			EnsureDatabaseFileExists();
			SQLiteConnection connection = new SQLiteConnection(@"Data Source=" + databasePath);
			connection.Open();

			return connection;
		}

		private void EnsureDatabaseFileExists()
		{
			// The lock is on the type, so the existence checks of every instance in the process
			// are serialized.
			lock (typeof(SQLiteDatabaseConnectionFactory))
			{
				// GetFullPath comes first because a bare file name has an empty directory name,
				// and CreateDirectory rejects that.
				string directoryName = Path.GetDirectoryName(Path.GetFullPath(databasePath));
				if (!Directory.Exists(directoryName))
				{
					Directory.CreateDirectory(directoryName);
				}

				if (!File.Exists(databasePath))
				{
					// File.Create returns an open stream, and closing it releases the file so
					// SQLite can open it.
					File.Create(databasePath).Close();
				}
			}
		}
	}
}
