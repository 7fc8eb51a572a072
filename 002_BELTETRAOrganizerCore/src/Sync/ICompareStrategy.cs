namespace BELTETRA.Organizer.Core.Sync
{
    /// <summary>
    /// An interface that compares two <see cref="ISyncItem"/>.
    /// </summary>
    public interface ICompareStrategy
    {
        /// <summary>
        /// The name of this strategy.
        /// </summary>
        string Name { get; }


        /// <summary>
        /// The description of what this strategy does.
        /// </summary>
        string Description { get; }


        /// <summary>
        /// Determines whether or not sync is needed on these two items or not.
        /// </summary>
        /// <param name="sourceItem"></param>
        /// <param name="targetItem"></param>
        /// <returns></returns>
        bool NeedsSynchronization(ISyncItem sourceItem, ISyncItem targetItem);
    } 
}
