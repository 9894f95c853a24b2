using System.Collections.Generic;

using MELMELIA.Common;
using MELMELIA.Hwif;

namespace MELMELIA.AppsCommon.BusinessLayer {
	public class AppIdentity {
		public readonly AppId Id;
		public readonly IEnumerable<AuthModule> UsableLicences;
		public string Name {
			get { return OutputFormatAttribute.ToString(Id); }
		}

		/// <summary>
		/// The licences array is kept as passed, not copied.
		/// </summary>
		public AppIdentity(AppId id, params AuthModule[] usableLicences) {
			Id = id;
			UsableLicences = usableLicences;
		}
	}
}
