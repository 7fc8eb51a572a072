/*
 * Connects a monitorable to a progress display, passing each update and the completion status on
 * to the display. On completion the monitor disposes itself, which detaches both handlers and
 * disposes the display, so one monitor serves one run.
 */
using System;
using BELTETRA.Core;

namespace BELTETRA.Organizer.Core.ProgressMonitoring
{
	public class ProgressMonitor : IDisposable
	{
		private IMonitorable monitorable;
		private IProgressDisplay progressDisplay;

		protected ProgressMonitor()
		{
		}

		public ProgressMonitor(IMonitorable monitorable, IProgressDisplay progressDisplay)
		{
			Check.Require.IsNotNull(monitorable, "monitorable");
			Check.Require.IsNotNull(progressDisplay, "progressDisplay");

			this.monitorable = monitorable;
			this.progressDisplay = progressDisplay;

			this.monitorable.ProgressUpdated += new ProgressUpdateEventHandler(monitorable_ProgressUpdated);
			this.monitorable.Completed += new ProgressCompleteEventHandler(monitorable_Completed);
		}

		void monitorable_Completed(IMonitorable monitoredObject, IProgressStatus status)
		{
			this.progressDisplay.UpdateProgress(status);
			// Runs after the final status has been shown, so the display receives completion
			// before it is disposed.
			this.Dispose();
		}

		void monitorable_ProgressUpdated(IMonitorable monitoredObject, IProgressStatus status)
		{
			this.progressDisplay.UpdateProgress(status);
		}

		public virtual void Dispose()
		{
			// Detached first, so later updates of the monitorable no longer reach the display.
			this.monitorable.ProgressUpdated -= monitorable_ProgressUpdated;
			this.monitorable.Completed -= monitorable_Completed;
			this.progressDisplay.Dispose();
		}

		public virtual void ShowDialog()
		{
			// Only forwards to the display; updates keep arriving through the attached handlers
			// either way.
			this.progressDisplay.ShowDialog();
		}

		public virtual void Show()
		{
			this.progressDisplay.Show();
		}
	}
}
