/*
 * Serializable link from a component to one of its footprints.
 */
using System.Runtime.Serialization;

namespace LibraryMigrator.Engine
{
    [DataContract]
    public class ComponentLinkInfo
    {
        [DataMember]
        public FootprintInfo Footprint {get;set;}
    }
}
