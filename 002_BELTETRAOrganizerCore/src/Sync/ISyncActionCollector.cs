namespace BELTETRA.Organizer.Core.Sync
{
    /// <summary>
    /// This interface is used to define the action collector
    /// used during synchronization solving.
    /// </summary>
    public interface ISyncActionCollector
    {
        /// <summary>
        /// Register a new action.
        /// </summary>
        /// <param name="action"></param>
        void AddAction(ISyncAction action);
    }
}
