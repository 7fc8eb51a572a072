/*
 * Reads the stored schema version and applies a list of update scripts.
 */
using System.Collections.Generic;

namespace BELTETRA.Organizer.Core.Database
{
	public interface IDatabaseUpdateService
	{
		int ReadVersion();
		int UpdateSchema(IList<string> scripts);
	}
}
