/*
 * Registers this module's repositories with the IoC container by handing the NHibernate session to
 * a RepositoryRegistry, which then configures the container itself.
 */
using BELTETRA.Organizer.Core.InversionOfControl;
using BELTETRA.Organizer.Persistence.NHibernate;
using BELTETRA.Organizer.Slideshow.Repository;
using NHibernate;
namespace BELTETRA.Organizer.Slideshow
{
    public class ContainerConfigurator : IContainerConfigurator
    {
        public void Configure(IIocContainer container, ISession session)
        {
            var repoRegistry = new RepositoryRegistry(session);
            repoRegistry.Configure(container);
        }
    }
}
