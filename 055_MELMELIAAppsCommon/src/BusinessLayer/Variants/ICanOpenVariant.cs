namespace MELMELIA.AppsCommon.BusinessLayer.Variants
{
	/// <summary>
	/// Strategy interface for an object which knows whether a given variant can be opened - this
	/// allows the business layer to manage more of the routine precursor operations for [Open active Variant]
	/// and [Auto-wire ...], while the UI content is injected to inform users of the pre-conditions, and
	/// e.g. prompt that certain files should be saved before the operation continues
	/// </summary>
	public interface ICanOpenVariant
	{
		/// <summary>
		/// Whether the caller should first [Save the Project] before checking / opening a variant
		/// </summary>
		bool RequiresSave { get; }
		
		/// <summary>
		/// Checks whether the active variant can be opened, including prompts for file saving etc, and
		/// presents an appropriate message to the user if not
		/// </summary>
		/// <returns>Whether the active variant can be opened</returns>
		bool Check();
	}
}
