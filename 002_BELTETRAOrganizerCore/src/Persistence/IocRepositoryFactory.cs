/*
 * Supplies repositories by resolving them from an IoC container. Each repository type, and each
 * search repository for an entity type, must be resolvable by that container.
 */
using BELTETRA.Core;
using BELTETRA.Organizer.Core.InversionOfControl;

namespace BELTETRA.Organizer.Core.Persistence
{
	public class IocRepositoryFactory : IRepositoryFactory
	{
		private IIocContainer container;

		public IocRepositoryFactory (IIocContainer container)
		{
			Check.Require.IsNotNull (container, "container");

			this.container = container;
		}

		public TRepository GetRepository<TRepository> () where TRepository : IRepository
		{
			return container.Resolve<TRepository>();
		}

		public ISearchRepository<TEntity> GetSearchRepository<TEntity> ()
			where TEntity : class
		{
			return container.Resolve<ISearchRepository<TEntity>>();
		}
	}
}
