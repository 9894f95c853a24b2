/*
 * Context for one member signal of a wide signal: it reports type eSub and keeps its index, the
 * bus prefix and, once SetWideSignalId is called, its wide signal's id.
 */
namespace Melnotro.Sch.SignalCreator.Model
{
    public class SubSignalContext : SignalContext
    {
        public int Index { get; }
        public string BusSignalPrefix { get; }
        
        public Layer3Id WideSignalId { get; private set; }

        public SubSignalContext(int index, string busSignalPrefix)
        {
            Index = index;
            BusSignalPrefix = busSignalPrefix;
        }

        public override SignalType GetSignalType() => SignalType.eSub;

        public void SetWideSignalId(Layer3Id newWideSignalId)
        {
            WideSignalId = newWideSignalId;
        }
    }
}
