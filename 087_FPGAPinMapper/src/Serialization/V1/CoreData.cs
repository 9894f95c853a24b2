/*
 * Records the format version and UTC save time written to core.json.
 */
using System;
using Newtonsoft.Json;

namespace FPGA.PinMapper.Serialization.V1
{
    [JsonObject]
    internal class CoreData
    {
        public int Version { get; set; }
       
        public DateTime Modified { get; set; }
    }
}
