/*
 * Adds helpers to IOutputHandler that write error lines and displayable warnings to the Error text
 * stream with no format settings.
 */
using System;
using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.Runtime.Output
{
    public static class IOutputHandlerExtensions
    {
        public static void WriteErrorLine(this IOutputHandler @this, String text)
        {
            @this.TextOutput(OutputTextType.Error, null, text + Environment.NewLine);
        }

        public static void EmitWarning(this IOutputHandler @this, Warning warning)
        {
            if (warning.ShouldDisplay())
            {
                // The id is padded to at least three digits, e.g. id 7 prints "Warning 007: ...",
                // framed by newlines.
                @this.TextOutput(OutputTextType.Error, null, string.Format("\nWarning {0:d3}: {1}\n", (int)warning.Id, warning.FullMessage));
            }
        }
    }
}
