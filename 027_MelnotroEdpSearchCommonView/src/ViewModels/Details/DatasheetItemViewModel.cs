/*
 * Immutable entry for one datasheet link: the label shown in the list, its tooltip and the target
 * URI, as built by DatasheetsViewModel.
 */
using System;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Details
{
    public class DatasheetItemViewModel
    {
        public DatasheetItemViewModel(string displayName, Uri uri, string toolTip)
        {
            DisplayName = displayName;
            Uri = uri;
            ToolTip = toolTip;
        }

        public string DisplayName { get; }
        public string ToolTip { get; }
        public Uri Uri { get; }
    }
}
