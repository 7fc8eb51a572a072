/*
 * Registers persistence services in an IoC container around one NHibernate session: the session
 * itself, a unit of work built on it, and the slideshow repository type.
 */
using BELTETRA.Organizer.Core.InversionOfControl;
using BELTETRA.Organizer.Core.Persistence;
using BELTETRA.Organizer.Persistence.NHibernate;
using NHibernate;

namespace BELTETRA.Organizer.Slideshow.Repository
{
    public class RepositoryRegistry : IServiceRegistry
    {
        private ISession session;

        public RepositoryRegistry(ISession session)
        {
            this.session = session;
        }

        public void Configure(IIocContainer container)
        {
            container.RegisterInstance(session);
            // The unit of work is created once here and registered as a single instance sharing
            // the given session.
            container.RegisterInstance<IUnitOfWork>(new NHibUnitOfWork(session, new IocRepositoryFactory(container)));
            container.RegisterType<SlideshowRepository, SlideshowRepository>();
        }
    }
}
