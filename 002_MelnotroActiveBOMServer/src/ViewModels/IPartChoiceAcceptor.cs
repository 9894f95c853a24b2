/*
 * Assigns part choices with a priority and pinned flag, reads a choice's priority, lists usable
 * priorities, and toggles pinning separately.
 */
using Melnotro.ActiveBOM.Catalog;
using System.Collections.Generic;

namespace Melnotro.ActiveBOM.Server.ViewModels
{
    public interface IPartChoiceAcceptor
    {
        void AssignChoice(IActiveBomPartChoice partChoice, uint priority, bool pinned);
        uint GetChoiceProprity(IActiveBomPartChoice partChoice);

        IEnumerable<uint> AvalablePriorities { get; }

        void SetPinned(IActiveBomPartChoice choosenPartChoice, bool value);
    }
}
