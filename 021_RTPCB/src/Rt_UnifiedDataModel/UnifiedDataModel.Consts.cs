namespace Rt_UnifiedDataModel
{
	/// <summary>
	/// Consts
	/// </summary>
	public class Consts
	{
		/// <summary>
		/// !___Global Document___!
		/// </summary>
		public const string cGlobalDocument = "!___Global Document___!";
	}
}
