/*
 * Loads a list of scripts, either all of them or those narrowed by a start filter.
 */
using System.Collections.Generic;

namespace BELTETRA.Organizer.Core.Database
{
	public interface IScriptLoader
	{
		IList<string> LoadScripts();
		IList<string> LoadScripts(string startFilter);
	}
}
