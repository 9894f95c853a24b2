/*
 * Warning that is suppressed exactly when its Suppressor has SuppressWarnings set.
 */
using MELMELIA.Common;

namespace MELMELIA.Bsdl {
	class BsdlDesignWarning : Warning {
		public override bool Suppress {
			get {
				return Suppressor != null && Suppressor.SuppressWarnings;
			}
		}
	}
}
