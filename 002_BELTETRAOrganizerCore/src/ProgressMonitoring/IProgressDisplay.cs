/*
 * A disposable view fed IProgressStatus updates, shown through either ShowDialog or Show.
 */
using System;

namespace BELTETRA.Organizer.Core.ProgressMonitoring
{
    public interface IProgressDisplay : IDisposable
    {
        void UpdateProgress(IProgressStatus status);
        void ShowDialog();
        void Show();
    }
}
