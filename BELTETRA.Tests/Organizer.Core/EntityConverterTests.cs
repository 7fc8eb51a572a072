/*
 * Checks a two-way converter between PhotoEntity and PhotoModel. PhotoConverter registers the map
 * in both directions plus one custom step. The test then drives model creation, caching, copying
 * back to an entity and explicit registration through a single converter instance. Models are
 * cached per entity, so converting the same entity again, alone or in a list, returns the same
 * model object.
 */
using System;
using System.Collections.Generic;
using BELTETRA.Organizer.Core.Persistence;
using Xunit;

namespace BELTETRA.Tests.OrganizerCore
{
    public class EntityConverterTests
    {
        public class PhotoEntity : Entity
        {
            public string Title { get; set; }
        }

        public class PhotoModel : ModelBase
        {
            public string Title { get; set; }
            public string Shown { get; set; }
        }

        /// <summary>
        /// Runs after the ordinary property copy for any conversion whose target is PhotoModel and
        /// fills Shown from the entity's Title, so "Beach" becomes "[Beach]".
        /// </summary>
        public class ShownMapping : ICustomMapping
        {
            public bool Applies(Type sourceType, Type targetType) { return targetType == typeof(PhotoModel); }
            public void Perform(object source, object target) { ((PhotoModel)target).Shown = "[" + ((PhotoEntity)source).Title + "]"; }
        }

        public class PhotoConverter : EntityConverterBase
        {
            public PhotoConverter()
            {
                MapTwoWay<PhotoEntity, PhotoModel>();
                AddCustomMappingStep(new ShownMapping());
            }
        }

        [Fact]
        public void ConvertsBothWaysAndCachesModels()
        {
            new PhotoConverter();
            // A converter is made per repository, so the maps are set up more than once.
            var converter = new PhotoConverter();
            var entity = new PhotoEntity { Title = "Beach" };

            PhotoModel model = converter.CreateModel<PhotoEntity, PhotoModel>(entity);
            Assert.Equal(entity.Id, model.Id);
            Assert.Equal("Beach", model.Title);
            Assert.Equal("[Beach]", model.Shown);
            // The repeated call and the list overload both return the cached model instead of
            // converting anew.
            Assert.Same(model, converter.CreateModel<PhotoEntity, PhotoModel>(entity));
            Assert.Same(model, converter.CreateModel<PhotoEntity, PhotoModel>((IList<PhotoEntity>)new[] { entity })[0]);
            Assert.Null(converter.CreateModel<PhotoEntity, PhotoModel>((PhotoEntity)null));

            model.Title = "Sea";
            PhotoEntity copy = converter.CreateEntity<PhotoModel, PhotoEntity>(model);
            // Title is still "Beach" on the original entity here, so equality with the copy does
            // not depend on Title; the copy carries the edited value "Sea".
            Assert.Equal(entity, copy);
            Assert.Equal("Sea", copy.Title);
            converter.UpdateEntity(model, entity);
            Assert.Equal("Sea", entity.Title);
            entity.Title = "Dune";
            converter.UpdateModel(entity, model);
            Assert.Equal("Dune", model.Title);

            var other = new PhotoEntity { Title = "Hill" };
            var registered = new PhotoModel();
            // Register links an existing model to an entity, so the next CreateModel for that
            // entity returns it as is.
            converter.Register(other, registered);
            Assert.Same(registered, converter.CreateModel<PhotoEntity, PhotoModel>(other));
        }
    }
}
