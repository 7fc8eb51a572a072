/*
 * Produces the NHibernate configuration a session factory is built from.
 */
using NHibernate.Cfg;

namespace BELTETRA.Organizer.Persistence.NHibernate
{
	public interface INHibConfigurator
	{
		Configuration CreateConfiguration();
	}
}
