/*
 * Runs the sync engine on the in-memory folders. AnalyzeSyncCmd compares a source and a target
 * tree with a compare strategy and collects actions, RunSyncCmd executes them, and SyncController
 * does both. Also checks MatchMaker, which pairs two lists by a predicate and either reports
 * leftovers or fills the gaps with placeholders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BELTETRA.Organizer.Core.Pairing;
using BELTETRA.Organizer.Core.Sync;
using Xunit;

namespace BELTETRA.Tests.OrganizerCore
{
    public class SyncTests
    {
        private static MemFolder Source()
        {
            // a.txt differs in text and is newer in the source; c.txt differs in text and length
            // but is older; so the strategies disagree on which files to update.
            var source = new MemFolder("src").File("a.txt", "new", 2).File("b.txt", "same", 1).File("c.txt", "xyz", 1);
            source.Folder("sub").File("d.txt", "deep", 1);
            source.Folder("both").File("f.txt", "1", 1);
            return source;
        }

        private static MemFolder Target()
        {
            var target = new MemFolder("dst").File("a.txt", "old", 1).File("b.txt", "same", 1).File("c.txt", "abcd", 3).File("e.txt", "gone", 1);
            target.Folder("both");
            target.Folder("gone").File("g.txt", "x", 1);
            return target;
        }

        private static string Describe(SyncActionContainer actions)
        {
            // Passing true includes destructive actions, and the descriptions come back ordered
            // created, updated, deleted.
            return string.Join(",", actions.GetAllowedActionsSorted(true).Select(a => a.Description));
        }

        [Fact]
        public void AnalyzesWithEachStrategyAndRunsTheActions()
        {
            var updates = new[] { "Updated a.txt", "Updated c.txt", "Updated a.txt,Updated c.txt" };
            int i = 0;
            foreach (ICompareStrategy strategy in CompareStrategyCollection.GetAllCompareStrategies())
            {
                var analyze = new AnalyzeSyncCmd(Source(), Target(), strategy);
                // sub is missing from the target and is created whole; both exists on each side,
                // so only its file is created; e.txt and gone exist only in the target.
                Assert.Equal("Created sub,Created f.txt," + updates[i++] + ",Deleted e.txt,Deleted gone", Describe(analyze.Execute(null)));
                Assert.StartsWith("Processing directory: src", analyze.Monitorable.ProgressStatus.StatusDescription);
            }

            MemFolder source = Source(), target = Target();
            SyncActionContainer actions = new AnalyzeSyncCmd(source, target, new BinaryCompareStrategy()).Execute(null);
            Assert.True(actions.ContainsDestructiveActions);
            // Without destructive actions there are four entries: the two creates and two updates
            // that run next.
            Assert.Equal(4, actions.CreateAnalysisResult(false).Count);
            var run = new RunSyncCmd(actions);
            SyncResult result = run.Execute(null);
            Assert.Equal(new[] { "Created: 2", "Updated: 2" }, result.Summary);
            Assert.Equal(4, run.Monitorable.ProgressStatus.Current);
            Assert.Equal(4, run.Monitorable.ProgressStatus.Maximum);
            // Deletions are held back by default, so e.txt survives the first run.
            Assert.Contains("e.txt", target.Listing);

            actions = new SyncController(new DateTimeCompareStrategy()).Synchronize(null, source, target);
            Assert.Equal("Deleted e.txt,Deleted gone", Describe(actions));
            actions.AddAction(new MemAction("Failed", "x", 0, false, () => { throw new IOException("disk full"); }));
            result = new RunSyncCmd(actions) { AllowDestructiveActions = true }.Execute(null);
            // The throwing action is counted as Failed with its message, while the deletions still
            // run and the trees end up equal.
            Assert.Equal(new[] { "Deleted: 2", "Failed: 1" }, result.Summary);
            Assert.Equal("Failed: Failed x | Reason: disk full", Assert.Single(result.ErrorMessages));
            Assert.Equal(source.Listing, target.Listing);
        }

        [Fact]
        public void MatchMakerPairsByEqualityAndFillsGaps()
        {
            var right = new List<string> { "b", "d" };
            PairingResult<string> result = new MatchMaker<string>().Match(new[] { "a", "B", "c" }, right, (l, r) => l.ToLower() == r);
            Assert.Equal("B=b", string.Join(",", result.Pairs.Select(p => p.Left + "=" + p.Right)));
            Assert.Equal(new[] { "a", "c" }, result.LeftRemainders);
            Assert.Equal(new[] { "d" }, result.RightRemainders);
            // Matched items are removed from the right list that was passed in.
            Assert.Equal(new[] { "d" }, right);

            result = new MatchMaker<string>(() => "?", () => "!").Match(new[] { "a", "B" }, new List<string> { "b", "d" }, (l, r) => l.ToLower() == r);
            // Unmatched left items pair with the right-hand placeholder and unmatched right items
            // with the left-hand one, so no remainders are left.
            Assert.Equal("a=!,B=b,?=d", string.Join(",", result.Pairs.Select(p => p.Left + "=" + p.Right)));
            Assert.Empty(result.LeftRemainders.Concat(result.RightRemainders));
        }
    }
}
