using BELTETRA.Organizer.Slideshow.Entities;
using FluentNHibernate.Mapping;

namespace BELTETRA.Organizer.Slideshow.Repository
{
    /// <summary>
    /// Fluent mapping of the picture table.
    /// </summary>
    public class PictureEntityMap : ClassMap<PictureEntity>
    {
        public PictureEntityMap()
        {
            Table("Picture");
            Not.LazyLoad();
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Location);
            Map(x => x.Position);
            Map(x => x.Notes);
        }
    }
}
