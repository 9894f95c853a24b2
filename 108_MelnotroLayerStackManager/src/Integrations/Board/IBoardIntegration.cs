/*
 * Declares the board-section entity and the match status it reports. The entity has settable
 * branch, section, stack, template, layer and material-usage fields, plus left and right intrusion
 * lengths with one link flag per side. Read-only members give the match status, parent and root
 * state, stack source, selection state, and the available parent layers, layers and sub-stacks.
 */
using System;

namespace Melnotro.LayerStackManager.Integrations.Board
{
    public interface ILayerStackBoardEntity
    {
        String BranchName { get; set; }
        String SectionName { get; set; }
        Guid? TemplateId { get; set; }        
        String StackName { get; set; }
        String Description { get; set; }
        LayerId? ParentLayerId { get; set; }
        LayerId? LayerId { get; set; }
        MaterialUsage MaterialUsage { get; set; }
        Boolean IsLeftIntrusionsLinked { get; set; }
        Melnotro.Data.Dimensional.LengthValue IntrusionLeftTop { get; set; }
        Melnotro.Data.Dimensional.LengthValue IntrusionLeftBottom { get; set; }
        Boolean IsRightIntrusionsLinked { get; set; }
        Melnotro.Data.Dimensional.LengthValue IntrusionRightTop { get; set; }
        Melnotro.Data.Dimensional.LengthValue IntrusionRightBottom { get; set; }
        BoardStacksMatchStatus MatchStatus { get; }
        Boolean HasParent { get; }
        Boolean IsRootForSection { get; }
        /// <summary>
        /// SubStackSource has three distinct values; Local and UserDefined both equal Design, and
        /// PcbStandardStack equals Template.
        /// </summary>
        SubStackSource StackSource { get; }
        SubStackLayerItem[] AvailableParentLayers { get; }
        SubStackLayerItem[] AvailableLayers { get; }
        SubStackItem[] AvailableSubStacks { get; }
        Boolean IsSectionSelected { get; }
        Boolean IsStackSelected { get; }
        int SharedLayers { get; set; }

    }

    /// <summary>
    /// Eight distinct values with no aliases, so None has the value 4, not 0, and a
    /// default-initialized status reads as Match.
    /// </summary>
    public enum BoardStacksMatchStatus
    {
        Match,
        StacksMismatch,
        CriticalMaterialMismatch,
        NotCriticalMaterialMismatch,
        // The statuses the module's board entity reports.
        None,
        Mismatch,
        BetterMatch,
        HarmlessMatch
    }
}
