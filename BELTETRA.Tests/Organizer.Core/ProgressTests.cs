/*
 * Checks that ProgressMonitor forwards each progress change of a Monitorable to a display and
 * disposes the display on completion. It also checks that AsyncFunc runs its work on the thread
 * pool, keeps the result, and raises Completed even when the work throws.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using BELTETRA.Organizer.Core.ProgressMonitoring;
using Xunit;

namespace BELTETRA.Tests.OrganizerCore
{
    public class ProgressTests
    {
        private class Display : IProgressDisplay
        {
            public List<string> Shown = new List<string>();
            public void UpdateProgress(IProgressStatus status) { Shown.Add(status.Current + "/" + status.Maximum + " " + status.StatusDescription); }
            public void ShowDialog() { }
            public void Show() { }
            public void Dispose() { Shown.Add("disposed"); }
        }

        [Fact]
        public void MonitorReportsProgressAndAsyncFuncFinishes()
        {
            var monitorable = new Monitorable(3, "Start");
            var display = new Display();
            new ProgressMonitor(monitorable, display);
            IProgressStatus seen = null;
            var done = new ManualResetEventSlim();
            monitorable.Completed += (m, s) => done.Set();
            monitorable.ProgressUpdated += (m, s) => seen = s;
            monitorable.IncreaseProgressByOne();
            monitorable.SetCurrentProgress(2, "Copying");
            Assert.Equal("Copying", seen.StatusDescription);
            // The status handed to ProgressUpdated is a separate object from the monitorable's
            // current status.
            Assert.NotSame(seen, monitorable.ProgressStatus);

            var func = new AsyncFunc<int>(monitorable, () => { monitorable.IncreaseProgressByOne(); return 42; });
            new BELTETRA.Organizer.Core.Threading.ThreadPool().Submit(func);
            // The work runs on a pool thread, so the test waits for the Completed signal, with a
            // timeout, before reading the result.
            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            Assert.Equal(42, func.Result);
            // Trace: one step shows 1/3 Start, setting 2 with new text shows 2/3 Copying, and the
            // async step shows 3/3; one more 3/3 update arrives before the display is disposed.
            Assert.Equal(new[] { "1/3 Start", "2/3 Copying", "3/3 Copying", "3/3 Copying", "disposed" }, display.Shown);

            bool completed = false;
            var failing = new Monitorable();
            failing.Completed += (m, s) => completed = true;
            Assert.Throws<InvalidOperationException>(() => new AsyncFunc<int>(failing, () => { throw new InvalidOperationException(); }).DoWork());
            // Completed is raised even though the work threw and the exception reached the caller.
            Assert.True(completed);
        }
    }
}
