/*
 * Configures a converter that maps between slideshow entities and slideshow models in both
 * directions.
 */
using BELTETRA.Organizer.Core.Persistence;
using BELTETRA.Organizer.Slideshow.Entities;
using BELTETRA.Organizer.Slideshow.Model;

namespace BELTETRA.Organizer.Slideshow.Repository
{
    public class EntityConverter : EntityConverterBase
    {
        public EntityConverter()
        {
            MapTwoWay<SlideshowEntity, SlideshowModel>();
        }
    }
}
