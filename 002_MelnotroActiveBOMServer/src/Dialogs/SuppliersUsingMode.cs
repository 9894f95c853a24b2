/*
 * Whether to use the default suppliers or only the selected ones.
 */
namespace Melnotro.ActiveBOM.Server.Dialogs
{
	public enum SuppliersUsingMode
	{
		Defaults,
		UseSelected
	}
}
