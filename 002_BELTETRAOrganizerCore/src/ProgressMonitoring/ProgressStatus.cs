/*
 * Mutable progress snapshot holding a maximum, a current value that starts at zero, a description,
 * and whether progress is measurable.
 */
using System;
using BELTETRA.Core;

namespace BELTETRA.Organizer.Core.ProgressMonitoring
{
	public class ProgressStatus : IProgressStatus, ICloneable<IProgressStatus>
	{
		public ProgressStatus()
			: this(string.Empty)
		{
		}

		public ProgressStatus(string initialText)
		{
			this.StatusDescription = initialText;
			this.CanMeasure = false;
		}

		/// <summary>
		/// A known maximum makes progress measurable; the text-only constructors set CanMeasure
		/// false.
		/// </summary>
		public ProgressStatus(int maximum, string initialText)
		{
			this.Maximum = maximum;
			this.StatusDescription = initialText;
			this.CanMeasure = true;
		}

		#region IProgressStatus Members

		public int Maximum { get; set; }

		public int Current { get; set; }

		public bool CanMeasure { get; set; }

		public string StatusDescription { get; set; }

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Copies all four properties into a new object, so later changes on either side stay
		/// separate.
		/// </summary>
		public IProgressStatus Clone()
		{
			return new ProgressStatus()
			{
				Maximum = this.Maximum,
				Current = this.Current,
				CanMeasure = this.CanMeasure,
				StatusDescription = this.StatusDescription
			};
		}

		#endregion
	}
}
