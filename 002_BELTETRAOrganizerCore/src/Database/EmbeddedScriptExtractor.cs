/*
 * Collects every embedded resource whose name ends in .sql and whose last dotted name part starts
 * with a filter. It returns the texts of those scripts in ascending order of the first run of
 * digits in that part.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace BELTETRA.Organizer.Core.Database
{
    /// <summary>
    /// Loads the SQL scripts embedded in an assembly, ordered by the version number in their
    /// names (v_1.sql, v_2.sql, ...).
    /// </summary>
    public class EmbeddedScriptExtractor : IScriptLoader
    {
        private readonly Assembly assembly;

        public EmbeddedScriptExtractor(Assembly assembly)
        {
            this.assembly = assembly;
        }

        public IList<string> LoadScripts()
        {
            // An empty filter matches every script, since every string starts with the empty
            // string.
            return LoadScripts(string.Empty);
        }

        public IList<string> LoadScripts(string startFilter)
        {
            // Resource names carry dotted prefixes, so only the part after the last dot of the
            // name without its extension is used, e.g. A.B.v_12.sql gives v_12 and sorts as 12,
            // after v_2. The leading 0 makes a name without digits parse as 0.
            return (from resourceName in assembly.GetManifestResourceNames()
                    where resourceName.EndsWith(".sql")
                    let scriptName = Path.GetFileNameWithoutExtension(resourceName).Split('.').Last()
                    where scriptName.StartsWith(startFilter)
                    orderby int.Parse("0" + Regex.Match(scriptName, @"\d+").Value)
                    select ReadScript(resourceName)).ToList();
        }

        private string ReadScript(string resourceName)
        {
            using (var reader = new StreamReader(assembly.GetManifestResourceStream(resourceName)))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
