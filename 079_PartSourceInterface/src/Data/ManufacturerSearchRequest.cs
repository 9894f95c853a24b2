/*
 * Carries a part search request narrowed to one manufacturer, built either empty or by copying the
 * fields of an existing PartSearchRequest.
 */
namespace PartSource.Interface.Data
{
    public class ManufacturerSearchRequest : PartSearchRequest
    {
        public ManufacturerSearchRequest()
        {
        }

        public ManufacturerSearchRequest(PartSearchRequest request)
        {
            SearchValue = request.SearchValue;
            PageSize = request.PageSize;
            Offset = request.Offset;
            Filter = request.Filter;
            // The Options list reference is shared with the source request, so edits to either
            // list show in both.
            Options = request.Options;
        }

        public string ManufacturerName { get; set; }
    }
}
