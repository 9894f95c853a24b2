/*
 * Holds a paged search with its text, filter flags and free-form option strings.
 */
using System.Collections.Generic;

namespace PartSource.Interface.Data
{
    public class PartSearchRequest
    {
        public PartSearchRequest()
        {
            // Options starts as an empty list, so a fresh request never carries null options.
            Options = new List<string>();
        }
        public string SearchValue { get; set; }

        public int PageSize { get; set; }

        public int Offset { get; set; }

        public PartItemFilter Filter { get; set; }

        public List<string> Options { get; set; }
    }
}
