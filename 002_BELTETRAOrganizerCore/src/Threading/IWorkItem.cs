namespace BELTETRA.Organizer.Core.Threading
{
    /// <summary>
    /// An interface that describes a work item used in an implementation of IThreadPool.
    /// 
    /// It only has one method to implement, delegating the whole work to be done
    /// to the client.
    /// </summary>
    public interface IWorkItem
    {
        /// <summary>
        /// Do the work that needs to be done.
        /// Usually when invoked asynchronously.
        /// </summary>
        void DoWork();
    } 
}
