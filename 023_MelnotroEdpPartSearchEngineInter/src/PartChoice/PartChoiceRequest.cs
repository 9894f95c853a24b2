/*
 * Request naming, by item GUID alone, which item's part choices to fetch.
 */
namespace Melnotro.Edp.PartSearch.Engine.Interfaces.PartChoice
{
    public class PartChoiceRequest
    {
        public string ItemGuid { get; set; }
    }
}
