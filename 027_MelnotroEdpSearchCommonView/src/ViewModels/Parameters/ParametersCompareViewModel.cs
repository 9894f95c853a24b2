/*
 * Builds a side-by-side comparison of two parameter lists with one row per distinct name. Rows are
 * sorted by name ignoring case, with differing rows before equal ones among the same name.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Controls.Wpf;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Parameters
{
	public class ParametersCompareViewModel : ParametersViewModelBase<ComparedParameterViewModel>
	{
		private bool isExpanded = true;

		public override bool IsExpanded
		{
			get => isExpanded;
			// Also notifies VisibleParameters, whose content depends on the expanded state.
			set => SetAndNotifyChangedProperties(ref isExpanded, value, nameof(IsExpanded), nameof(VisibleParameters));
		}

		public ParametersCompareViewModel(IList<ParameterViewModel> parameters1, IList<ParameterViewModel> parameters2)
		{
			Parameters = Merge(parameters1, parameters2)
				.OrderBy(param => param.Name, System.StringComparer.OrdinalIgnoreCase)
				.ThenByDescending(param => param.IsHighlighted)
				.ToList();
		}

		private List<ComparedParameterViewModel> Merge(IList<ParameterViewModel> parameters1, IList<ParameterViewModel> parameters2)
		{
			List<ComparedParameterViewModel> result = new List<ComparedParameterViewModel>();
			// Names are made distinct case-sensitively, so "Size" and "size" give two rows.
			foreach (string name in parameters1.Select(param => param.Name).Concat(
					parameters2.Select(param => param.Name)).Distinct())
			{
				// Only the first parameter with a name on each side is used, and a missing side
				// becomes empty. Example: "10" against an absent value is highlighted. The value
				// comparison is case-sensitive, so "a" against "A" is highlighted too.
				ComparedParameterViewModel param = new ComparedParameterViewModel
				{
					Name = name,
					Value1 = parameters1.FirstOrDefault(p1 => p1.Name == name)?.Value ?? string.Empty,
					Value2 = parameters2.FirstOrDefault(p2 => p2.Name == name)?.Value ?? string.Empty
				};
				param.IsHighlighted = param.Value1 != param.Value2;

				result.Add(param);
			}
			return result;
		}
	}
}
