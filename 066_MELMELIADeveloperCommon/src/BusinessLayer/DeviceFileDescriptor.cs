/*
 * Abstract base pairing a project file with an error message, keyed by the file's project file
 * name for keyed collections.
 */
using MELMELIA.Collections;
using MELMELIA.IO;

namespace MELMELIA.DeveloperCommon.BusinessLayer
{
	public abstract class DeviceFileDescriptor : IHasKey
	{
		public string ErrorMessage { get; set; }

		public MelmeliaFile File { get; set; }

		public virtual string Key { get { return File.ProjectFileName; } }


		protected DeviceFileDescriptor( MelmeliaFile file)
		{
			File = file;
		}
	}
}
