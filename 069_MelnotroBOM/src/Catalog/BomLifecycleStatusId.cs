using System.Runtime.Serialization;

namespace Melnotro.BOM.Catalog
{
    /// <summary>
    /// Unknown is 0 and has no EnumMember value, so it is the default and is not mapped to a
    /// serialized name.
    /// </summary>
    public enum BomLifecycleStatusId
    {
        Unknown = 0,

        [EnumMember(Value = "New")]
        New = 1,

        [EnumMember(Value = "Production")]
        Production = 2,

        /// <summary>
        /// Serialized as the short form "NRND", not the member text of a longer name.
        /// </summary>
        [EnumMember(Value = "NRND")]
        NRND = 3,

        [EnumMember(Value = "EOL")]
        EOL = 4,

        [EnumMember(Value = "Obsolete")]
        Obsolete = 5
    }
}
