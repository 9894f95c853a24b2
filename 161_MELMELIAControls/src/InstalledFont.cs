/*
 * One enumerated font; Key returns Name, so keyed collections treat the face name as the key.
 */
using MELMELIA.Collections;

namespace MELMELIA.Controls
{
	internal class InstalledFont : IHasKey
	{
		public string Name { get; private set; }

		public bool IsFixedWidth { get; private set; }

		public string Key { get { return Name; } }

		public InstalledFont(string name, bool isFixedWidth)
		{
			Name = name;
			IsFixedWidth = isFixedWidth;
		}
	}
}
