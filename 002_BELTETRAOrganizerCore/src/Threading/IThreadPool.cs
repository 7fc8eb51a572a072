using System;

namespace BELTETRA.Organizer.Core.Threading
{
    /// <summary>
    /// Interface defining a thread pool.
    /// </summary>
    public interface IThreadPool
    {
        /// <summary>
        /// Submit a work item to the thread pool.
        /// </summary>
        /// <param name="workItem"></param>
        void Submit(IWorkItem workItem);


        /// <summary>
        /// Submit a delegate to the thread pool.
        /// This is just an additional possibility for comfort.
        /// </summary>
        /// <param name="action"></param>
        void Submit(Action action);
    }
}
