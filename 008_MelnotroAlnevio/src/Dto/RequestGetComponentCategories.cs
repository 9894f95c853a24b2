/*
 * Empty request type; only its Route attribute identifies the call.
 */
using Melnotro.Alnevio.Attributes;

namespace Melnotro.Alnevio.Dto
{
    #region Request Parameters

    [Route("/D1D2594C-C71E-4769-93CE-CE7430961AB0")]
    public class RequestGetComponentCategories
    { }

    #endregion Request Parameters
}
