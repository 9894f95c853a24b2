/*
 * Empty request type; only its Route attribute identifies the call.
 */
using Melnotro.Alnevio.Attributes;

namespace Melnotro.Alnevio.Dto
{
    #region Request Parameters

    [Route("/4E13BC85-D536-40F9-AE93-7350213E3DF1")]
    public class RequestManufacturers
    { }

    #endregion Request Parameters
}
