/*
 * Exposes an IUnitOfWork to consumers through a get-only property.
 */
namespace BELTETRA.Organizer.Core.Persistence
{
	public interface IUnitOfWorkProvider
	{
		IUnitOfWork UnitOfWork { get;  }
	}
}
