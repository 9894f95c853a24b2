/*
 * Describes one parent-to-child sheet link through a sheet symbol, optionally for one channel of a
 * repeated sheet symbol, and orders links for display.
 */
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Model;
using MultipleNames = Melnotro.Sch.Core.Model.MultipleNames;

namespace Melnotro.Sch.Core.Design
{
    public class SchematicEntryInfo : System.IComparable<SchematicEntryInfo>
    {
        public Layer2Id ParentSchematicId { get; }
        public Layer2Id ChildSchematicId { get; }
        public Layer2Id ParentSheetSymbolId { get; }
        public string InstanceName { get; private set; }
        public int ChannelIndex { get; }
        public int ChannelValue { get; private set; }
        /// <summary>
        /// MultipleNames.NoChannel marks a link that does not come from a repeated sheet symbol.
        /// </summary>
        public bool ComesFromRepeatSheetSymbol => ChannelIndex != MultipleNames.NoChannel;

        public SchematicEntryInfo(Layer2Id parentSchematicId, Layer2Id childSchematicId, Layer2Id parentSheetSymbolId, string instanceName) : 
            this(parentSchematicId, childSchematicId, parentSheetSymbolId, instanceName, MultipleNames.NoChannel, MultipleNames.NoChannel) { }

        public SchematicEntryInfo(Layer2Id parentSchematicId, Layer2Id childSchematicId, Layer2Id parentSheetSymbolId, string instanceName, int channelIndex, int channelValue)
        {
            ParentSchematicId = parentSchematicId;
            ChildSchematicId = childSchematicId;
            ParentSheetSymbolId = parentSheetSymbolId;
            InstanceName = instanceName;
            ChannelIndex = channelIndex;
            ChannelValue = channelValue;
        }

        /// <summary>
        /// Appends the value's digits to the name, so "U_Amp" with 3 becomes "U_Amp3". A second
        /// call appends again rather than replacing the first suffix.
        /// </summary>
        public void UpdateChannelDetails(int newChannelValue)
        {
            InstanceName += newChannelValue;
            ChannelValue = newChannelValue;
        }

        /// <summary>
        /// Names are compared alphanumerically first. Equal names fall back to the difference in
        /// channel index and then in channel value, so channel 1 sorts before channel 2.
        /// </summary>
        public int CompareTo(SchematicEntryInfo other)
        {
            var instanceNameResult = AlphaNumericComparatorFast.Instance.Compare(InstanceName, other.InstanceName);
            if (instanceNameResult != 0)
            {
                return instanceNameResult;
            }

            var channelIndexResult = ChannelIndex - other.ChannelIndex;
            return channelIndexResult != 0 ? channelIndexResult : ChannelValue - other.ChannelValue;
        }
    }
}
