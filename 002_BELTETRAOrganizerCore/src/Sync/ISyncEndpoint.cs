namespace BELTETRA.Organizer.Core.Sync
{
    /// <summary>
    /// Represents a location from which we read or write items somehow.
    /// </summary>
    public interface ISyncEndpoint
    {
        /// <summary>
        /// The description of this endpoint.
        /// </summary>
        string Description { get; }


        /// <summary>
        /// Returns the root container of this endpoint.
        /// </summary>
        /// <returns></returns>
        ISyncContainer GetRootContainer();
    }
}
