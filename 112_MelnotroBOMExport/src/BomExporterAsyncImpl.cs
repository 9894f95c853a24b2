namespace Melnotro.BOM.Export
{
    using System;
    using System.Runtime.ExceptionServices;

    /// <summary>
    /// Base class for custom BOM exporters.
    /// </summary>
    public abstract class BomExporterAsyncImpl : BomExporterImpl
    {
        /// <inheritdoc/>
        public override string[] Export()
        {
            // Blocks the calling thread until ExportAsync completes, so a derived class only has
            // to implement the asynchronous path.
            try
            {
                return ExportAsync().Result;
            }
            catch (AggregateException ex)
            {
                // We want to mask Task.Result method to not make a user confused by
                // unwrapping an exception that were thrown in async code. It is quite
                // hard to catch them if the exporter ported to asynchronous design.
                // Also we re-throw the original exception that can help a (post)designer
                // to undertand the exception and eliminate it.
                ExceptionDispatchInfo.Capture(ex.Flatten().InnerException).Throw();
                // Never reached, since Throw always raises; it only satisfies the rule that every
                // path returns or throws.
                throw;  // Just for compiler rule doesn't cause a warning.
            }
        }
    }
}
