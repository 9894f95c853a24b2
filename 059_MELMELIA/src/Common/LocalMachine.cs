/*
 * Lists the local machine's disk shares through a WMI query on Win32_Share. Results are yielded
 * lazily, and the searcher is disposed once enumeration ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace MELMELIA.Common
{
	public static class LocalMachine
	{
		public static IEnumerable<SharedFolder> SharedFolders
		{
			get
			{
				var wql = "select * from win32_share";
				using (var searcher = new ManagementObjectSearcher(wql))
				foreach (var obj in searcher.Get().OfType<ManagementObject>())
				{
					uint type;
					if (!uint.TryParse(obj["Type"].ToString(), out type))
					{
						continue;
					} // if
					// Type 0 is Win32_Share's disk-drive type. Other share kinds are skipped.
					if (type != 0)
					{
						continue;
					} // if

					// Builds a UNC name, for example \\HOST\Docs.
					var shareName = string.Format("\\\\{0}\\{1}", Environment.MachineName, obj["Name"]);
					yield return new SharedFolder(obj["Path"].ToString(), shareName, obj["Caption"].ToString());
				} // using
			} // get
		} // SharedFolders
	} // class LocalMachine
}
