/*
 * Suggests test functions for a device file: the only function when exactly one exists, otherwise
 * just the tagged test functions.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.ProjectClasses;

namespace MELMELIA.DeveloperCommon.BusinessLayer
{
	static public class DeviceFileExtensions
	{
		static public IEnumerable<XJEaseFunctionProperties> GetSuggestedFunctions(this DeviceFile df)
		{
			return df.TestFunctions.Count() == 1
				? df.TestFunctions
				: df.TestFunctions.Where(f => f.IsTaggedTestFunction);
		}
	}
}
