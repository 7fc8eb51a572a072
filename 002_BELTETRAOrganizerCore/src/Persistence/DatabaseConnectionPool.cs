/*
 * Hands out open database connections, one per thread, and wraps a factory that creates new ones.
 * Each thread keeps its connection in a cache until the thread dies. The next GetOpenConnection
 * call then moves those connections into a pool, keeping at most MaxConnections of them and
 * closing and disposing the rest. Threads without a connection reuse pooled ones. All access to
 * the cache and the pool happens under a lock on the instance.
 */
using System.Collections.Generic;
using System.Data;
using System.Threading;
using BELTETRA.Core;
using BELTETRA.Organizer.Core.InversionOfControl;

namespace BELTETRA.Organizer.Core.Persistence
{
	public class DatabaseConnectionPool<TConnection> : IDatabaseConnectionFactory<TConnection>
		where TConnection : IDbConnection
	{
		private IDatabaseConnectionFactory<TConnection> connectionFactory;
		/// <summary>
		/// Maps each thread to the connection it is currently using.
		/// </summary>
		private IDictionary<Thread, TConnection> connectionCache = new Dictionary<Thread, TConnection>();
		private IList<TConnection> connectionPool = new List<TConnection>();

		public DatabaseConnectionPool(IDatabaseConnectionFactory<TConnection> connectionFactory)
		{
			Check.Require.IsNotNull (connectionFactory, "connectionFactory");

			this.connectionFactory = connectionFactory;

			// With the default of 5, a connection freed by a dead thread while five connections
			// already sit in the pool is closed and disposed.
			MaxConnections = 5;
		}

		public int MaxConnections { get; set; }

		public TConnection GetOpenConnection ()
		{
			lock (this)
			{
				CleanupCache ();

				TConnection connection;
				// A thread that already holds a connection keeps it. A pooled connection goes only
				// to a thread without one, and otherwise InternalCreateConnection creates the
				// connection or returns the cached one.
				if (HasPooledConnection () && !connectionCache.ContainsKey (Thread.CurrentThread))
				{
					connection = connectionCache [Thread.CurrentThread] = GetConnectionFromPool ();
				}
				else
				{
					connection = InternalCreateConnection ();
				}

				// A connection whose state is not Open, such as one taken from the pool, is opened
				// again before it is returned.
				return OpenIfClosed (connection);
			}
		}

		private bool HasPooledConnection()
		{
			return connectionPool.Count > 0;
		}

		private TConnection OpenIfClosed(TConnection connection)
		{
			if (connection.State != ConnectionState.Open)
			{
				connection.Open ();
			}

			return connection;
		}

		private TConnection GetConnectionFromPool ()
		{
			Check.Require.CollectionNotNullOrEmpty (connectionPool, "connectionPool");

			TConnection connection = connectionPool [0];
			// Taking from the front reuses the connection that has been in the pool longest.
			connectionPool.RemoveAt (0);

			return connection;
		}

		private void CleanupCache ()
		{
			foreach (Thread thread in new List<Thread> (connectionCache.Keys))
			{
				if (!thread.IsAlive)
				{
					AddConnectionToPool (connectionCache [thread]);
					connectionCache.Remove (thread);
				}
			}
		}

		protected TConnection InternalCreateConnection()
		{
			// Locks the same object as GetOpenConnection, and C# locks are reentrant, so the call
			// from there does not block.
			lock (this)
			{
				Thread currentThread = Thread.CurrentThread;
				if (!connectionCache.ContainsKey (currentThread))
				{
					connectionCache [currentThread] = connectionFactory.GetOpenConnection ();
				}

				return connectionCache [currentThread];
			}
		}

		private void AddConnectionToPool(TConnection connection)
		{
			if (connectionPool.Count >= MaxConnections)
			{
				if (connection.State != ConnectionState.Closed)
				{
					connection.Close ();
				}
				connection.Dispose ();

				return;
			}

			connectionPool.Add (connection);
		}
	}
}
