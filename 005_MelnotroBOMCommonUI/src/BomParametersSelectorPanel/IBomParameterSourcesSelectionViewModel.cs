/*
 * Contract for choosing which parameter sources to include: PCB, database, document, cloud and
 * vault. Cloud and vault also report availability, PCB and document report an enabled state, and
 * the vault flag is read-only.
 */
using Melnotro.BOM.Common;
using DevExpress.Mvvm;

namespace Melnotro.BOM.Common.UI.BomParametersSelectorPanel
{
	public interface IBomParameterSourcesSelectionViewModel
	{
		bool IncludePcbParameters { get; set; }
		bool IncludeDatabaseParameters { get; set; }
		bool IncludeDocumentParameters { get; set; }
		bool IncludeCloudParameters { get; set; }
		bool IncludeCloudParametersAvailable { get; }
		bool IncludeVaultParameters { get; }
		bool IncludeVaultParametersAvailable { get; }
		bool IsIncludePcbParametersEnabled { get; }
		bool IsIncludeDocumentParametersEnabled { get; }
	}
}
