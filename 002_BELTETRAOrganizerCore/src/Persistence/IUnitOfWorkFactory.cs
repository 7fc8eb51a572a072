/*
 * Creates units of work, exposes an IDbConnection, configures a given IIocContainer, and can be
 * disposed.
 */
using System;
using System.Data;
using BELTETRA.Organizer.Core.InversionOfControl;

namespace BELTETRA.Organizer.Core.Persistence
{
    public interface IUnitOfWorkFactory : IDisposable
    {
        IDbConnection GetConnection();
        IUnitOfWork CreateUnitOfWork();
        void ConfigureContainer(IIocContainer container);
    }
}
