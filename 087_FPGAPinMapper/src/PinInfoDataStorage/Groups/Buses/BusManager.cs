/*
 * Groups a pin table's records into buses by parsing each record's external net name through the
 * table's DataTranslator. A bus is created the first time its name is parsed and dropped once its
 * last record leaves. Each member's NormalizedNetName is rewritten as bus name, index and suffix.
 * FullRefresh rebuilds all buses from the table's records. RebuiltNetName turns a melnotro net
 * name back into bus form, with a numeric index in square brackets.
 */
using System.Linq;
using System.Collections.Generic;
using FPGA.PinMapper.DataTranslators;

namespace FPGA.PinMapper.PinInfoDataStorage.Groups.Buses
{
    public class BusManager : GroupManager<Bus>
    {
        private readonly List<Bus> buses = new List<Bus>();

        public BusManager(PinTable pinTable) 
            : base(pinTable)
        {
        }

        public override IEnumerable<Bus> Items => buses;

        private Bus FindBus(string busName)
        {
            return buses.FirstOrDefault(b => b.Name == busName);
        }

        private Bus FindOrAddBus(string busName)
        {
            var bus = FindBus(busName);
            if (bus == null)
            {
                bus = new Bus(busName);
                buses.Add(bus);
            }
            return bus;
        }

        public override void Add(PinTableRecord record)
        {            
            // Records whose net name does not parse as a bus member join no bus, and this method
            // leaves their NormalizedNetName untouched.
            if (DataTranslator.GetBusAttributesFromExternalNetName(record.ExternalNetName, out var busName, out var index, out var suffix))
            {
                FindOrAddBus(busName).Add(record, index, suffix);

                // Plain concatenation without brackets: bus DATA, index 3 and suffix _A give
                // DATA3_A.
                record.NormalizedNetName = busName + index + suffix;
            }
        }

        public override void Remove(PinTableRecord record)
        {
            var bus = record.Bus;

            if (bus == null)
            {
                return;
            }

            bus.Remove(record);

            // Empty buses are discarded, so Items lists only buses that still have members.
            if (!bus.Records.Any())
            {
                buses.Remove(bus);
            }
        }

        protected override void Clear()
        {
            foreach (var bus in buses)
            {
                // Copied to an array first because Bus.Remove changes the list being enumerated,
                // which would otherwise throw.
                var records = bus.Records.ToArray();                
                foreach (var record in records)
                {
                    bus.Remove(record);
                }
            }
            buses.Clear();
        }

        public override string RebuiltNetName(PinTableRecord record, string melnotroNetName)
        {
            if ((record.Bus != null) && DataTranslator.GetBusAttributesFromMelnotroNetName(melnotroNetName, record, out var busName, out var index, out var suffix))
            {                
                // A missing or non-numeric index is folded into the suffix. For example, index "A"
                // with suffix "_x" becomes suffix "A_x" with no index, so no brackets are written.
                if (string.IsNullOrEmpty(index) || !int.TryParse(index, out _))
                {
                    suffix = index + suffix;
                    index = string.Empty;
                }

                // When the parsed name is not the record's own bus name, the index is moved into
                // the suffix in the same way and the name is written without brackets.
                if (!string.Equals(busName, record.Bus.Name) && !string.IsNullOrEmpty(index))
                {
                    suffix = index + suffix;
                    index = string.Empty;
                }
                
                if (!string.IsNullOrEmpty(index))
                {
                    // Example: bus DATA, index 3 and empty suffix give DATA[3].
                    index = @"[" + index + @"]";
                }

                return (busName + index + suffix);
            }                            
            
            // Records outside any bus, and names that do not parse, pass through unchanged.
            return base.RebuiltNetName(record, melnotroNetName);
        }
        
        public override void FullRefresh()
        {
            // Detaches every record's BusInfo first, so no record keeps a membership from an
            // earlier build.
            Clear();

            foreach (var record in PinTable.Records)
            {
                Add(record);
            }
        }

    }
}
