/*
 * Persisted slideshow record with a name and a description, virtual for NHibernate proxies.
 */
using BELTETRA.Organizer.Core.Persistence;
namespace BELTETRA.Organizer.Slideshow.Entities
{
    public class SlideshowEntity : Entity
    {

        public virtual string Name { get; set; }
        public virtual string Description { get; set; }
    }
}
