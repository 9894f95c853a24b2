using System;
using System.Collections.Generic;
using System.Threading;
using FPGA.PinMapper.Infrastructure;
using Xunit;

namespace Fpga.Tests
{
    /// <summary>
    /// The scheduler that runs the pin mapper's queued actions on the window's synchronization context.
    /// </summary>
    public class SchedulerTests
    {
        private sealed class PumpedContext : SynchronizationContext
        {
            private readonly Queue<Action> posted = new Queue<Action>();
            public override void Post(SendOrPostCallback d, object state) => posted.Enqueue(() => d(state));
            public void Pump() { while (posted.Count > 0) posted.Dequeue()(); }
        }

        [Fact]
        public void Scheduler_RunsWorkQueuedByARunningActionAndKeepsRunningAfterAFailure()
        {
            var previous = SynchronizationContext.Current;
            var context = new PumpedContext();
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                var scheduler = new CurrentContextActionScheduler();
                var ran = new List<string>();
                scheduler.Schedule(() => { ran.Add("a"); scheduler.Schedule(() => ran.Add("b")); });
                context.Pump();
                scheduler.Schedule(() => throw new InvalidOperationException());
                context.Pump();
                scheduler.Schedule(() => ran.Add("c"));
                context.Pump();

                Assert.Equal(new[] { "a", "b", "c" }, ran);
                Assert.True(scheduler.IsEmpty);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }
    }
}
