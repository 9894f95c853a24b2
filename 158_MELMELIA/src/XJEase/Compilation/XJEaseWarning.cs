using MELMELIA.CommonCS;
using MELMELIA.Common;
using MELMELIA.ProjectClasses;
using System.IO;
using System.Xml.Serialization;
using MELMELIA.IO;
using MELMELIA.XJEase.Symbols;
using MELMELIA.XJEase.Runtime;
// using MELMELIA.XJEase.Device;
using MELMELIA.Errors;
using MELMELIA.Errors.Exploders;
using MELMELIA.XJEase.Engine;
using MELMELIA.Errors.Logging;
using MELMELIA.Errors.Util;
using MELMELIA.Serialization;
using MELMELIA.Win32;

namespace MELMELIA.XJEase.Compilation {
	#region XJEaseWarning

	/// <summary>
	/// Represents an XJEase compilation warning. The display name and filename
	/// are based on the values of the 'location' constructor parameter.
	/// In the Output window, the warning content is displayed as two lines as follows:
	/// 
	/// <code>
	/// &lt;display_name(location)&gt; : warning &lt;code&gt; : &lt;warning_message&gt;
	///	&lt;declaration_location&gt; : location of constant
	/// </code>
	///	
	///	where display_name is based on location.FileName and the optional Path value,
	///	and declaration_location is of the form "filename(lineno)", based on the optional
	///	DeclarationLocation value.
	/// </summary>
	/// <remarks>
	/// The warning content string is based on the parameters passed for 'args',
	/// plus the string parameters Path and Module.
	/// </remarks>
	internal class XJEaseWarning : Warning {
		/// <summary>
		/// Warnings always carry a location link, so the Output window can jump to the source.
		/// </summary>
		public override bool HasLocationLink => true;

		/// <summary>
		/// The code, location and format arguments all go to the base warning. This class only adds
		/// the location link.
		/// </summary>
		public XJEaseWarning(WarningId code, FileLocation location, params object[] args)
				: base(code, location, args) {
		}
	}

	#endregion
}
