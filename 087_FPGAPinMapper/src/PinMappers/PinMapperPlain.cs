/*
 * Pairs records with pins by exact pin name: it walks every unpaired external record, looks its
 * PinName up through a Finder built over the unpaired pins keyed by Pin.Name, and adds each hit to
 * the map. Records with no hit are skipped, and the return is the number of pairs added.
 */
using FPGA.PinMapper.Infrastructure;
using FPGA.PinMapper.PinInfoDataStorage;
using FPGA.PinMapper.ViewModel;
using System.Collections.Generic;
using System.Linq;

namespace FPGA.PinMapper.PinMappers
{
    internal class PinMapperPlain : PinMapperBase
    {
        internal override int Run(IEnumerable<PinRecordViewModel> pins, PinTable externalData, PinMap map)
        {
            var sourcePinFinder = new Finder<PinRecordViewModel, string>(pins.Where(p => map.GetPairFor(p) == null),
                p => p.Pin.Name);
            var pinCount = 0;
            foreach (var destExternalPin in externalData.Records)
            {
                if (map.GetPairFor(destExternalPin) != null)
                {
                    continue;
                }

                var pin = sourcePinFinder.Find(destExternalPin.PinName);
                if (pin == null)
                {
                    continue;
                }

                map.AddPair(pin, destExternalPin);
                pinCount++;
            }
            return pinCount;
        }
    }
}
