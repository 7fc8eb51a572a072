/*
 * A disposable scope over persistence work, named by Context, that hands out repositories, runs
 * raw SQL command text and is committed through Commit.
 */
using System;
using System.Linq.Expressions;
using BELTETRA.Organizer.Core.Query;

namespace BELTETRA.Organizer.Core.Persistence
{
    public interface IUnitOfWork : IDisposable
    {
        string Context { get; }

        TRepository GetRepository<TRepository>() where TRepository : IRepository;
        ISearchRepository<TEntity> GetSearchRepository<TEntity>() where TEntity : class;
        void ExecuteDirectSql(string command);
        void Commit();

    }
}
