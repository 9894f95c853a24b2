/*
 * Lifecycle states of a manufacturer part, numbered 0 to 6, plus alias names that reuse those same
 * values.
 */
namespace Melnotro.Edp.SupplyChain.Contracts.Dto
{
    public enum ManufacturerLifecycleStatusId
    {
        /// <summary>
        /// Because Unknown is 0, default(ManufacturerLifecycleStatusId) and None both compare equal
        /// to Unknown.
        /// </summary>
        Unknown = 0,
        New = 1,
        Production = 2,
        NRND = 3,
        EOL = 4,
        Obsolete = 5,
        LastTimeBuy = 6,

        // Other names callers use for the same states.
        None = Unknown,
        PreProduction = New,
        Preliminary = New,
        Active = Production,
        NotRecommended = NRND,
        EndOfLife = EOL,
    }
}
