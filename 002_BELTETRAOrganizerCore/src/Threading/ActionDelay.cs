using System;
using static BELTETRA.Core.Check;

namespace BELTETRA.Organizer.Core.Threading
{
	/// <summary>
	/// Debounces an action. Repeated Execute calls within the wait time collapse into a single run
	/// after calls stop. With the default 300 ms, the waiting loop polls every 50 ms.
	/// </summary>
	public class ActionDelay
	{
		public ActionDelay(IThreadPool threadPool, Action action)
			: this(threadPool, action, 300)
		{
		}

		public ActionDelay(IThreadPool threadPool, Action action, double waitTimeMilliseconds)
		{
			Require.IsNotNull(threadPool, "threadPool");
			Require.IsNotNull(action, "action");
			Require.IsTrue(waitTimeMilliseconds > 0, "Must be > zero");

			this.threadPool = threadPool;
			this.action = action;
			this.waitTimeMilliseconds = waitTimeMilliseconds;
			// The poll interval is a sixth of the wait time, but never below 5 ms. For example,
			// 300 gives 50 and 20 gives 5.
			this.sleepTime = Math.Max(5, (int) (waitTimeMilliseconds/6));
		}

		public void ForceExecute()
		{
			// Runs the action at once on the caller's thread, bypassing the delay and any pending
			// run.
			action.Invoke();
		}
		
		public void Execute()
		{
			lock (this)
			{
				// While a run is pending, a new call only pushes back the deadline.
				if (waitItem != null)
				{
					// Update the last execution time, since the action could currently be in the process 
					// of waiting.  It does this every iteration. Since we dont have to create a new work
					// item when the action is currently waiting, just update the last execution time and 
					// let that action complete at its own time.
					lastExecution = DateTime.Now;
					return;
				}

				lastExecution = DateTime.Now;
				waitItem = new ActionWorkItem(() =>
				{
					// lastExecution is read outside the lock, so a call made just as the wait ends
					// may be folded into this run.
					while (lastExecution.AddMilliseconds(waitTimeMilliseconds) > DateTime.Now)
					{
						System.Threading.Thread.Sleep(sleepTime);
					}
					lastExecution = DateTime.Now;
					// The item is cleared before the action runs, so a call made during the run, or
					// after a run that threw, starts a new run.
					lock (this)
					{
						waitItem = null;
					}
					action();
				});

				threadPool.Submit(waitItem);
			}
		}

		private IThreadPool threadPool;
		private Action action;
		private IWorkItem waitItem;
		private DateTime lastExecution = DateTime.MinValue;
		private int sleepTime;
		private double waitTimeMilliseconds;
	}
}
