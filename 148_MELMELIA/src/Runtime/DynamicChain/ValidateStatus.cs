/*
 * Shared record of one chain validation: fixed expected values set by the constructor, and
 * per-scan flags, found values and checkers filled in by ValidateDynamicChain's scan methods and
 * read by AnalyseInitialScanData and the print methods. Any field a scan never reached keeps its
 * default of false, 0 or null.
 */
using MELMELIA.Common;

using MELMELIA.Common.XJInteger;

namespace MELMELIA.Runtime.DynamicChain
{
    public class ValidateStatus
    {
        public bool DebugMode { get; }
        public string Subchain { get; }
        public Frequency Frequency { get; }
        public uint IrLengthExpected { get; }
        public uint DeviceCountExpected { get; }

        /// <summary>
        /// Set only once the ID code scan call returns; when false, PrintIdCodeScanDetail throws
        /// BrokenChainException.
        /// </summary>
        public bool IdCodeScanReturned
        {
            get;
            set;
        }

        /// <summary>
        /// Holds VariableLengthScan's return value; stays false when the scan threw.
        /// </summary>
        public bool IdCodeScanClean
        {
            get;
            set;
        }

        public MELMELIA.Common.IdcodeChecker IdCodeChecker
        {
            get;
            set;
        }

        public bool IrLengthScanReturned
        {
            get;
            set;
        }

        public bool IrLengthScanClean
        {
            get;
            set;
        }

        public IntValue IrLengthCaptureData
        {
            get;
            set;
        }

        public IrCaptureChecker IrLengthChecker
        {
            get;
            set;
        }

        /// <summary>
        /// Stays 0 until the IR scan returns, so a scan that never ran reads as a length mismatch
        /// unless IrLengthExpected is also 0.
        /// </summary>
        public uint IrLengthFound
        {
            get;
            set;
        }

        public bool DeviceCountScanReturned
        {
            get;
            set;
        }

        public bool DeviceCountScanClean
        {
            get;
            set;
        }

        /// <summary>
        /// Compared with DeviceCountExpected, which is the chain's component count.
        /// </summary>
        public uint DeviceCountFound
        {
            get;
            set;
        }

        public ValidateStatus(bool debugMode, string subchain, Frequency frequency, uint irLength, uint deviceCount)
        {
            DebugMode = debugMode;
            Subchain = subchain;
            Frequency = frequency;
            IrLengthExpected = irLength;
            DeviceCountExpected = deviceCount;
        }
    }
}
