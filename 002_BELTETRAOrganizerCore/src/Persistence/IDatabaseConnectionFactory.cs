/*
 * GetOpenConnection returns a connection of type TConnection, which is constrained to
 * IDbConnection.
 */
using System.Data;
using System.Data.SQLite;
using BELTETRA.Organizer.Core.InversionOfControl;

namespace BELTETRA.Organizer.Core.Persistence
{
    public interface IDatabaseConnectionFactory<TConnection> where TConnection : IDbConnection
    {
        TConnection GetOpenConnection();
    }
}
