/*
 * Holds a slideshow's name and description as a persistable model. It is copied from a Slideshow,
 * and ToSlideshow builds a new one from it.
 */
using BELTETRA.Organizer.Core.Persistence;

namespace BELTETRA.Organizer.Slideshow.Model
{
    public class SlideshowModel : ModelBase
    {
        public SlideshowModel()
        {
        }

        public SlideshowModel(Slideshow slideshow)
        {
            this.Name = slideshow.Name;
            this.Description = slideshow.Description;
        }

        public string Name { get; set; }
        public string Description { get; set; }

        public Slideshow ToSlideshow()
        {
            return new Slideshow(this.Name, this.Description);
        }
    }
}
