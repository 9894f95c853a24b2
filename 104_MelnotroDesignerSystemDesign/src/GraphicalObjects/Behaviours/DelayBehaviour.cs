/*
 * Reports for 200 ms after Start that a delay is still running. Before the first Start, IsActive
 * is false.
 */
using System.Timers;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours
{
    public class DelayBehaviour : BehaviourBase
    {
        private const int DragDelay = 200;
        private Timer timer;

        public void Start()
        {   
            // Because AutoReset is false, the timer fires once and Enabled turns false after that.
            // Each call to Start replaces the previous timer.
            timer = new Timer(DragDelay) {AutoReset = false};
            timer.Start();
        }

        public bool IsActive
        {
            get
            {
                return timer?.Enabled ?? false;
            }
        }
    }
}
