/*
 * Parameterless request for attribute units, paired with a response that holds a list of
 * AttributeUnit items.
 */
using Melnotro.Alnevio.Attributes;
using System.Collections.Generic;

namespace Melnotro.Alnevio.Dto
{
    #region Request Parameters

    [Route("/5512FC0C-8268-4B71-9602-2DCA02106083")]
    public class RequestGetAttributeUnitForMelnotro
    { }

    #endregion

    #region Response Data
    public class ResponseGetAttributeUnitForMelnotro
    {
        public List<AttributeUnit> AttributeUnits { get; set; }
    }
    #endregion
}
