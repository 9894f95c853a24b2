/*
 * Summarises the messages from one component check on a schematic as a single warning. Count is
 * the number of messages, while the designator and comment come from the first message and are
 * null when the group is empty.
 */
using System.Linq;
using SCHInterfaces;

namespace Melnotro.Simulation.Common.DocumentViews.Models.Verification
{
    public class ComponentCheckWarning : IVerificationWarning
    {
        /// <summary>
        /// messages must not be null, because Count is read from it directly.
        /// </summary>
        public ComponentCheckWarning(ISchDocument schDocument, ComponentCheckType componentCheckType, Messenger.Messages messages)
        {
            SchDocument = schDocument;
            CheckType = componentCheckType;
            Messages = messages;
            Count = messages.Count;
            Designator = messages.FirstOrDefault()?.ElemName;
            Comment = messages.FirstOrDefault()?.Comment;
        }

        public ISchDocument SchDocument { get; }

        public ComponentCheckType CheckType { get; }

        public Messenger.Messages Messages { get; }

        public int Count { get; }

        public string Designator { get; }

        public string Comment { get; }

        /// <summary>The group the warning is listed under: its check.</summary>
        public ComponentCheckType WarningGroup => CheckType;
    }
}
