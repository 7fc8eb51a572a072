/*
 * Abstraction that supplies the current date and time.
 */
using System;

namespace BELTETRA.Organizer.Core
{
	public interface IEnvironment
	{
		DateTime Now { get; }
	}
}
