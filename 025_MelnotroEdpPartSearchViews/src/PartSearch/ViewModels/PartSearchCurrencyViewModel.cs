/*
 * Wraps a currency code for display and shows "None" when the code is null or empty; CreateEmpty
 * builds that empty case.
 */
using Melnotro.Controls.Wpf;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels
{
	public class PartSearchCurrencyViewModel : NotifyPropertyChangedBase
	{
		public static PartSearchCurrencyViewModel Create(string currencyCode)
		{
			return new PartSearchCurrencyViewModel() { CurrencyCode = currencyCode };
		}

		public static PartSearchCurrencyViewModel CreateEmpty()
		{
			return new PartSearchCurrencyViewModel() { CurrencyCode = string.Empty };
		}

		public string DisplayText
		{
			get
			{
				return string.IsNullOrEmpty(CurrencyCode)
					? "None"
					: CurrencyCode;
			}
		}

		/// <summary>
		/// This is set only by the factory methods, so DisplayText never changes after creation and
		/// raises no notification.
		/// </summary>
		public string CurrencyCode { get; private set; }
	}
}
