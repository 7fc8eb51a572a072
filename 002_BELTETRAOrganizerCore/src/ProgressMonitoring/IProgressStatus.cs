/*
 * Progress snapshot: Current against Maximum, a CanMeasure flag, and a status description text.
 */
namespace BELTETRA.Organizer.Core.ProgressMonitoring
{
    public interface IProgressStatus
    {
        int Maximum { get; }
        int Current { get; }
        bool CanMeasure { get; }
        string StatusDescription { get; }
    }
}
