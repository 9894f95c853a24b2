using System;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Utils;

namespace Melnotro.Sch.SignalCreator.Model
{
    /// <summary>
    /// The class represents the hierarchy of all the full designators: logical/physical designators of the component,
    /// part and so on. 
    /// </summary>
    /// <remarks>
    /// <para>The use of the hierarchy is now relevant ONLY for the logical diagram. The physical diagram requests
    /// only the PartPhysicalDesignatorForDisplay property and it is the same value always.</para>
    /// </remarks>
    public class PartFullDesignatorInfo : IEquivalence<PartFullDesignatorInfo>
    {
        /// <summary>
        /// Gets the logical designator of the component.
        /// </summary>
        /// <remarks>
        /// <para>This one is always the same as the original one that was given to the constructor.</para>
        /// </remarks>
        public string ComponentLogicalDesignator { get; private set; }

        /// <summary>
        /// Gets the logical partial designator of the component instance within the project. This one is always the combination of the
        /// logical designator and the slot id.
        /// </summary>
        public string PartLogicalDesignator { get; private set; }

        /// <summary>
        /// Gets the logical partial designator of the component instance within the project for display. This one is always the combination of the
        /// logical designator and the slot id for display.
        /// </summary>
        public string PartLogicalDesignatorForDisplay { get; private set; }


        /// <summary>
        /// Gets the physical designator of the component.
        /// </summary>
        /// <remarks>
        /// <para>This one is calculated based on original value with the multichannel pattern if it is not empty. If it is empty, this one is always the same as the original one that was given to the constructor.</para>
        /// </remarks>
        public string ComponentPhysicalDesignator { get; private set; }

        /// <summary>
        /// Gets the physical partial designator of the component instance within the project. This one is the combination of the
        /// physical designator and the slot id, with the multichannel pattern applied if it is not empty.
        /// </summary>
        public string PartPhysicalDesignator { get; private set; }

        /// <summary>
        /// Gets the physical partial designator of the component instance within the project for display. This one is the combination of the
        /// physical designator and the slot id for display, with the multichannel pattern applied if it is not empty.
        /// </summary>
        public string PartPhysicalDesignatorForDisplay { get; private set; }

        /// <summary>
        /// Slot id, display slot id and pattern are fixed at construction; only the base
        /// designators can change later.
        /// </summary>
        private readonly string slotId;
        private readonly string slotIdForDisplay;
        private readonly string multiChannelNamePattern;

        private string logicalDesignator;
        private string physicalDesignator;

        public PartFullDesignatorInfo(string logicalDesignator, string physicalDesignator, string slotId, string slotIdForDisplay, string multiChannelNamePattern = "")
        {
            this.logicalDesignator = logicalDesignator;
            this.physicalDesignator = physicalDesignator;
            this.slotId = slotId;
            this.slotIdForDisplay = slotIdForDisplay;
            this.multiChannelNamePattern = multiChannelNamePattern;

            UpdateLogicalDesignators();
            UpdatePhysicalDesignators();
        }

        public PartFullDesignatorInfo(PartFullDesignatorInfo partFullDesignatorInfo)
        {
            logicalDesignator = partFullDesignatorInfo.logicalDesignator;
            physicalDesignator = partFullDesignatorInfo.physicalDesignator;
            slotId = partFullDesignatorInfo.slotId;
            slotIdForDisplay = partFullDesignatorInfo.slotIdForDisplay;
            multiChannelNamePattern = partFullDesignatorInfo.multiChannelNamePattern;
            ComponentLogicalDesignator = partFullDesignatorInfo.ComponentLogicalDesignator;
            PartLogicalDesignator = partFullDesignatorInfo.PartLogicalDesignator;
            PartLogicalDesignatorForDisplay = partFullDesignatorInfo.PartLogicalDesignatorForDisplay;
            ComponentPhysicalDesignator = partFullDesignatorInfo.ComponentPhysicalDesignator;
            PartPhysicalDesignator = partFullDesignatorInfo.PartPhysicalDesignator;
            PartPhysicalDesignatorForDisplay = partFullDesignatorInfo.PartPhysicalDesignatorForDisplay;
        }

        public PartFullDesignatorInfo(PartFullDesignatorInfo partFullDesignatorInfo, string slotId, string slotIdForDisplay)
        {
            logicalDesignator = partFullDesignatorInfo.logicalDesignator;
            physicalDesignator = partFullDesignatorInfo.physicalDesignator;
            this.slotId = slotId;
            this.slotIdForDisplay = slotIdForDisplay;
            multiChannelNamePattern = partFullDesignatorInfo.multiChannelNamePattern;

            UpdateLogicalDesignators();
            UpdatePhysicalDesignators();
        }

        public void SetLogicalDesignator(string logicalDesignatorToUse)
        {
            logicalDesignator = logicalDesignatorToUse;
            UpdateLogicalDesignators();
        }

        public void SetPhysicalDesignator(string physicalDesignatorToUse, bool ignoreMultiChannel = false)
        {
            physicalDesignator = physicalDesignatorToUse;
            UpdatePhysicalDesignators(ignoreMultiChannel);
        }

        private void UpdateLogicalDesignators()
        {
            ComponentLogicalDesignator = logicalDesignator;
            // Part designators are plain concatenation, e.g. "U1" with slot "A" gives "U1A".
            PartLogicalDesignator = logicalDesignator + slotId;
            PartLogicalDesignatorForDisplay = logicalDesignator + slotIdForDisplay;
        }

        private void UpdatePhysicalDesignators(bool ignoreMultiChannel = false)
        {
            // suffixLength is the length of the slot part at the end of the designator, passed on
            // to the prefix/index split; 0 means no slot suffix.
            string GetMultiChannelName(string designator, int suffixLength)
            {
                // the designator could be in the form of 'R1', 'R?' and 'R123'
                // it is time for separate the following elements: the designator prefix ('R') and the suffix ('1', '?', '123')
                string[] componentPrefixAndIndex = ConnectionUtils.GetDesignatorPrefixAndIndex(designator, suffixLength);


                // "$ComponentPrefix" and "$ComponentIndex" are replaced before "$Component", which
                // is a prefix of both and would otherwise corrupt them.
                return multiChannelNamePattern
                    .Replace("$ComponentPrefix", componentPrefixAndIndex[0])
                    .Replace("$ComponentIndex", componentPrefixAndIndex[1])
                    .Replace("$Component", designator);
            }

            // An empty pattern, or an explicit ignore request, falls back to plain concatenation
            // as on the logical side.
            if (ignoreMultiChannel || multiChannelNamePattern.Length == 0)
            {
                ComponentPhysicalDesignator = physicalDesignator;
                PartPhysicalDesignator = physicalDesignator + slotId;
                PartPhysicalDesignatorForDisplay = physicalDesignator + slotIdForDisplay;
            }
            else
            {
                ComponentPhysicalDesignator = GetMultiChannelName(physicalDesignator, 0);
                // The pattern is applied to the whole designator including the slot, with the slot
                // length passed so the split can account for it.
                PartPhysicalDesignator = GetMultiChannelName(physicalDesignator + slotId, slotId.Length);
                PartPhysicalDesignatorForDisplay = GetMultiChannelName(physicalDesignator + slotIdForDisplay, slotIdForDisplay.Length);
            }
        }

        /// <summary>
        /// All six derived designators must match, ignoring case; the raw fields and pattern are
        /// not compared directly.
        /// </summary>
        public bool IsEquivalentTo(PartFullDesignatorInfo other)
        => other != null &&
           string.Equals(ComponentLogicalDesignator, other.ComponentLogicalDesignator, StringComparison.OrdinalIgnoreCase) &&
           string.Equals(PartLogicalDesignator, other.PartLogicalDesignator, StringComparison.OrdinalIgnoreCase) &&
           string.Equals(PartLogicalDesignatorForDisplay, other.PartLogicalDesignatorForDisplay, StringComparison.OrdinalIgnoreCase) &&
           string.Equals(ComponentPhysicalDesignator, other.ComponentPhysicalDesignator, StringComparison.OrdinalIgnoreCase) &&
           string.Equals(PartPhysicalDesignator, other.PartPhysicalDesignator, StringComparison.OrdinalIgnoreCase) &&
           string.Equals(PartPhysicalDesignatorForDisplay, other.PartPhysicalDesignatorForDisplay, StringComparison.OrdinalIgnoreCase);
    }
}
