using BELTETRA.Organizer.Slideshow.Entities;
using FluentNHibernate.Mapping;

namespace BELTETRA.Organizer.Slideshow.Repository
{
    /// <summary>
    /// Fluent mapping of the slideshow table.
    /// </summary>
    public class SlideshowEntityMap : ClassMap<SlideshowEntity>
    {
        public SlideshowEntityMap()
        {
            Table("Slideshow");
            Not.LazyLoad();
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Name);
            Map(x => x.Description);
        }
    }
}
