/*
 * Runs a function as a work item and stores its result. Finish runs in finally, so the monitorable
 * reports completion even when the function throws; in that case Result keeps its default value.
 */
using System;
using BELTETRA.Organizer.Core.Threading;

namespace BELTETRA.Organizer.Core.ProgressMonitoring
{
	public class AsyncFunc<TResult> : IWorkItem
	{
		private Func<TResult> func;
		private IMonitorable monitorable;

		public AsyncFunc(IMonitorable monitorable, Func<TResult> func)
		{
			this.func = func;
			this.monitorable = monitorable;
		}

		public void DoWork()
		{
			try
			{
				Result = func();
			}
			finally
			{
				monitorable.Finish();
			}
		}

		public TResult Result { get; protected set; }
	}
}
