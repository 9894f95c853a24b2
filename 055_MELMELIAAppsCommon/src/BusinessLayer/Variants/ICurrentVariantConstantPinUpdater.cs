namespace MELMELIA.AppsCommon.BusinessLayer.Variants
{
	/// <summary>
	/// Allows the updating of constant pinlists in the context of a selected variant.
	/// Currently this is limited so that the user can re-run the [AutoWireDetection] functionality
	/// on any device that has already had pins detected.
	/// </summary>
	public interface ICurrentVariantConstantPinUpdater
	{
		/// <summary>
		/// This interface can be used to reset variety constant detected pinlists to the base project
		/// values e.g. it prepares for [Resolve all Pinlists for the current variant].
		/// </summary>
		void Reset();
	}
}
