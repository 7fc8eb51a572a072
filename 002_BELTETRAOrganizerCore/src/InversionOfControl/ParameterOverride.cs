/*
 * Pairs a constructor parameter name with a non-null value to inject when an object is resolved.
 * The name may be empty and filled in later, which is why Parameter has a public setter.
 */
using BELTETRA.Core;

namespace BELTETRA.Organizer.Core.InversionOfControl
{
	public class ParameterOverride
	{
		public ParameterOverride(string parameter, object value)
		{
			Check.Require.IsNotNull (value, "value");

			Parameter = parameter;
			Value = value;
		}

		public string Parameter { get; set; }

		public object Value { get; protected set; }
	}
}
