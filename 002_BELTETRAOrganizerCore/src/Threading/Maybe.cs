/*
 * Optional value holder. The Empty property and the value constructor are the only ways to build
 * one, and HasValue says whether Value is meaningful.
 */
namespace BELTETRA.Organizer.Core.Threading
{
	public class Maybe<T>
	{
		public static Maybe<T> Empty
		{
			get
			{
				// A new instance on each access, so two Empty results are never the same
				// reference.
				return new Maybe<T>();
			}
		}
	
		Maybe()
		{
			this.hasValue = false;
		}
	
		public Maybe(T value)
		{
			this.value = value;
			this.hasValue = true;
		}
		
		public T Value
		{
			get
			{
				// On an empty instance this is default(T).
				return this.value;
			}
		}
		
		public bool HasValue
		{
			get
			{
				return this.hasValue;
			}
		}
		
		bool hasValue;
		T value;
	}
}
