/*
 * Compares two schematic symbol preview panels and exposes whether they differ. The constructor
 * starts both ShowAsync calls together and, once both finish, runs one comparison: managed symbols
 * by GUID, other symbols by name and description, all ignoring case. It subscribes to no change
 * events, so AreDifferent reflects only the state right after loading. It stays false if either
 * load throws.
 */
using System;
using Melnotro.Controls.Wpf;
using System.Threading.Tasks;

namespace Melnotro.Edp.Search.Common.View.ViewModels.ModelPreviews
{
	public class SymbolsCompareViewModel : NotifyPropertyChangedBase
	{
		private bool areDifferent;

		public SymbolsCompareViewModel(SymbolPreviewViewModel symbol1, SymbolPreviewViewModel symbol2)
		{
			Symbol1 = symbol1 ?? throw new ArgumentNullException(nameof(symbol1));
			Symbol2 = symbol2 ?? throw new ArgumentNullException(nameof(symbol2));

		    BeginCompare();
		}

		public SymbolPreviewViewModel Symbol1 { get; }
		public SymbolPreviewViewModel Symbol2 { get; }
		public bool AreDifferent { get { return areDifferent; } set { Set(ref areDifferent, value); } }

		private async void BeginCompare()
		{
			try
			{
                var tasks = new [] { Symbol1.ShowAsync(), Symbol2.ShowAsync() };
                // Resumes on the captured context, so AreDifferent is set there.
                await Task.WhenAll(tasks).ConfigureAwait(true);
                Compare();
			}
			catch
			{
                // no-op
			}
		}

		private void Compare()
		{
			if (Symbol1.IsManaged && Symbol2.IsManaged)
			{
				AreDifferent = !string.Equals(Symbol1.Guid, Symbol2.Guid, StringComparison.OrdinalIgnoreCase);
			}
			else
			{
				var nameDiffers = !string.Equals(Symbol1.Name, Symbol2.Name, StringComparison.OrdinalIgnoreCase);
				var descriptionDifferent = !string.Equals(Symbol1.Description, Symbol2.Description, StringComparison.OrdinalIgnoreCase);
				AreDifferent = nameDiffers || descriptionDifferent;
			}
		}
	}
}
