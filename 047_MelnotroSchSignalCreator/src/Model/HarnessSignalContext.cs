/*
 * Harness-type signal context carrying a harness type name. HasHarnessType is true for any
 * non-null name, including an empty one.
 */
namespace Melnotro.Sch.SignalCreator.Model
{
    public class HarnessSignalContext : SignalContext
    {
        public string HarnessType { get; }
     
        public HarnessSignalContext(string harnessType)
        {
            HarnessType = harnessType;
        }


        public bool HasHarnessType() => HarnessType != null;

        public override SignalType GetSignalType() => SignalType.eHarness;
    }
}
