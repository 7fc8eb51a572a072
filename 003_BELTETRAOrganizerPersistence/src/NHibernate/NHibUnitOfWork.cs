/*
 * Wraps one NHibernate session as a unit of work: it hands out repositories from the injected
 * factory, commits through the session, runs raw SQL on the session's connection, and disposes the
 * session once.
 */
using System.Data;

using static BELTETRA.Core.Check;
using BELTETRA.Organizer.Core.Persistence;

using global::NHibernate;

namespace BELTETRA.Organizer.Persistence.NHibernate
{
	public class NHibUnitOfWork : IUnitOfWork
	{
		/// <summary>
		/// current session
		/// </summary>
		ISession session;

		IRepositoryFactory repositoryFactory;

		/// <summary>
		/// is this instance in disposed state
		/// </summary>
		bool disposed;

		public NHibUnitOfWork(
			ISession session,
			IRepositoryFactory repositoryFactory
		)
		{
			Require.IsNotNull(session, "session");
			Require.IsNotNull(repositoryFactory, "repositoryFactory");

			this.session = session;
			// Every instance starts in the "Default" context; only derived classes can change it.
			Context = "Default";
			this.repositoryFactory = repositoryFactory;
		}

		public TRepository GetRepository<TRepository>() where TRepository : IRepository
		{
			return repositoryFactory.GetRepository<TRepository>();
		}

		public ISearchRepository<TEntity> GetSearchRepository<TEntity>() where TEntity : class
		{
			return repositoryFactory.GetSearchRepository<TEntity>();
		}

		public void Commit()
		{
			// A transaction is opened and committed at once, so pending session changes are
			// flushed and committed together inside it.
			session.BeginTransaction();
			session.Transaction.Commit();
		}

		#region IDisposable Members

		/// <summary>
		/// dispose of this unit of work
		/// </summary>
		public void Dispose()
		{
			if (!disposed)
			{
				// The flag is set first, so a second Dispose call does nothing even if the
				// disposal below throws.
				disposed = true;
				session.Transaction.Dispose();
				session.Dispose();
			}
		}

		#endregion

		public string Context { get; protected set; }

		public void ExecuteDirectSql(string command)
		{
			// Uses the session's own connection, so the SQL runs against the same database the
			// session works on.
			using (IDbCommand dbCommand = session.Connection.CreateCommand())
			{
				dbCommand.CommandText = command;
				dbCommand.ExecuteNonQuery();
			}
		}
	}
}
