using System.Diagnostics;
using Melnotro.Sch.DataModel;
using Melnotro.Sch.DataModel.Utils;
using NLog;
using RT_AnalyticsMonitorInterface;
using SCHInterfaces;

namespace Melnotro.Sch.Core.Utils
{
    /// <summary>
    /// Times drag phases Begin, InProgress and Finishing, sending them to the analytics monitor
    /// when it is enabled and to the log.
    /// </summary>
    public class FeatureTracker : IFeatureTracker
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private const string MessagePrefix = "[FeatureTracking]";

        private const string ScopeSelection = "Sch.DragSelection";
        private const string ScopePart = "Sch.DragPart";

        private const string FeatureBegin = "Begin";
        private const string FeatureInProgress = "InProgress";
        private const string FeatureFinishing = "Finishing";

        private enum TrackingState
        {
            Idle,
            Begin,
            InProgress,
            Finishing,
        }
        
        private readonly Stopwatch stopwatch = new Stopwatch();

        private IAnalyticsMonitor analyticsMonitor;

        // Multiple DragControllers may exist at the same time
        // This tracking is only for ensuring proper nesting of functions in DragController
        private int dragCount;

        private TrackingState trackingState;
        private string currentScope;

        /// <summary>
        /// The monitor is fetched lazily and stays null if the host client or its API is missing.
        /// </summary>
        private void Init()
        {
            if (analyticsMonitor == null)
            {
                analyticsMonitor = DXP.GlobalVars.Client?.GetClientAPI()?.GetAnalyticsMonitor();
            }
        }

        /// <summary>
        /// Any out-of-order call ends here, dropping the nest count and scope; events already
        /// started are left open.
        /// </summary>
        private void Reset()
        {
            currentScope = null;
            trackingState = TrackingState.Idle;
            dragCount = 0;
            stopwatch.Stop();
        }

        private void LogTimeAndRestart(string feature)
        {
            Logger.Info($"{MessagePrefix} {currentScope}.{feature}: {stopwatch.Elapsed:g}");
            stopwatch.Restart();
        }

        public void DragBegin()
        {
            // Begin is allowed again only for nested drags before a scope is chosen.
            if (!trackingState.OneOf(TrackingState.Idle, TrackingState.Begin))
            {
                Logger.Error($"{MessagePrefix} Tracking begin called from running process");
                Reset();
                return;
            }

            dragCount++;
            if (dragCount != 1)
            {
                // If nested DragBegin is called, we need to start only once
                return;
            }

            Init();
            // Begin stays open for both scopes until DragComponent or DragSelection picks one and
            // cancels the other.
            if (analyticsMonitor?.GetEnabled() ?? false)
            {
                // We need to have terminating events for both scopes since we don't know yet
                // which one we will switch to - it gets defined only after DragComponent or DragSelection call
                analyticsMonitor.TrackFeatureStart(ScopePart, FeatureBegin);
                analyticsMonitor.TrackFeatureStart(ScopeSelection, FeatureBegin);
            }

            stopwatch.Restart();
            trackingState = TrackingState.Begin;
        }

        /// <summary>
        /// Stops Begin for the chosen scope, cancels it for the other, and opens InProgress for the
        /// chosen one.
        /// </summary>
        private void SetupScope(string scopeToSet, string scopeToCancel)
        {
            if (analyticsMonitor?.GetEnabled() ?? false)
            {
                // Cancel unused scope and start actual one
                analyticsMonitor.TrackFeatureCancel(scopeToCancel, FeatureBegin);
                analyticsMonitor.TrackFeatureStop(scopeToSet, FeatureBegin);
                analyticsMonitor.TrackFeatureStart(scopeToSet, FeatureInProgress);
            }
            currentScope = scopeToSet;

            LogTimeAndRestart(FeatureBegin);
            trackingState = TrackingState.InProgress;
        }

        /// <summary>
        /// Defines second (actual) scope for tracking - component drag
        /// </summary>
        public void DragComponent()
        {
            if (trackingState != TrackingState.Begin)
            {
                Logger.Error($"{MessagePrefix} Tracking component drag called from state: {trackingState}");
                Reset();
                return;
            }

            SetupScope(ScopePart, ScopeSelection);
        }

        /// <summary>
        /// Second (actual) scope for tracking - selection drag
        /// </summary>
        public void DragSelection()
        {
            if (trackingState != TrackingState.Begin)
            {
                Logger.Error($"{MessagePrefix} Tracking selection drag called from state: {trackingState}");
                Reset();
                return;
            }

            SetupScope(ScopeSelection, ScopePart);
        }

        /// <summary>
        /// Ends InProgress and Begin items with new (terminating) Finishing scope
        /// </summary>
        public void DragFinishing()
        {
            if (trackingState != TrackingState.InProgress || currentScope == null)
            {
                Logger.Error($"{MessagePrefix} Tracking finishing called from state: {trackingState} and scope: {currentScope ?? "unknown"}");
                Reset();
                return;
            }

            if (analyticsMonitor?.GetEnabled() ?? false)
            {
                analyticsMonitor.TrackFeatureStop(currentScope, FeatureInProgress);
                analyticsMonitor.TrackFeatureStart(currentScope, FeatureFinishing);
            }

            LogTimeAndRestart(FeatureInProgress);
            trackingState = TrackingState.Finishing;
        }

        /// <summary>
        /// Each begin needs a matching end; only the outermost end closes Finishing and resets.
        /// From Begin no Finishing stop is sent.
        /// </summary>
        public void DragEnd()
        {
            if (trackingState != TrackingState.Begin)
            {
                if (trackingState != TrackingState.Finishing || currentScope == null)
                {
                    Logger.Error($"{MessagePrefix} Tracking end called from state: {trackingState} and scope: {currentScope ?? "unknown"}");
                    Reset();
                    return;
                }
            }

            dragCount--;
            if (dragCount < 0)
            {
                Logger.Error($"{MessagePrefix} Tracking end called too many times");
                Reset();
                return;
            }
            if (dragCount == 0)
            {
                if (trackingState != TrackingState.Begin)
                {
                    // Ensures terminating event for scope. If no drag (e.g. only single click happened)
                    // there is already Begin scope, hence no need to stop scope here.
                    if (analyticsMonitor?.GetEnabled() ?? false)
                    {
                        analyticsMonitor.TrackFeatureStop(currentScope, FeatureFinishing);
                    }

                    LogTimeAndRestart(FeatureFinishing);
                }

                Reset();
            }
        }

        public bool InDrag()
        {
            return dragCount > 0;
        }
    }
}
