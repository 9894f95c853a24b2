/*
 * Describes one allowed value of an enum-style property: the raw value as an object, a localized
 * display name and description, and an integer default ordering. With no constructor, members
 * start at null and zero until set.
 */
using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Globalization;

namespace Melnotro.ExtensibleLibraries.Service
{
	internal class EnumValue : ObservableObject
	{
		#region Backing store

		private object valueObj;

		private LString displayName;

		private LString description;

		private int defaultOrdering;
		#endregion

		#region Properties

		public object Value
		{
			get { return valueObj; }
			set { SetAndNotify(ref valueObj, value); }
		}

		public LString DisplayName
		{
			get { return displayName; }
			set { SetAndNotify(ref displayName, value); }
		}

		public LString Description
		{
			get { return description; }
			set { SetAndNotify(ref description, value); }
		}

		public int DefaultOrdering
		{
			get { return defaultOrdering; }
			set { SetAndNotify(ref defaultOrdering, value); }
		}

		#endregion
	}
}
