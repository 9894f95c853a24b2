/*
 * Keeps a one-to-one pairing between pin view models and external pin table records in two
 * dictionaries, one per direction, so either side can be looked up directly and unpaired items can
 * be found by a null result.
 */
using FPGA.PinMapper.PinInfoDataStorage;
using FPGA.PinMapper.ViewModel;
using System.Collections.Generic;

namespace FPGA.PinMapper.PinMappers
{
    class PinMap
    {
        readonly Dictionary<PinRecordViewModel, PinTableRecord> pinsToExternalPins=new Dictionary<PinRecordViewModel, PinTableRecord>();
        readonly Dictionary<PinTableRecord, PinRecordViewModel> externalPinsToPins=new Dictionary<PinTableRecord, PinRecordViewModel>();

        /// <summary>
        /// Both dictionaries are filled together, and Dictionary.Add throws on a key already
        /// present, so each pin and each record can take part in one pair only.
        /// </summary>
        internal void AddPair(PinRecordViewModel pin, PinTableRecord externalPinData)
        {
            pinsToExternalPins.Add(pin, externalPinData);
            externalPinsToPins.Add(externalPinData, pin);
        }

        internal PinTableRecord GetPairFor(PinRecordViewModel pin)
        {
            return pinsToExternalPins.TryGetValue(pin, out var externalPinData) ? externalPinData : null;
        }

        internal PinRecordViewModel GetPairFor(PinTableRecord externalPinData)
        {
            return externalPinsToPins.TryGetValue(externalPinData, out var pin) ? pin : null;
        }

        internal int PairCount => pinsToExternalPins.Count;
    }
}
