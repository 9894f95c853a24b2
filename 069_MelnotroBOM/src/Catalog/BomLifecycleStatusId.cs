/*
 * Lifecycle states of a catalog part. EnumMember attributes give the serialized text for the first
 * five named values. The later names mostly alias those numbers and add new values 6 through 9.
 */
using System.Runtime.Serialization;

namespace Melnotro.BOM.Catalog
{
    public enum BomLifecycleStatusId
    {
        Unknown = 0,

        [EnumMember(Value = "New")]
        New = 1,

        [EnumMember(Value = "Production")]
        Production = 2,

        [EnumMember(Value = "NRND")]
        NRND = 3,

        [EnumMember(Value = "EOL")]
        EOL = 4,

        [EnumMember(Value = "Obsolete")]
        Obsolete = 5,

        // Names used by the Active BOM, the repository and the exporters.
        None = Unknown,
        Eol = EOL,
        EndOfLife = EOL,
        Nrfnd = NRND,
        Active = Production,
        ActiveProduction = Production,
        ObsoleteDiscontinued = Obsolete,
        /// <summary>
        /// NotRecommended is a new value 6, not an alias of NRND, so the two compare unequal even
        /// though NonRecommended aliases it.
        /// </summary>
        NotRecommended = 6,
        NonRecommended = NotRecommended,
        Preliminary = 7,
        Preview = Preliminary,
        UnverifiedPreferred = 8,
        Preferred = 9
    }
}
