/*
 * A named bus that keeps its member records in insertion order. Add and Remove set and clear each
 * record's BusInfo together with the list, so both sides stay consistent. Adding the same record
 * twice lists it twice.
 */
using System.Collections.Generic;

namespace FPGA.PinMapper.PinInfoDataStorage.Groups.Buses
{    
    public class Bus : BaseGroup
    {
        private readonly List<PinTableRecord> records = new List<PinTableRecord>();

        public Bus(string name) : base(name)
        {
        }

        public IEnumerable<PinTableRecord> Records => records;

        public void Add(PinTableRecord record, string inBusIndex, string suffix)
        {
            records.Add(record);
            record.BusInfo = new PinBusInfo(this, inBusIndex, suffix);                        
        }

        public void Remove(PinTableRecord record)
        {
            records.Remove(record);
            record.BusInfo = null;
        }
    }
}
