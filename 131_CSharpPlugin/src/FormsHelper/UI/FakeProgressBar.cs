/*
 * Runs an action on the thread pool while blocking the caller. It advances the host progress by
 * one step per interval for at most 100 intervals, then reports the rest so the counts add up to
 * 100.
 */
using System;
using System.Threading.Tasks;


namespace CSharpPlugin.FormsHelper.UI
{
    class FakeProgressBar
    {
        int stepsPassed;

        public FakeProgressBar()
        {
            stepsPassed = 0;
        }

        public void Start(Action action, int stepIntervalMilliseconds)
        {
            var task = System.Threading.Tasks.Task.Run(() => action());

            while (!task.IsCompleted)
            {
                System.Threading.Thread.Sleep(stepIntervalMilliseconds);
                if (stepsPassed < 100)
                {
                    DXP.Utils.PercentUpdate();
                    stepsPassed++;
                }
            }

            DXP.Utils.PercentUpdateByNumber(100 - stepsPassed);
            // GetResult rethrows any exception from the action on the caller's thread.
            task.GetAwaiter().GetResult();
        }
    }
}
