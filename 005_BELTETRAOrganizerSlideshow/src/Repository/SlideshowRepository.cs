/*
 * Persists a slideshow model and an ordered picture list through an NHibernate session. Each
 * picture is saved as an entity with a path relative to a root directory, a position and its
 * notes. Pictures are loaded back in position order as DiskPicture objects with absolute paths.
 * Clear removes the first slideshow record and every picture entity.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BELTETRA.Organizer.Persistence.NHibernate;
using BELTETRA.Organizer.Slideshow.Entities;
using BELTETRA.Organizer.Slideshow.Model;
using NHibernate;

namespace BELTETRA.Organizer.Slideshow.Repository
{
    public class SlideshowRepository : NHibRepository<SlideshowModel, SlideshowEntity>
    {
        public SlideshowRepository(ISession session)
            : base(session, new EntityConverter())
        { }

        public void Clear()
        {
            if (GetTotalCount() > 0)
            {
                Delete(GetFirst());
            }
            DeleteAllPictures();
        }

        public void SaveImages(IList<IPicture> pictures, DirectoryInfo rootDirectory)
        {
            int position = 0;
            foreach (IPicture picture in pictures)
            {
                // Positions count from 0 in list order, which is the key LoadAllPictures sorts on.
                Session.Save(new PictureEntity { Location = GetRelativeLocation(rootDirectory, picture.FileInfo), Position = position, Notes = picture.Notes });
                position++;
            }
        }

        private void DeleteAllPictures()
        {
            foreach (PictureEntity entity in GetEntities<PictureEntity>())
            {
                Session.Delete(entity);
            }
        }

        public IList<IPicture> LoadAllPictures(DirectoryInfo rootDirectory)
        {
            IList<IPicture> elements = new List<IPicture>();
            var orderedPictures = GetEntities<PictureEntity>().OrderBy(p => p.Position);
            foreach (PictureEntity pictureEntity in orderedPictures)
            {
                elements.Add(new DiskPicture(CreateFileInfo(rootDirectory, pictureEntity.Location), pictureEntity.Notes));
            }

            return elements;
        }

        private string GetRelativeLocation(DirectoryInfo rootDirectory, FileInfo fileInfo)
        {
            string root = rootDirectory.FullName + Path.DirectorySeparatorChar;
            // Root C:\Show and file C:\Show\img\a.jpg give img\a.jpg, while a file outside the
            // root keeps its full path. The appended separator stops C:\Show2\a.jpg from matching
            // the root.
            return fileInfo.FullName.StartsWith(root) ? fileInfo.FullName.Substring(root.Length) : fileInfo.FullName;
        }

        private FileInfo CreateFileInfo(DirectoryInfo rootDirectory, string filePath)
        {
            string absoluteFilePath = filePath;

            // Relative paths written by SaveImages are joined back onto the root. Rooted paths,
            // stored for files outside the root, are used as they are.
            if (!Path.IsPathRooted(filePath))
            {
                absoluteFilePath = Path.Combine(rootDirectory.FullName, filePath);
            }

            return new FileInfo(absoluteFilePath);
        }
    }
}
