/*
 * Lists the workspace object kinds the compilation adapters deal with, each given an explicit
 * integer value from 0 upward in declaration order. The values run without gaps from eBlanket at 0
 * to eViolation at 38. Because each number is written out, a new kind can only be added by picking
 * a free value by hand. Entries listed out of order must not shift the numbers of existing kinds.
 */
namespace Melnotro.Sch.Compilation.Adapters
{
    public enum IDMObjectType
    {
        eBlanket = 0,
        eBus = 1,
        eChannelClass = 2,
        eComponentClass = 3,
        eCrossSheet = 4,
        eDifferentialPair = 5,
        eDifferentialPairClass = 6,
        eDirective = 7,
        eDocument = 8,
        eHarnessConnector = 9,
        eHarnessEntry = 10,
        eImplementation = 11,
        eLabel = 12,
        eLine = 13,
        eNet = 14,
        eNetClass = 15,
        eParameter = 16,
        ePart = 17,
        ePin = 18,
        ePort = 19,
        ePowerObject = 20,
        eRoom = 21,
        eRule = 22,
        eSheetEntry = 23,
        eSheetSymbol = 24,
        eSignal = 25,
        eSignalLink = 26,
        eSignalManager = 27,
        eSignalNodeCrossSheet = 28,
        eSignalNodeDirective = 29,
        eSignalNodeHarnessEntry = 30,
        eSignalNodeLabel = 31,
        eSignalNodePin = 32,
        eSignalNodePort = 33,
        eSignalNodePowerObject = 34,
        eSignalNodeSheetEntry = 35,
        eSubNet = 36,
        eTextFrame = 37,
        eViolation = 38,
        /// <summary>
        /// Sits one past eViolation and names no object kind of its own.
        /// </summary>
        eLast = 39
    }
}
