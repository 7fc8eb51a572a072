/*
 * Outcome of a sync action, either Success or Error.
 */
namespace BELTETRA.Organizer.Core.Sync
{
    public enum SyncActionResultType
    {
        Success,
        Error,
    }
}
