/*
 * Contract for a single cached value, read through its Get method.
 */
namespace BELTETRA.Organizer.Core.Caching
{
	public interface ICachedValue<TValue>
	{
		TValue Get();
	}
}
