using System.Threading.Tasks;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.BusinessLayer.Variants
{
	/// <summary>
	/// Checks compilation errors after opening a variant. XJTest and XJEase will normally
	/// prompt the user if errors occur, however in non-interactive contexts e.g. Analyser,
	/// we do not do that.
	/// </summary>
	public interface IVariantProjectOpener
	{
		Task<Result<OpenVariantData>> OpenAsync(string variantName);

		/// <summary>
		/// A variant of OpenAsync used for export.
		/// </summary>
		Task<Result<OpenVariantData>> OpenForExportAsync(string variantName);
	}
}
