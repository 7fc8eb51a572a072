/*
 * Supplies typed repositories and, for any class entity type, a queryable search repository.
 */
namespace BELTETRA.Organizer.Core.Persistence
{
    public interface IRepositoryFactory
    {
        TRepository GetRepository<TRepository>() where TRepository : IRepository;
        ISearchRepository<TEntity> GetSearchRepository<TEntity>() where TEntity : class;
    }
}
