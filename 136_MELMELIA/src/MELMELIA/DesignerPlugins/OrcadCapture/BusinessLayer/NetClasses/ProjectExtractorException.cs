using System.Collections.Generic;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;

namespace MELMELIA.DesignerPlugins.OrcadCapture.BusinessLayer.NetClasses
{
    /// <summary>
    /// The design could not be read from Capture's Tcl output; Detail names the line, part or pin at fault.
    /// </summary>
    public class ProjectExtractorException : DesignerPluginException
    {
        public string Detail { get; }

        /// <summary>The Tcl output lines being parsed when the error was found.</summary>
        public List<string> ParserLines { get; set; }

        public ProjectExtractorException(string message, string detail)
            : base(message + ": " + detail)
        {
            Detail = detail;
        }
    }
}
