/*
 * Disposable context through which commands check for services and resolve them, optionally by
 * instance name.
 */
using System;

namespace BELTETRA.Organizer.Core.Command
{
	public interface ICommandContext : IDisposable
	{
		bool IsRegistered<TService>();	    
		TService Resolve<TService>();
		TService Resolve<TService>(string serviceInstance);
	}
}
