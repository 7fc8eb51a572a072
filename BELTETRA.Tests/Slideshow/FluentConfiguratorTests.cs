/*
 * Checks that each of the two configurator types gives an NHibernate configuration under which a
 * slideshow and a picture can be saved and read back with their values intact. Each configurator
 * is made through its parameterless constructor, its configuration builds the session factory, and
 * the schema is exported before anything is saved.
 */
using System;
using BELTETRA.Organizer.Persistence.NHibernate;
using BELTETRA.Organizer.Slideshow.Entities;
using BELTETRA.Organizer.Slideshow.Repository;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Tool.hbm2ddl;
using Xunit;

namespace BELTETRA.Tests.Slideshow
{
    public class FluentConfiguratorTests
    {
        [Theory]
        [InlineData(typeof(FluentConfigurator))]
        [InlineData(typeof(FluentMappingsConfigurator))]
        public void InMemorySessionFactoryStoresAndReadsEntities(Type configuratorType)
        {
            Configuration configuration = ((INHibConfigurator)Activator.CreateInstance(configuratorType)).CreateConfiguration();
            using (ISessionFactory sessionFactory = configuration.BuildSessionFactory())
            using (ISession session = sessionFactory.OpenSession())
            {
                // Creates the tables without printing the script and without only dropping, on the
                // session's own connection, so they exist where the session reads and writes.
                new SchemaExport(configuration).Execute(false, true, false, session.Connection, null);
                var slideshow = new SlideshowEntity { Name = "Show", Description = "desc" };
                var picture = new PictureEntity { Location = "a.jpg", Position = 3, Notes = "n" };
                session.Save(slideshow);
                session.Save(picture);
                session.Flush();
                // Flush sends the inserts and Clear empties the session's cache, so the Get calls
                // below load from the tables rather than returning the instances just saved.
                session.Clear();

                SlideshowEntity readShow = session.Get<SlideshowEntity>(slideshow.Id);
                PictureEntity readPicture = session.Get<PictureEntity>(picture.Id);
                Assert.Equal("desc", readShow.Description);
                // Comparing arrays checks all three picture columns in one assertion, including
                // Position as the int 3.
                Assert.Equal(new object[] { "a.jpg", 3, "n" }, new object[] { readPicture.Location, readPicture.Position, readPicture.Notes });
            }
        }
    }
}
