/*
 * Carries a part search request narrowed to one supplier, built either empty or by copying the
 * fields of a PartSearchRequest.
 */
namespace PartSource.Interface.Data
{
    public class SupplierSearchRequest : PartSearchRequest
    {
        public SupplierSearchRequest()
        {
        }

        public SupplierSearchRequest(PartSearchRequest request)
        {
            SearchValue = request.SearchValue;
            PageSize = request.PageSize;
            Offset = request.Offset;
            Filter = request.Filter;
            // The Options list reference is shared with the source request rather than duplicated.
            Options = request.Options;
        }


        public string SupplierName { get; set; }
    }
}
