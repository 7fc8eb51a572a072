/*
 * IThreadPool that queues work on the .NET thread pool. Plain actions are wrapped in an
 * ActionWorkItem, so both overloads end in Run.
 */
using System;
using System.Threading;

namespace BELTETRA.Organizer.Core.Threading
{
	public class ThreadPool : IThreadPool
	{
		public void Submit(IWorkItem workItem)
		{
			System.Threading.ThreadPool.QueueUserWorkItem(Run, workItem);
		}

		public void Submit(Action action)
		{
			Submit(new ActionWorkItem(action));
		}

		/// <summary>
		/// Callback given to QueueUserWorkItem; the state object is always the IWorkItem that
		/// Submit passed in.
		/// </summary>
		private void Run(object context)
		{
			IWorkItem work = (IWorkItem) context;
			work.DoWork();
		}
	}
}
