/*
 * IThreadPool backed by a TaskFactory. Work items are wrapped in an action, and every action is
 * started as a task.
 */
using System;
using System.Threading.Tasks;

namespace BELTETRA.Organizer.Core.Threading
{
	public class TaskFactoryThreadPool : IThreadPool
	{
		public void Submit(IWorkItem workItem)
		{
			// The lambda defers DoWork until the task runs.
			Submit(() => workItem.DoWork());
		}

		public void Submit(Action action)
		{
			taskFactory.StartNew(action);
		}

		private TaskFactory taskFactory = new TaskFactory();
	}
}
