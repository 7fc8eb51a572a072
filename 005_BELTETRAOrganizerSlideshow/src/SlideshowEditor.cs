/*
 * Loads and saves a slideshow as a SQLite database file through NHibernate units of work. Load and
 * SaveAs each record the file's directory and name first, because CreateUnitOfWorkFactory connects
 * in that directory, updates the schema and keeps the resulting unit-of-work factory. Holding that
 * factory is what makes the editor no longer new. Load needs the editor to be new, Save needs it
 * not to be, and SaveAs replaces the factory. Dispose releases the current factory.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using static BELTETRA.Core.Check;
using BELTETRA.Organizer.Core;
using BELTETRA.Organizer.Core.Database;
using BELTETRA.Organizer.Core.Persistence;
using BELTETRA.Organizer.Core.Persistence.SQLite;
using BELTETRA.Organizer.Persistence.NHibernate;
using BELTETRA.Organizer.Slideshow.Entities;
using BELTETRA.Organizer.Slideshow.Model;
using BELTETRA.Organizer.Slideshow.Repository;

namespace BELTETRA.Organizer.Slideshow
{
    public class SlideshowEditor : IDisposable
    {
        private Slideshow slideShow;
        private DirectoryInfo directory;
        private IUnitOfWorkFactory unitOfWorkFactory;
        private string fileName = string.Empty;

        public SlideshowEditor()
        {
            slideShow = new Slideshow();
        }

        public SlideshowEditor(Slideshow slideshow)
        {
            slideShow = slideshow;
        }

        public Slideshow Slideshow
        {
            get { return slideShow; }
        }

        public string SlideshowName
        {
            get { return slideShow.Name; }
        }

        public bool IsNew
        {
            // A new editor has no file behind it, and this stays true until Load or SaveAs has
            // created the unit-of-work factory.
            get { return unitOfWorkFactory == null; }
        }

        public void Load(string location)
        {
            // Loading is allowed only into an editor that has no file yet.
            Require.IsTrue(IsNew, "Can't load into existing slideshow");
            Require.FileExists(location);

            directory = new DirectoryInfo(Path.GetDirectoryName(location));
            fileName = Path.GetFileName(location);
            CreateUnitOfWorkFactory(CreateRepositoryFactory());
            using (IUnitOfWork unitOfWork = unitOfWorkFactory.CreateUnitOfWork())
            {
                SlideshowRepository repository = unitOfWork.GetRepository<SlideshowRepository>();
                // The loaded slideshow replaces the one the editor held before.
                slideShow = LoadSlideshow(repository);
            }
        }

        private Slideshow LoadSlideshow(SlideshowRepository repository)
        {
            // Only the first stored slideshow record is read. Its pictures are then loaded
            // relative to the slideshow file's directory.
            Slideshow slideshow = repository.GetFirst().ToSlideshow();
            slideshow.Add(repository.LoadAllPictures(directory));

            return slideshow;
        }

        public void Save()
        {
            Require.IsFalse(IsNew, "Must not be new");

            SaveSlideshow();
        }

        public void SaveAs(string location)
        {
            directory = new DirectoryInfo(Path.GetDirectoryName(location));
            fileName = Path.GetFileName(location);
            Require.DirectoryExists(directory.FullName);

            // The factory of the previous file is released once the new one stands.
            IUnitOfWorkFactory previousFactory = unitOfWorkFactory;
            // The overwrite variant runs RestoreOriginalRepository on the target directory before
            // any connection is opened.
            CreateUnitOfWorkFactory(CreateRepositoryFactoryWithOverwrite());
            if (previousFactory != null)
                previousFactory.Dispose();
            SaveSlideshow();
        }

        private void SaveSlideshow()
        {
            using (IUnitOfWork unitOfWork = unitOfWorkFactory.CreateUnitOfWork())
            {
                SlideshowRepository repository = unitOfWork.GetRepository<SlideshowRepository>();
                // Each save clears the repository and writes the slideshow and its images again,
                // all within one unit of work that is committed at the end.
                repository.Clear();
                repository.Create(new SlideshowModel(slideShow));
                repository.SaveImages(slideShow.Pictures, directory);
                unitOfWork.Commit();
            }
        }

        private SQLiteDatabaseRepositoryFactory CreateRepositoryFactory()
        {
            // The base repository file is looked up beside the running assembly, not beside the
            // slideshow file.
            var repositoryBasePath = Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "Slideshow_Repository.db3");
            return new SQLiteDatabaseRepositoryFactory(fileName, repositoryBasePath);
        }

        private SQLiteDatabaseRepositoryFactory CreateRepositoryFactoryWithOverwrite()
        {
            SQLiteDatabaseRepositoryFactory repositoryFactory = CreateRepositoryFactory();
            repositoryFactory.RestoreOriginalRepository(directory.FullName);

            return repositoryFactory;
        }

        private void CreateUnitOfWorkFactory(SQLiteDatabaseRepositoryFactory repositoryFactory)
        {
            var hbmConfig = new HbmConfigurator(typeof(SlideshowEntity).Assembly);
            // Uses directory, so callers must set it before this runs.
            IDatabaseConnectionFactory<SQLiteConnection> connectionFactory = repositoryFactory.CreateConnectionFactory(directory.FullName);
            // The schema is brought up to date with the "v_" scripts before NHibernate is set up.
            // That way the mappings meet the current tables. The connection comes from the pool,
            // which hands the same one to NHibernate, so it stays open.
            SQLiteConnection connection = connectionFactory.GetOpenConnection();
            {
                var schemaService = new SQLiteDatabaseUpdateService(connection, new BELTETRAEnvironment());
                IList<string> scripts = new EmbeddedScriptExtractor(GetType().Assembly).LoadScripts("v_");
                schemaService.UpdateSchema(scripts);
            }

            // NHibernate gets the same connection factory whose connection was just brought up to
            // date.
            unitOfWorkFactory = new NHibUnitOfWorkFactory(connectionFactory, hbmConfig, new ContainerConfigurator());
        }

        #region Disposable

        /// <summary>
        /// A new editor has no factory, so disposing it does nothing.
        /// </summary>
        public void Dispose()
        {
            if (unitOfWorkFactory != null)
                unitOfWorkFactory.Dispose();
        }

        #endregion
    }
}
