/*
 * Empty request type; only its Route attribute identifies the call.
 */
using Melnotro.Alnevio.Attributes;

namespace Melnotro.Alnevio.Dto
{
    #region Request Parameters

    [Route("/428298F5-913C-4300-94B5-EF951F283C04")]
    public class RequestExchangeRates
    { }

    #endregion Request Parameters
}
