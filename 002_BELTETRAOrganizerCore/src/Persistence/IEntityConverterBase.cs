/*
 * Converts between persistence Entity objects and ModelBase models in both directions, one at a
 * time or for sequences and lists. CreateModel and CreateEntity build a new object from the other
 * side, while UpdateEntity and UpdateModel copy into an existing one. Register pairs an existing
 * entity with an existing model. Type arguments are always given source first, target second.
 */
using System.Collections.Generic;

namespace BELTETRA.Organizer.Core.Persistence
{
    public interface IEntityConverterBase
    {
        void Register<TEntity, TModel>(TEntity entity, TModel model) where TEntity : Entity where TModel : ModelBase;
        TModel CreateModel<TEntity, TModel>(TEntity entity) where TModel : ModelBase where TEntity : Entity;
        IEnumerable<TModel> CreateModel<TEntity, TModel>(IEnumerable<TEntity> entities) where TModel : ModelBase where TEntity : Entity;
        IList<TModel> CreateModel<TEntity, TModel>(IList<TEntity> entities) where TModel : ModelBase where TEntity : Entity;
        TEntity CreateEntity<TModel, TEntity>(TModel model) where TModel : ModelBase where TEntity : Entity;
        void UpdateEntity<TModel, TEntity>(TModel model, TEntity entity) where TModel : ModelBase where TEntity : Entity;
        void UpdateModel<TEntity, TModel>(TEntity entity, TModel model) where TEntity : Entity where TModel : ModelBase;
    }
}
