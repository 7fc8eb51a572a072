/*
 * Base for unit-of-work factories that hand out open connections from a connection factory. Each
 * distinct connection is remembered so that Dispose can close and dispose them all. Subclasses
 * supply CreateUnitOfWork and the container setup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BELTETRA.Core;
using BELTETRA.Organizer.Core.InversionOfControl;

namespace BELTETRA.Organizer.Core.Persistence
{
	public abstract class UnitOfWorkFactory<TConnection> : IUnitOfWorkFactory, IDisposable
		where TConnection : IDbConnection
	{
		private IList<TConnection> connections = new List<TConnection>();
		protected IDatabaseConnectionFactory<TConnection> connectionFactory;

		public UnitOfWorkFactory(IDatabaseConnectionFactory<TConnection> connectionFactory)
		{
			Check.Require.IsNotNull(connectionFactory, "connectionFactory");
			this.connectionFactory = connectionFactory;
		}

		public abstract IUnitOfWork CreateUnitOfWork();
		public abstract void ConfigureContainer(IIocContainer container);

		public virtual void Dispose()
		{
			foreach (TConnection connection in connections)
			{
				if (connection.State != ConnectionState.Closed)
				{
					connection.Close();
				}
				connection.Dispose();
			}
		}

		public IDbConnection GetConnection()
		{
			// Serializes the calls to the factory and the updates to the shared connections list.
			lock (this)
			{
				TConnection connection = connectionFactory.GetOpenConnection();
				Check.Require.IsTrue(connection.State == ConnectionState.Open, "connection must be open");

				// Contains keeps an instance that the factory hands out more than once from being
				// listed twice.
				if (!connections.Contains(connection))
				{
					connections.Add(connection);
				}

				return connection;
			}
		}
	}
}
