/*
 * Holds one signal together with its pair role and the differential pair object, as immutable
 * fields that DifferentialPairInfo reads when it places the signal.
 */
using Melnotro.Edp.Interfaces.WorkspaceManager;
using Melnotro.Sch.SignalCreator.Model;

namespace Melnotro.Sch.Compilation.Model
{
    public class DifferentialPairInfoSignal
    {
        public readonly SignalInfo Info;
        public readonly TDiffPairNetType Type;
        public readonly ObjectInfo DiffPair;

        public DifferentialPairInfoSignal(SignalInfo info, TDiffPairNetType type, ObjectInfo diffPair)
        {
            Info = info;
            Type = type;
            DiffPair = diffPair;
        }
    }
}
