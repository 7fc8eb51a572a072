/*
 * Runs the slideshow repository and the NHibernate search repository against a SQLite database set
 * up in a fresh temp folder for each test instance. The constructor writes an empty template, gets
 * a connection factory for the folder and applies the embedded scripts whose names start with
 * "v_". Only after that does it build the unit-of-work factory. Each test then works through units
 * of work from that factory. Dispose releases the factory before it deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BELTETRA.Organizer.Core;
using BELTETRA.Organizer.Core.Database;
using BELTETRA.Organizer.Core.InversionOfControl;
using BELTETRA.Organizer.Core.Persistence;
using BELTETRA.Organizer.Core.Persistence.SQLite;
using BELTETRA.Organizer.Core.Query;
using BELTETRA.Organizer.Persistence.NHibernate;
using BELTETRA.Organizer.Persistence.Search.Linq;
using BELTETRA.Organizer.Slideshow;
using BELTETRA.Organizer.Slideshow.Entities;
using BELTETRA.Organizer.Slideshow.Model;
using BELTETRA.Organizer.Slideshow.Repository;
using NHibernate;
using Xunit;

namespace BELTETRA.Tests.Slideshow
{
    public class NHibRepositoryTests : IDisposable
    {
        /// <summary>
        /// A new GUID per test instance keeps runs from sharing a database folder.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "nhib-" + Guid.NewGuid().ToString("N"));
        private readonly NHibUnitOfWorkFactory factory;

        // Joined as SlideshowEditor.CreateUnitOfWorkFactory does, on an empty template in a temp folder.
        public NHibRepositoryTests()
        {
            Directory.CreateDirectory(root);
            string template = Path.Combine(root, "template.db3");
            // The template is an empty file, so the schema is laid down by the update scripts
            // applied next.
            File.WriteAllBytes(template, new byte[0]);
            var connectionFactory = new SQLiteDatabaseRepositoryFactory("a.shw", template).CreateConnectionFactory(root);
            new SQLiteDatabaseUpdateService(connectionFactory.GetOpenConnection(), new BELTETRAEnvironment())
                .UpdateSchema(new EmbeddedScriptExtractor(typeof(SlideshowEntity).Assembly).LoadScripts("v_"));
            factory = new NHibUnitOfWorkFactory(connectionFactory, new HbmConfigurator(typeof(SlideshowEntity).Assembly), new ContainerConfigurator());
        }

        public void Dispose()
        {
            factory.Dispose();
            // A failed delete is swallowed, so cleanup never turns a passing test into a failure.
            try { Directory.Delete(root, true); } catch (IOException) { }
        }

        [Fact]
        public void CreateGetExistsRefreshDelete()
        {
            // Both models are created and committed in one unit of work; the next unit of work
            // must find both of them.
            SlideshowModel first = new SlideshowModel { Name = "One", Description = "first" },
                second = new SlideshowModel { Name = "Two", Description = "second" };
            using (IUnitOfWork unitOfWork = factory.CreateUnitOfWork())
            {
                var repository = unitOfWork.GetRepository<SlideshowRepository>();
                repository.Create(first);
                repository.Create(second);
                unitOfWork.Commit();
            }

            using (IUnitOfWork unitOfWork = factory.CreateUnitOfWork())
            {
                var repository = unitOfWork.GetRepository<SlideshowRepository>();
                // Counting 2 in a new unit of work shows the commit above reached the database.
                Assert.Equal(2, repository.GetTotalCount());
                Assert.True(repository.Exists(first.Id));
                Assert.False(repository.Exists(Guid.NewGuid()));
                SlideshowModel loaded = repository.GetById(second.Id);
                Assert.Equal(second.Id, loaded.Id);
                Assert.Equal("Two", loaded.Name);
                // GetById differs from Exists on an unknown id: Exists returns false, while
                // GetById throws InvalidOperationException.
                Assert.Throws<InvalidOperationException>(() => repository.GetById(Guid.NewGuid()));
                // Creating the same model again, with its Id already stored, raises
                // PersistenceException.
                Assert.Throws<PersistenceException>(() => repository.Create(first));

                // Direct SQL bypasses the session; Refresh reads the changed row back into the model.
                unitOfWork.ExecuteDirectSql("UPDATE Slideshow SET Name = Description");
                // This unit of work loaded the row before the UPDATE, so GetById still yields the
                // old name until Refresh rereads it.
                Assert.Equal("Two", repository.GetById(second.Id).Name);
                repository.Refresh(loaded);
                Assert.Equal("second", loaded.Name);

                // Both delete routes are used, one by model and one by id; the third unit of work
                // then counts 0.
                repository.Delete(loaded);
                repository.DeleteById(first.Id);
                unitOfWork.Commit();
            }

            using (IUnitOfWork unitOfWork = factory.CreateUnitOfWork())
                Assert.Equal(0, unitOfWork.GetRepository<SlideshowRepository>().GetTotalCount());
        }

        [Fact]
        public void SearchByCriteriaOverPictures()
        {
            // A child container keeps these registrations out of the shared Ioc.Container.
            IIocContainer container = Ioc.Container.CreateChildContainer();
            factory.ConfigureContainer(container);
            container.RegisterType<ISearchRepository<PictureEntity>, NHibSearchRepository<PictureEntity>>();
            IUnitOfWork unitOfWork = container.Resolve<IUnitOfWork>();
            using (unitOfWork)
            {
                // The pictures are saved straight through the container's session and then
                // committed by the unit of work.
                var session = container.Resolve<ISession>();
                string[] locations = { "a.jpg", "b.png", "c.jpg", "d.jpg" };
                for (int i = 0; i < locations.Length; i++)
                    session.Save(new PictureEntity { Location = locations[i], Position = i, Notes = i == 2 ? "beach" : null });
                unitOfWork.Commit();
                // Clearing the session makes the searches below read from the database instead of
                // cached objects.
                session.Clear();

                ISearchRepository<PictureEntity> search = unitOfWork.GetSearchRepository<PictureEntity>();
                Func<IEnumerable<ICriterium<PictureEntity>>, string[]> find =
                    criteria => search.SearchByCriteria(criteria).OrderBy(p => p.Position).Select(p => p.Location).ToArray();

                // With no criteria at all, every picture comes back.
                Assert.Equal(locations, find(new ICriterium<PictureEntity>[0]));
                Assert.Equal(new[] { "c.jpg" }, find(new[] { new StringEqualsCriterium<PictureEntity>(p => p.Notes, "beach") }));
                // The bounds include both ends, so 1 to 2 keeps b.png and c.jpg; in the next check
                // a null upper bound leaves Position >= 1 (b, c, d) and the .jpg ending then drops
                // b.png.
                Assert.Equal(new[] { "b.png", "c.jpg" }, find(new[] { new ValueBetweenCriterium<PictureEntity, int>(p => p.Position, 1, 2) }));
                // Criteria are applied one after the other, so they all must hold.
                Assert.Equal(new[] { "c.jpg", "d.jpg" }, find(new ICriterium<PictureEntity>[] {
                    new ValueBetweenCriterium<PictureEntity, int>(p => p.Position, 1, null),
                    new StringEndsWithCriterium<PictureEntity>(p => p.Location, ".jpg") }));

                // A null lower bound with upper bound 0 matches only a.jpg at Position 0; Or adds
                // anything ending in .png, b.png, and query.Criterium carries both as one
                // criterium.
                var query = new Query<PictureEntity>(new ValueBetweenCriterium<PictureEntity, int>(p => p.Position, null, 0));
                // StringContainsCriterium is left out: its GetMethod("Contains") is ambiguous on Mono.
                query.Or(new StringEndsWithCriterium<PictureEntity>(p => p.Location, ".png"));
                Assert.Equal(new[] { "a.jpg", "b.png" }, find(new[] { query.Criterium }));
            }
        }
    }
}
