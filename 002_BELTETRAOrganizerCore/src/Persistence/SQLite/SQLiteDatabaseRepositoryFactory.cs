/*
 * Places a database file named repositoryFilename in a given directory by copying a template, and
 * hands out pooled connection factories for that file. CreateConnectionFactory copies the template
 * only when the file is missing, while RestoreOriginalRepository copies it over an existing file
 * every time.
 */
using System.IO;
using BELTETRA.Core;
using System.Data.SQLite;

namespace BELTETRA.Organizer.Core.Persistence.SQLite
{
	public class SQLiteDatabaseRepositoryFactory
	{
		private string repositoryFilename;
		private string repositoryTemplatePath;

		public SQLiteDatabaseRepositoryFactory(string repositoryFilename, string repositoryTemplatePath)
		{
			Check.Require.IsNotNullOrEmpty(repositoryFilename, "repositoryFilename");
			Check.Require.IsNotNullOrEmpty(repositoryTemplatePath, "repositoryTemplatePath");

			this.repositoryFilename = repositoryFilename;
			this.repositoryTemplatePath = repositoryTemplatePath;
		}

		public void RestoreOriginalRepository(string location)
		{
			string repositoryPath = Path.Combine(location, repositoryFilename);
			// Replaces the existing database with the template, so its data is lost. The location
			// directory must already exist, or File.Copy throws.
			CreateRepository(repositoryPath);
		}

		public IDatabaseConnectionFactory<SQLiteConnection> CreateConnectionFactory(string location)
		{
			string repositoryPath = Path.Combine(location, repositoryFilename);
			if (!Directory.Exists(location))
			{
				Directory.CreateDirectory(location);
			}

			if (!File.Exists(repositoryPath))
			{
				CreateRepository(repositoryPath);
			}

			SQLiteDatabaseConnectionFactory innerConnectionFactory = new SQLiteDatabaseConnectionFactory(repositoryPath);
			return new DatabaseConnectionPool<SQLiteConnection>(innerConnectionFactory);
		}

		private void CreateRepository(string repositoryFilePath)
		{
			File.Copy(this.repositoryTemplatePath, repositoryFilePath, true);
			// Postcondition: the copied file must exist at the target path.
			Check.Ensure.FileExists(repositoryFilePath);
		}
	}
}
