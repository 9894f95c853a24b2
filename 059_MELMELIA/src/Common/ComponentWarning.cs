using MELMELIA.NetClasses;
using MELMELIA.Common;

namespace MELMELIA.Common
{
	/// <summary>
	/// Specialisation of Warning with a main warning suppression to a netclass component
	/// </summary>
	class ComponentWarning : Warning
	{
		/// <summary>
		/// The component becomes the main warning suppressor as soon as the warning is built.
		/// </summary>
		public ComponentWarning( NCComponent comp, XJEWarning code, params object[] args )
			: base( code, args )
		{
			SetMainWarningSuppressor( comp );
		}
	}
}
