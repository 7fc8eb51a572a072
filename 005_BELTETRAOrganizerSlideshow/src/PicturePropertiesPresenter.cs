/*
 * Fills a properties dialog for one picture and saves edited notes back to it. The constructor
 * shows the location and pixel size at once. It then starts two background tasks, one reading EXIF
 * tags and one loading the full image. The constructor returns before either finishes, and they
 * may complete in either order.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using BELTETRA.Organizer.Exif;
using BELTETRA.Organizer.Presentation;
using BELTETRA.Organizer.Slideshow.Model;

namespace BELTETRA.Organizer.Slideshow
{
    public class PicturePropertiesPresenter : Presenter<PicturePropertiesForm>
    {
        private IPicture picture;

        public PicturePropertiesPresenter(IPicture picture)
        {
            this.picture = picture;

            Dictionary<string, string> props = new Dictionary<string, string>();

            using (Image img = Image.FromFile(picture.Location))
            {
                props.Add(Resources.Texts.Location, picture.Location);
                props.Add(Resources.Texts.Size, img.Size.ToString());
            }
            this.View.SetProperties(props, picture.Notes);

            TaskFactory taskFactory = new TaskFactory();
            taskFactory.StartNew(() =>
                {
                    this.View.SetExifTags(new ExifToolTagReaderService().ReadTags(this.picture.Location));
                });

            taskFactory.StartNew(() =>
                {
                    this.View.SetImage(Image.FromFile((picture.FileInfo.FullName)));
                });
        }

        private void View_RequestSave(object sender, System.EventArgs e)
        {
            // In this code, notes reach the picture only through this save request; other ways of
            // closing leave them unchanged.
            this.picture.Notes = View.Notes;
            View.Close();
        }
    }
}
