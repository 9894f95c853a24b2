/*
 * Requests a single manufacturer component by its long id, which is the only parameter.
 */
using Melnotro.Alnevio.Attributes;
using System.ComponentModel;

namespace Melnotro.Alnevio.Dto
{
    #region Request Parameters

    [Route("/2849B6B6-8E12-4D23-84B9-4F68AA1F3457")]
    public class RequestManufacturerComponentById
    {
        [Category("Required")]
        [Description("Id of manufacturer component.")]
        public long ManufacturerComponentId { get; set; }
    }

    #endregion Request Parameters
}
