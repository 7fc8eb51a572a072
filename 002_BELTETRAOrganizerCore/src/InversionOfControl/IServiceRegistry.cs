/*
 * A set of registrations applied to an IIocContainer when Configure is called.
 */
namespace BELTETRA.Organizer.Core.InversionOfControl
{
    public interface IServiceRegistry
    {
        void Configure(IIocContainer container);
    }
}
