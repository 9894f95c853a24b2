/*
 * Lists the kinds of access the parser can tell apart, from none to combined input-and-read.
 */
using System.Net.Configuration;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.ProjectLib;

namespace MELMELIA.XJEase.Compilation.Parser
{
	internal enum AccessType
	{
		None,
		Write,
		Input,
		Read,
		InputRead
	}
}
