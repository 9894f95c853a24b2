/*
 * Carries layer data into and out of LayerMapper. MapInfo describes one input layer from either
 * stackup, and MapData holds one mapping result. Both expose their V7 layers to serialization as
 * nullable ids. Setting an id builds a new V7_Layer that carries only that ID, and setting null
 * clears the layer.
 */
using Basic;
using PCB;
using System;
using System.Runtime.Serialization;

namespace Melnotro.LayerStackManager.Module.PcbIntegration
{
    [DataContract]
    public class MapInfo
    {
        [DataMember]
        public Guid LayerId { get; set; }
        [DataMember]
        public Side? Side { get; set; }
        [DataMember]
        public string LayerTypeName { get; set; }
        [DataMember(EmitDefaultValue =false)]
        public bool HasPrimitives { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public Guid LayerTypeId { get; set; }   
        [IgnoreDataMember]
        public V7_Layer V7Layer { get; set; }
        /// <summary>
        /// Set by LayerMapper while grouping and not serialized, so it is only valid after a Map
        /// call.
        /// </summary>
        [IgnoreDataMember]
        public int GroupId { get; set; }
        public bool IsCoverlay { get; set; }

        /// <summary>
        /// Reading returns null when there is no V7 layer. Writing replaces the whole V7 layer,
        /// dropping any other data it held.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public uint? V7LayerId
        {
            get
            {
                return V7Layer?.ID;
            }
            set
            {
                V7Layer = value.HasValue ? new V7_Layer(new TV7_Layer() { ID = value.Value }) : null;
            }
        }
    }

    public class MapData
    {
        [DataMember]
        public Guid LsmId { get; set; }
        [DataMember]
        public Guid PcbId { get; set; }
        /// <summary>
        /// Stays null for layers that LayerMapper created from a new id.
        /// </summary>
        [IgnoreDataMember]
        public V7_Layer OldPcbLayerId { get; set; }
        [IgnoreDataMember]
        public V7_Layer NewPcbLayerId { get; set; }

        [DataMember]
        public uint? OldPcbId
        { 
            get =>  OldPcbLayerId?.ID;
            set => OldPcbLayerId = value.HasValue ? new V7_Layer(new TV7_Layer() { ID = value.Value }) : null;
        }
        [DataMember]
        public uint? NewPcbId
        {
            get => NewPcbLayerId?.ID;
            set => NewPcbLayerId = value.HasValue ? new V7_Layer(new TV7_Layer() { ID = value.Value }) : null;
        }
    }

}
