/*
 * Times a block of work. The constructor starts a token from the benchmark logger and Dispose
 * stops it, so the object is meant to wrap the measured work in a using block. Unless CancelAction
 * was called first, Dispose then passes the elapsed milliseconds to the post-action through the UI
 * dispatcher.
 */
using System;
using Melnotro.Edp.Search.Common.Interfaces.Benchmark;
using Melnotro.Edp.Search.Common.Interfaces.Gui;

namespace Melnotro.Edp.Search.Common.View.Utils
{
    public class Benchmark : IDisposable
    {
        private readonly IBenchmarkLogger logger;
        private readonly IUiDispatcher dispatcher;
        private readonly Action<long> postAction;
        /// <summary>
        /// Set by CancelAction; once true, Dispose still stops the timer but skips the post-action.
        /// </summary>
        private bool actionCanceled;
        private IBenchmarkToken token;

        public Benchmark(IBenchmarkLogger logger, IUiDispatcher dispatcher, string description, Action<long> postAction)
        {
            this.logger = logger;
            this.dispatcher = dispatcher;
            this.postAction = postAction;
            this.token = logger.Start(description);
        }

        public Benchmark(IBenchmarkLogger logger, string description)
              : this(logger, dispatcher: null, description: description, postAction: null)
        {
            this.logger = logger;
            this.token = logger.Start(description);
        }

        public void CancelAction()
        {
            actionCanceled = true;
        }

        public void Dispose()
        {
            if (token != null)
            {
                logger.Stop(token);
                if (!actionCanceled)
                {
                    // Runs only when a dispatcher was supplied. The two-argument constructor
                    // passes a null dispatcher, so nothing is invoked in that case.
                    dispatcher?.Invoke(() => { postAction?.Invoke(token.GetElapsedMs()); });
                }
            }
        }
    }
}
