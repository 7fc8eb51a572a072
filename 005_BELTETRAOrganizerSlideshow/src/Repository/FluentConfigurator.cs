/*
 * Builds NHibernate configurations for an in-memory SQLite database in two ways:
 * FluentConfigurator loads the hbm mappings embedded in this assembly, while
 * FluentMappingsConfigurator registers the fluent maps for pictures and slideshows.
 */
using BELTETRA.Organizer.Persistence.NHibernate;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using NHibernate.Cfg;

namespace BELTETRA.Organizer.Slideshow.Repository
{
    public class FluentConfigurator : INHibConfigurator
    {
        public Configuration CreateConfiguration()
        {
            // An in-memory SQLite database lasts only as long as its connection, so its data is
            // lost once that connection closes.
            return Fluently.Configure()
                .Database(SQLiteConfiguration.Standard.InMemory())
                .Mappings(m => m.HbmMappings.AddFromAssemblyOf<FluentConfigurator>())
                .BuildConfiguration();
        }
    }

    public class FluentMappingsConfigurator : INHibConfigurator
    {
        public Configuration CreateConfiguration()
        {
            return Fluently.Configure()
                .Database(SQLiteConfiguration.Standard.InMemory())
                .Mappings(m => m
                    .FluentMappings
                    .Add<PictureEntityMap>()
                    .Add<SlideshowEntityMap>())
                .BuildConfiguration();
        }
    }
}
