/*
 * Fixed file names, nine .pdd files and one .xje file, kept verbatim with their spaces and
 * parentheses. A stored FileName must match them exactly, apart from case when the lookup goes
 * through FindFileByName's NOCASE comparison.
 */
using MELMELIA.Library;

namespace MELMELIA.Library
{
    public static class MandatoryFiles
    {
        public const string SeriesResistorFileName = "resistor.pdd";

        public const string PullResistorFileName = "pull-resistor.pdd";

        public const string BiasTermResistorFileName = "Bias Term Resistor.pdd";

        public const string DiffTermResistorFileName = "Diff Term Resistor.pdd";

        public const string LinkFileName = "link (1-2).pdd";

        public const string InductorFileName = "Inductor.pdd";

        public const string AcCouplingCapacitorFileName = "AC Coupling Capacitor.pdd";

        public const string FerriteBeadFileName = "Ferrite Bead.pdd";

        public const string FuseFileName = "Fuse.pdd";

        public const string GlobalsFileName = "Globals.xje";
    }
}
