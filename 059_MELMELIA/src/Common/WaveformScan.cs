/*
 * Holds one waveform scan as a table of drive/value pairs keyed by pin name, with its event flags
 * and source location, marked for both binary and protobuf serialisation.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MELMELIA.Common
{
    /// <summary>
    /// Waveform test with known range
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public class WaveformScan
    {
        public readonly Dictionary<string, DriveValuePair> Pins;
        public readonly WaveformScanEvents Events;
        public FileLocation FileLocation;

        public int Count => Pins.Count;

        public WaveformScan()
        {
            Pins = new Dictionary<string, DriveValuePair>();
        }

        public WaveformScan(int capacity, WaveformScanEvents flags, FileLocation location)
        {
            Pins = new Dictionary<string, DriveValuePair>(capacity);
            Events = flags;
            FileLocation = location;
        }

        /// <summary>
        /// Reads straight from Pins, so a missing pin name throws KeyNotFoundException.
        /// </summary>
        public DriveValuePair this[string key] => Pins[key];
    }
}
