/*
 * Single callback through which exceptions are passed on for handling.
 */
using System;

namespace BELTETRA.Organizer.Core.Exceptions
{
	public interface IExceptionHandler
	{
		void HandleException(Exception exception);
	}
}
