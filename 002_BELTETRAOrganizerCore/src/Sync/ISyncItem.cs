using System;
using System.IO;
using BELTETRA.Organizer.Core.Command;

namespace BELTETRA.Organizer.Core.Sync
{
    /// <summary>
    /// Represents an item to sync.
    /// </summary>
    public interface ISyncItem
    {
        /// <summary>
        /// Returns the file name of this item.
        /// This should basically be the last path component of the FullName.
        /// </summary>
        string Name { get; }

        
        /// <summary>
        /// Returns wether or not this item exists or not.
        /// </summary>
        bool Exists { get; }

       
        /// <summary>
        /// The full name of this item.
        /// The endpoint which represents this item defines
        /// what this means exactly.
        /// </summary>
        string FullName { get; }

        /// <summary>
        /// Returns the last changed date of this item.
        /// </summary>
        DateTime LastChanged { get; }


        /// <summary>
        /// Returns the size of this item in bytes.
        /// </summary>
        long Size { get; }


        /// <summary>
        /// Should return an action that, when executed,
        /// updates this item with the sourceItem passed in.
        /// 
        /// The action might simply delete this item and copy over the other one.
        /// </summary>
        /// <param name="sourceItem"></param>
        /// <returns></returns>
        ISyncAction UpdateWith(ISyncItem sourceItem);


        /// <summary>
        /// Should return an action that, when executed,
        /// writes this item over to a new container, and
        /// returns a SyncItem representing the new item.
        /// </summary>
        /// <param name="sourceItem"></param>
        /// <param name="targetContainer"></param>
        /// <returns></returns>
        ISyncAction CreateInContainer(ISyncItem sourceItem, ISyncContainer targetContainer);

        /// <summary>
        /// Should return an action that, when executed, deletes this item.
        /// </summary>
        /// <returns></returns>
        ISyncAction Delete();


        /// <summary>
        /// Returns a stream of the item, so comparison via checksum or bytewise
        /// comparison might be done.
        /// </summary>
        /// <returns></returns>
        Stream GetStream();
    }
}
