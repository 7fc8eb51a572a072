/*
 * Holds a progress status and raises ProgressUpdated after each setter changes it, and Completed
 * when Finish is called, synchronously on the caller's thread. Handlers and readers get a clone of
 * the status, so they cannot change the status held here.
 */
namespace BELTETRA.Organizer.Core.ProgressMonitoring
{
	public class Monitorable : IMonitorable
	{
		protected ProgressStatus status;

		public event ProgressUpdateEventHandler ProgressUpdated;
		public event ProgressCompleteEventHandler Completed;

		public Monitorable()
		{
			this.status = new ProgressStatus();
		}

		/// <summary>
		/// Only the constructor that takes a maximum makes the status measurable; the other two
		/// leave CanMeasure false.
		/// </summary>
		public Monitorable(string initialStatusDescription)
		{
			this.status = new ProgressStatus(initialStatusDescription);
		}

		public Monitorable(int maximum, string initialStatusDescription)
		{
			this.status = new ProgressStatus(maximum, initialStatusDescription);
		}

		public IProgressStatus ProgressStatus
		{
			get
			{
				return this.status.Clone();
			}
		}

		public void SetStatusDescription(string description)
		{
			this.status.StatusDescription = description;
			OnProgressUpdated();
		}

		public void SetCurrentProgress(int progress)
		{
			this.status.Current = progress;
			OnProgressUpdated();
		}

		public void SetMaximum(int maximum)
		{
			this.status.Maximum = maximum;
			OnProgressUpdated();
		}

		public void IncreaseProgressByOne()
		{
			// Reads Current from the cloned snapshot and sets it one higher. Example: Current 4
			// becomes 5, and one ProgressUpdated is raised.
			SetCurrentProgress(this.ProgressStatus.Current + 1);
		}

		public void SetCurrentProgress(int progress, string description)
		{
			this.status.Current = progress;
			this.status.StatusDescription = description;
			OnProgressUpdated();
		}

		public void Finish()
		{
			OnCompleted();
		}

		protected void OnProgressUpdated()
		{
			if (ProgressUpdated != null)
			{
				ProgressUpdated(this, this.ProgressStatus);
			}
		}

		protected void OnCompleted()
		{
			if (Completed != null)
			{
				Completed(this, this.ProgressStatus);
			}
		}
	}
}
