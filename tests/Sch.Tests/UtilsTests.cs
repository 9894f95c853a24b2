using System.Collections.Concurrent;
using System.Threading;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Base.Utils.FormulaEvaluator;
using rt_basic;
using Xunit;

namespace Sch.Tests
{
    /// <summary>
    /// Grid rounding of rectangles, parameter formulas and the host's special folders of the
    /// schematic base library.
    /// </summary>
    public class UtilsTests
    {
        [Fact]
        public void GridRounding_OfARectAtNegativeCoordinatesGoesToTheNextGridLines()
        {
            var rect = new TRect { Left = -13, Bottom = -27, Right = -3, Top = -7 };

            var extended = rect.ExtendToGrid(10);
            var shrunk = rect.ShrinkToGrid(10);

            Assert.Equal(new[] { -20, -30, 0, 0 }, new[] { extended.Left, extended.Bottom, extended.Right, extended.Top });
            Assert.Equal(new[] { -10, -20, -10, -10 }, new[] { shrunk.Left, shrunk.Bottom, shrunk.Right, shrunk.Top });
        }

        [Fact]
        public void Formula_UsesAParameterOfZeroAsANumber()
        {
            var evaluator = new FormulaEvaluator(false);
            evaluator.Add("Offset", "0");
            evaluator.Add("Total", "=Offset+1");

            Assert.Equal("1", evaluator.Evaluate()["Total"]);
        }

        /// <summary>
        /// A background thread asks for a special folder first; the main thread asks for one
        /// while the background request waits for it. Both get their folder.
        /// </summary>
        [Fact]
        public void SpecialFolders_AskedFromABackgroundThreadAndTheMainThreadAtOnce_AreBothAnswered()
        {
            var mainLoop = new MainLoop();
            var initialised = new ManualResetEventSlim();
            var mainInit = false;
            var main = new Thread(() =>
            {
                System.Threading.SynchronizationContext.SetSynchronizationContext(mainLoop);
                mainInit = Melnotro.Sch.Base.Utils.SynchronizationContext.Instance.Init();
                initialised.Set();
                foreach (var work in mainLoop.Queue.GetConsumingEnumerable())
                {
                    work();
                }
            }) { IsBackground = true };
            main.Start();
            initialised.Wait();
            Assert.True(mainInit, "the main context was set up before");

            var utils = new ClientUtils();
            var mainDone = new ManualResetEventSlim();
            var backgroundDone = new ManualResetEventSlim();
            mainLoop.Post(_ =>
            {
                // The main thread is busy until the background request waits for it.
                SpinWait.SpinUntil(() => mainLoop.Queue.Count > 0);
                utils.SpecialFolder_MelnotroSystem();
                mainDone.Set();
            }, null);
            new Thread(() =>
            {
                utils.SpecialFolder_DesignTemplates();
                backgroundDone.Set();
            }) { IsBackground = true }.Start();

            Assert.True(mainDone.Wait(10000) && backgroundDone.Wait(10000), "the special folders were not answered (deadlock)");
        }

        /// <summary>The host's main thread: runs what is posted to it, one after another.</summary>
        private sealed class MainLoop : System.Threading.SynchronizationContext
        {
            public BlockingCollection<System.Action> Queue { get; } = new BlockingCollection<System.Action>();

            public override void Post(SendOrPostCallback d, object state)
            {
                Queue.Add(() => d(state));
            }
        }
    }
}
