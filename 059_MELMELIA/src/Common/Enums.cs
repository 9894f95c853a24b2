/*
 * Defines error identifiers and the read and write values a golden scan can record, with each scan
 * value tagged with its display text through EnumString.
 */
namespace MELMELIA.Common
{
    public enum ErrorId
    {
        /// <summary>
        /// Must be 21 characters or less
        /// </summary>
        Unknown
        , XJEasePreamble
        , PinMap
        , XJEaseCode
        , XJEaseIce
        , UnresolvedFunction
        , NoJtagConnector
        , InvalidTdi
        , InvalidTdo
        , ChainIncomplete
        , InvalidTckFrequency
        , IncompletePinMap
        , BsdlParser
        , MissingCellType
    }

    public enum GoldenScanReadValue
    {
        [EnumString("Low")]Low
        , [EnumString("High")]High
        , [EnumString("Oscillating")]Oscillating
        , [EnumString("Ignore")]Ignore
        , [EnumString("Unreadable")]Unreadable
    }

    /// <summary>
    /// NotDriven sits before Ignore here, so Ignore is 4 in this enum but 3 in the read enum, and
    /// casting the number between them does not keep names.
    /// </summary>
    public enum GoldenScanWriteValue
    {
        [EnumString("Low")]Low
        , [EnumString("High")]High
        , [EnumString("Oscillating")]Oscillating
        , [EnumString("Not Driven")]NotDriven
        , [EnumString("Ignore")]Ignore
    }
}
