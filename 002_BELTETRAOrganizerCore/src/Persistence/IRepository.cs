/*
 * The non-generic IRepository covers Guid-keyed existence, deletion and counting.
 * IRepository<TModel> adds reads, create, delete, save and refresh of models.
 */
using System;
using System.Collections.Generic;
using BELTETRA.Organizer.Core.Query;
using BELTETRA.Organizer.Core;

namespace BELTETRA.Organizer.Core.Persistence
{
    public interface IRepository
    {
        bool Exists(Guid id);
        void DeleteById(Guid id);
        int GetTotalCount();
    }

    public interface IRepository<TModel> : IRepository
    {
        TModel GetById(Guid id);
        IList<TModel> GetAll();
        TModel GetFirst();

        void Create(TModel model);
        void Delete(TModel model);
        void Save(TModel model);
        void Refresh(TModel model);

    }
}
