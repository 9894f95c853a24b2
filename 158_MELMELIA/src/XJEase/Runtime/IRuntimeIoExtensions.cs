/*
 * Sends text to the runtime output tagged as text, error or debug. The params overloads run
 * string.Format first and pass the result on with no format settings. PrintConnTestOutput renders
 * connection-test errors as formatted HTML output and then reports a simplified copy of the same
 * errors to the user interaction layer.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.ConnectionTest;
using MELMELIA.Runtime.Output;
using MELMELIA.XJEase.Runtime.Execution.RuntimeInteraction;

namespace MELMELIA.XJEase.Runtime
{
    internal static class IRuntimeIoExtensions
    {
        public static void PrintText(this IRuntimeIo io, string text, OutputFormatSettings format = null)
        {
            io.Output.TextOutput(OutputTextType.Text, format, text);
        }

        public static void PrintText(this IRuntimeIo io, string format, params object[] args)
        {
            // The arguments must match the placeholders in format, or string.Format throws a
            // FormatException.
            PrintText(io, string.Format(format, args));
        }

        public static void PrintError(this IRuntimeIo io, string text, OutputFormatSettings format = null)
        {
            io.Output.TextOutput(OutputTextType.Error, format, text);
        }

        public static void PrintError(this IRuntimeIo io, string format, params object[] args)
        {
            PrintError(io, string.Format(format, args));
        }

        public static void PrintFormattedOutput(this IRuntimeIo io, IHtmlFormatter formatter)
        {
            io.Output.FormattedOutput(formatter);
        }

        public static void PrintConnTestOutput( this IRuntimeIo io, CTDebugLevel outputLevel, IEnumerable<CTErrorReport> errors, string fullOutputFile )
        {
            // The formatter copies explorer availability and the layout and schematic board lists
            // from the runtime IO.
            var formatter = new CTHtmlFormatter(errors, outputLevel)
            {
                IsExplorerAvailable = io.IsExplorerAvailable,
                BoardsWithLayout = io.BoardsWithLayout,
                BoardsWithSchematic = io.BoardsWithSchematic,
                FullOutputFile = fullOutputFile
            };

            PrintFormattedOutput(io, formatter);

            // The errors are enumerated again here and materialised with ToList before being
            // handed on.
            var result = from e in errors select new SimpleConnTestError(e);
            io.UserInteraction.ConnTestFinished(result.ToList());
        }

        public static void PrintDebug(this IRuntimeIo io, string text, OutputFormatSettings format = null)
        {
            io.Output.TextOutput(OutputTextType.Debug, format, text);
        }

        public static void PrintDebug(this IRuntimeIo io, string format, params object[] args)
        {
            PrintDebug(io, string.Format(format, args));
        }
    }
}
