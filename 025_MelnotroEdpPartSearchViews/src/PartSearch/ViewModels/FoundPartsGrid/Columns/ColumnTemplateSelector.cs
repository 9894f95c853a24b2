/*
 * Picks a grid column's template by the resource key that its ColumnType maps to, found through
 * the container control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Melnotro.Edp.PartSearch.Views.Common;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels.FoundPartsGrid.Columns
{
	public class ColumnTemplateSelector : DataTemplateSelector
	{
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			var columnVM = (ColumnViewModel) item;
			// Item must be a ColumnViewModel and container a Control, or the casts throw;
			// FindResource throws when no resource has the key.
			return (DataTemplate) ((Control) container).FindResource(GetResourceName(columnVM.Type));
		}

		private static string GetResourceName(ColumnType columnType)
		{
			switch (columnType)
			{
				case ColumnType.Image:
					return "ImageColumnTemplate";
				case ColumnType.PartNumber:
					return "PartNumberColumnTemplate";
				case ColumnType.Description:
					return "DescriptionColumnTemplate";
				case ColumnType.Category:
					return "CategoryColumnTemplate";
				case ColumnType.SupplySummary:
					return "SupplySummaryColumnTemplate";
				case ColumnType.Parameter:
					return "ParameterColumnTemplate";
				case ColumnType.Model:
					return "ModelColumnTemplate";
				// Any column type without a template key throws here.
				default:
					throw new ArgumentOutOfRangeException(nameof(columnType));
			}
		}
	}
}
