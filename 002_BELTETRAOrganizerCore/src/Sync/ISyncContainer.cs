using System.Collections.Generic;
using BELTETRA.Organizer.Core.Command;

namespace BELTETRA.Organizer.Core.Sync
{
    /// <summary>
    /// Represents a item container, aka a folder, repository, directory, and so on.
    /// </summary>
    public interface ISyncContainer
    {
        /// <summary>
        /// Returns the name of this container.
        /// The name is supposed to be a returnvalue of Path.GetFileName, in example.
        /// </summary>
        string Name { get; }


        /// <summary>
        /// Returns wether or not this item container exists.
        /// </summary>
        bool Exists { get; }


        /// <summary>
        /// Returns the complete path or name of this container
        /// as defined by the endpoint.
        /// </summary>
        string FullName { get; }



        /// <summary>
        /// Returns a list of all items contained in this container.
        /// </summary>
        IList<ISyncItem> GetItems(ICommandContext context);


        /// <summary>
        /// Returns a list of all sub-containers in this container.
        /// </summary>
        IList<ISyncContainer> GetContainers(ICommandContext context);


        /// <summary>
        /// Should return an action that, when executed,
        /// replaces this container with the sourceContainer.
        /// </summary>
        /// <param name="sourceContainer"></param>
        /// <returns></returns>
        ISyncAction CreateInContainer(ISyncContainer sourceContainer, ISyncContainer parentContainer);

        /// <summary>
        /// Should return an action that, when executed,
        /// deletes this container. This might be non-recursive depending
        /// on the actual SyncStrategy.
        /// </summary>
        /// <returns></returns>
        ISyncAction Delete();


        /// <summary>
        /// Returns an 'empty' container.
        /// </summary>
        /// <returns></returns>
        ISyncContainer GetEmptyContainer();


        /// <summary>
        /// Returns an 'empty item.
        /// </summary>
        /// <returns></returns>
        ISyncItem GetEmptyItem();
    }
}
