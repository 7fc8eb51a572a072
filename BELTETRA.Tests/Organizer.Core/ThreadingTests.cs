/*
 * Checks the threading helpers through their public calls. Both IThreadPool implementations must
 * run a plain delegate and an ActionWorkItem, and a CountdownEvent counts the two runs. The
 * concurrent and the locking priority queue get the same sequence of enqueues, priorizing and
 * removals, and must end up in the same order. ActionDelay is driven in bursts and must run once
 * per burst, after its delay, and must also run again after a run that threw and after a call made
 * during a run.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using BELTETRA.Organizer.Core.Threading;
using Xunit;

namespace BELTETRA.Tests.OrganizerCore
{
    public class ThreadingTests
    {
        [Fact]
        public void ThreadPoolsRunSubmittedWork()
        {
            // The pool type is fully qualified because System.Threading also declares a
            // ThreadPool, so the short name would be ambiguous. Each pool is then used only
            // through IThreadPool.
            foreach (IThreadPool pool in new IThreadPool[] { new BELTETRA.Organizer.Core.Threading.ThreadPool(), new TaskFactoryThreadPool() })
            {
                // The count of 2 is one signal per Submit overload. Wait returns false when the 30
                // s run out, so a pool that drops work fails the assert instead of hanging the
                // test.
                using (var done = new CountdownEvent(2))
                {
                    pool.Submit(() => done.Signal());
                    pool.Submit(new ActionWorkItem(() => done.Signal()));
                    Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
                }
            }
        }

        [Fact]
        public void PriorityQueuesPutPriorizedItemsFirst()
        {
            var concurrent = new ConcurrentPriorityQueue<int>();
            var locking = new LockingPriorityQueue<int>();
            // On an empty queue, TryDequeue and TryPeek return a value without HasValue rather
            // than throwing.
            Assert.False(concurrent.TryDequeue().HasValue);
            Assert.False(locking.TryPeek().HasValue);
            foreach (int i in new[] { 1, 2, 3, 4 })
            {
                concurrent.Enqueue(i);
                locking.Enqueue(i);
            }
            // Trace: after 1..4 the queue is [1,2,3,4]. EnqueueWithPriority(9) gives [9,1,2,3,4],
            // priorizing 3 gives [3,9,1,2,4], and removing 1 gives the asserted [3,9,2,4].
            concurrent.EnqueueWithPriority(9);
            locking.EnqueueWithPriority(9);
            Assert.True(concurrent.TryPriorize(3));
            // 7 was never enqueued, so TryPriorize reports false and the order is unchanged.
            Assert.False(concurrent.TryPriorize(7));
            locking.Priorize(3);
            // TryDequeue with an item removes that item wherever it sits, not just the head.
            Assert.True(concurrent.TryDequeue(1));
            locking.Dequeue(1);

            Assert.Equal(new[] { 3, 9, 2, 4 }, concurrent.ToArray());
            Assert.Equal(new[] { 3, 9, 2, 4 }, locking.ToArray());
            // TryPeek leaves the head in place; the next dequeue still returns 3.
            Assert.Equal(3, concurrent.TryPeek().Value);
            Assert.Equal(new[] { 3, 9, 2 }, new[] { concurrent.TryDequeue().Value, concurrent.TryDequeue().Value, concurrent.TryDequeue().Value });
            Assert.Equal(new[] { 3, 9, 2 }, new[] { locking.TryDequeue().Value, locking.TryDequeue().Value, locking.TryDequeue().Value });
            // Four items minus three dequeued leaves only 4 in the concurrent queue. The locking
            // queue also holds 4, and Clear must empty both.
            Assert.Equal(1, concurrent.Count);
            concurrent.Clear();
            locking.Clear();
            Assert.True(concurrent.IsEmpty && locking.IsEmpty);
        }

        [Fact]
        public void ActionDelayRunsOnceAfterTheLastCallOfABurst()
        {
            int runs = 0;
            var watch = new Stopwatch();
            var ran = new AutoResetEvent(false);
            // The action stops the stopwatch itself, so ElapsedMilliseconds measures from the
            // start of the burst to the run.
            var delay = new ActionDelay(new TaskFactoryThreadPool(), () => { Interlocked.Increment(ref runs); watch.Stop(); ran.Set(); }, 500);

            // A single call and a burst of three calls 20 ms apart each give one run, so runs ends
            // at 2.
            foreach (int calls in new[] { 1, 3 })
            {
                watch.Restart();
                for (int i = 0; i < calls; i++)
                {
                    delay.Execute();
                    Thread.Sleep(20);
                }
                Assert.True(ran.WaitOne(TimeSpan.FromSeconds(30)));
                Assert.True(watch.ElapsedMilliseconds >= 500, "ran after " + watch.ElapsedMilliseconds + " ms");
                // The run is over only once the action has returned.
                Thread.Sleep(200);
            }
            Assert.Equal(2, runs);

            // A run that throws, or a call made while the action runs, is followed by another run.
            runs = 0;
            var running = new ManualResetEvent(false);
            var release = new ManualResetEvent(false);
            // A 50 ms delay keeps the second scenario short. The first run throws, and every later
            // run blocks on release until the test lets it go.
            delay = new ActionDelay(new TaskFactoryThreadPool(), () =>
            {
                int run = Interlocked.Increment(ref runs);
                ran.Set();
                if (run == 1)
                    throw new InvalidOperationException();
                running.Set();
                release.WaitOne();
            }, 50);
            delay.Execute();
            Assert.True(ran.WaitOne(TimeSpan.FromSeconds(30)));
            // The pause lets the failed run finish before the next Execute.
            Thread.Sleep(200);
            delay.Execute();
            Assert.True(ran.WaitOne(TimeSpan.FromSeconds(5)), "no run after a failed one");
            Assert.True(running.WaitOne(TimeSpan.FromSeconds(30)));
            // This call arrives while run 2 is blocked on release. A third run must follow, and
            // because release is a manual-reset event that stays set, run 3 returns at once.
            delay.Execute();
            release.Set();
            Assert.True(ran.WaitOne(TimeSpan.FromSeconds(5)), "no run for the call made during a run");
            Assert.Equal(3, runs);
        }
    }
}
