using System;
using MELMELIA.Common;

namespace MELMELIA.Controls.NetlistElement
{
	// Serves as a dropdown item which can also be easily matched up to a descriptor item.
	//
	// It can be as simple as a LhsString (other strings are optional)
	public class NetlistElementDropDownItem: IEquatable<NetlistElementDropDownItem>
	{
		// Public properties probide formatting strings

		// lhs portion of the display string
		public string LhsString { get; }
		// bold portion of the display string
		public string BoldString { get; }
		// rhs portion of the display string
		public string RhsString { get; }
		// Simple access to the entire string
		public string Text { get { return LhsString + BoldString + RhsString; } }
		// The underlying Item (used to position the cursor)
		public IDescriptor Item { get; }
		// Does the item match other items?
		public bool IsMatch { get; }
		// Does the item match other items?
		public bool IsPerfectMatch { get; }

		// Straightforwards constructor
		public NetlistElementDropDownItem(string lhsString, string boldString, string rhsString,
			string displayString,
			IDescriptor item, bool match = false, bool perfectMatch = false)
		{
			LhsString	= lhsString;
			BoldString	= boldString;
			RhsString	= rhsString;
			m_displayString = displayString;

			Item = item;
			IsMatch			= match;
			IsPerfectMatch	= perfectMatch;
		}

		// Short-hand constructor for a plain string with no special formatting
		public NetlistElementDropDownItem(string plainString)
		{
			LhsString	= plainString;
			BoldString	= null;
			RhsString	= null;
			// Every plain item gets an empty insert text, so plain items compare equal and hash
			// alike.
			m_displayString = "";

			Item = null;
			IsMatch			= false;
			IsPerfectMatch	= false;
		}

		// The display string is used for the token to be copied in when enter is pressed
		// which is often not the same as the 'Text' used to display the item
		private string m_displayString;

		// Called when copying the entire item into the text field
		public override string ToString()
		{
			return m_displayString;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			// A non-item object becomes null here and so compares unequal.
			return Equals(obj as NetlistElementDropDownItem);
		}

		// Equals is comparison in terms of the underlying data item.
		public bool Equals(NetlistElementDropDownItem other)
		{
			if (other == null)
				return false;
			// With no linked element, only the insert text decides equality.
			if (Item == null)
				return m_displayString == other.m_displayString;;
			return Item.Equals(other.Item);
		}

		// GetHashCode is implemented on the underlying data item so that
		// we can put our items into a hashset
		public override int GetHashCode()
		{
			// Hashes on the same key Equals uses, so equal items share a HashSet bucket.
			if (Item != null)
			{
				return Item.GetHashCode();
			}
			// Throws if displayString was passed as null with no linked element.
			return m_displayString.GetHashCode();
		}
	}
}
