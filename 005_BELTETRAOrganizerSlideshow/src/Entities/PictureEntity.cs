/*
 * Persisted picture record holding a Location string, an integer Position and Notes; members are
 * virtual so NHibernate can proxy them.
 */
using BELTETRA.Organizer.Core.Persistence;

namespace BELTETRA.Organizer.Slideshow.Entities
{
    public class PictureEntity : Entity
    {

        public virtual string Location { get; set; }

        public virtual int Position { get; set; }

        public virtual string Notes { get; set; }
    }
}
