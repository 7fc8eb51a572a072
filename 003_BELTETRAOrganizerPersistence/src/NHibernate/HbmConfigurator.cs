/*
 * Builds an NHibernate configuration: it sets an in-memory connection string, loads the default
 * NHibernate configuration, then adds the mapping resources embedded in the assembly given to the
 * constructor.
 */
using System.Reflection;

using NHibernate.Cfg;


namespace BELTETRA.Organizer.Persistence.NHibernate
{
    public class HbmConfigurator : INHibConfigurator
    {
        private Assembly assembly;

        public HbmConfigurator(Assembly assembly)
        {
            this.assembly = assembly;
        }

        public Configuration CreateConfiguration()
        {
            var configuration = new Configuration();
            configuration.SetProperty("connection.connection_string", "Data Source=:memory:");
            configuration.Configure();
            configuration.AddAssembly(assembly);
            return configuration;
        }
    }
}
