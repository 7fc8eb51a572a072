/*
 * Lets a caller register services bound to one open session in a container.
 */
using BELTETRA.Organizer.Core.InversionOfControl;

using global::NHibernate;

namespace BELTETRA.Organizer.Persistence.NHibernate
{
	public interface IContainerConfigurator
	{
		void Configure(IIocContainer container, ISession session);
	}
}
