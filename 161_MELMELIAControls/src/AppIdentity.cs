using System.Collections.Generic;

using MELMELIA.Hwif;

namespace MELMELIA.Common {
	public class AppIdentity {
		public readonly AppId Id;
		public readonly IEnumerable<AuthModule> UsableLicences;
		/// <summary>
		/// The folder of the application's HTML pages (start screen), or null when it has none.
		/// </summary>
		public string HtmlDir { get; set; }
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
