/*
 * A string-keyed collection of port maps whose keys match ignoring case.
 */
using System;

using MELMELIA.Collections;

namespace MELMELIA.Bsdl.Parser
{
	internal class PortMapCollection : StringKeyCollection<PortMap>
	{
		public PortMapCollection() : base(StringComparer.OrdinalIgnoreCase) { }
	}
}
