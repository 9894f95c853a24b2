/*
 * Pairs an electrical check type with its messages for a schematic and stores the message count at
 * construction. Unlike a component warning, it takes no designator or comment from the messages.
 */
using SCHInterfaces;

namespace Melnotro.Simulation.Common.DocumentViews.Models.Verification
{
    public class ElectricalCheckWarning : IVerificationWarning
    {
        public ElectricalCheckWarning(ISchDocument schDocument, ElectricalCheckType checkType, Messenger.Messages messages)
        {
            SchDocument = schDocument;
            CheckType = checkType;
            Messages = messages;
            Count = messages.Count;
        }

        public ISchDocument SchDocument { get; }

        public ElectricalCheckType CheckType { get; }

        public Messenger.Messages Messages { get; }

        public int Count { get; }
    }
}
