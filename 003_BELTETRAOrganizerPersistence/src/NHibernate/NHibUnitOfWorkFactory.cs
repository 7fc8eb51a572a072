/*
 * Builds one NHibernate session factory at construction and creates units of work on SQLite
 * connections supplied by the base class. Each unit of work gets a child of the global container,
 * a new session on such a connection, container registrations for that session, and is then
 * resolved from that child container.
 */
using System.Data.SQLite;

using static BELTETRA.Core.Check;

using BELTETRA.Organizer.Core.InversionOfControl;
using BELTETRA.Organizer.Core.Persistence;
using NHibernate;

namespace BELTETRA.Organizer.Persistence.NHibernate
{
	public class NHibUnitOfWorkFactory : UnitOfWorkFactory<SQLiteConnection>
	{
		private ISessionFactory sessionFactory;
		private IContainerConfigurator containerConfigurator;

		public NHibUnitOfWorkFactory(IDatabaseConnectionFactory<SQLiteConnection> connectionFactory, INHibConfigurator configurator, IContainerConfigurator containerConfigurator)
			: base(connectionFactory)
		{
			Require.IsNotNull(containerConfigurator, "containerConfigurator");
			// Built once here and shared by every session this factory opens.
			sessionFactory = configurator.CreateConfiguration().BuildSessionFactory();
			this.containerConfigurator = containerConfigurator; 
		}

		protected ISession CreateSession()
		{
			// Opening the session on a supplied connection makes NHibernate use that connection
			// instead of opening its own.
			return sessionFactory.OpenSession((System.Data.Common.DbConnection)GetConnection());
		}

		public override IUnitOfWork CreateUnitOfWork()
		{
			IIocContainer container = Ioc.Container.CreateChildContainer();
			ISession session = CreateSession();
			containerConfigurator.Configure(container, session); 
			// Resolution must come after Configure, since the unit of work depends on the session
			// registered there.
			return container.Resolve<IUnitOfWork>();
		}

		public override void ConfigureContainer(IIocContainer container)
		{
			// Opens a new session on every call and registers it into the given container.
			containerConfigurator.Configure(container, CreateSession());
		}
	}
}
