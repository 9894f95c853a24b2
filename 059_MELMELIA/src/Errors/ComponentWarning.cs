using MELMELIA.NetClasses;

namespace MELMELIA.Errors
{
	/// <summary>
	/// A warning whose main suppressor is the given component, set at construction.
	/// </summary>
	internal class ComponentWarning : Warning
	{
		/// <summary>
		/// Constructor to take a component, sets it as the warning
		/// suppressor
		/// </summary>
		/// <param name="comp">
		/// Component that can suppress the warning
		/// </param>
		/// <param name="code">Warning code</param>
		/// <param name="args">Optional args for given warning code</param>
		public ComponentWarning( NCComponent comp, WarningId code, params object[] args )
			: base( code, args )
		{
			SetMainWarningSuppressor( comp );
		}
	}
}
