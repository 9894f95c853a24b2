/*
 * Represents a namespace that is either a built-in enum value or a free-form user string, and
 * compares and hashes instances by those two properties.
 */
using System;

namespace MELMELIA.ProjectClasses.Logic
{
	public class LDDFileNamespace : IEquatable<LDDFileNamespace>
	{
		public enum BuiltInNamespace
        {
			MELMELIA = 0,
			FILE
        }

		public BuiltInNamespace? BuiltIn { get; set; }
		public string UserNamespace { get; set; }

		public LDDFileNamespace()
        {
			this.BuiltIn = BuiltInNamespace.FILE;
			this.UserNamespace = null;
        }

		public LDDFileNamespace(BuiltInNamespace ns)
        {
			this.BuiltIn = ns;
			this.UserNamespace = null;
        }

		public LDDFileNamespace(string ns)
        {
			// TryParse is case-sensitive here and also accepts numeric text, so "0" becomes
			// MELMELIA while "file" is kept as a user namespace.
			if (Enum.TryParse(ns, out BuiltInNamespace parsed))
            {
				this.BuiltIn = parsed;
				this.UserNamespace = null;
            }
			else
            {
				this.BuiltIn = null;
				this.UserNamespace = ns;
            }
        }

		public static LDDFileNamespace CreateDefault(BuiltInNamespace ns)
        {
			return new LDDFileNamespace(ns);
        }

		public override string ToString()
        {
			// The built-in value takes priority, so the result is null only when both properties
			// are null.
			return BuiltIn?.ToString() ?? UserNamespace;
        }

		public override bool Equals(object obj)
        {
			return Equals(obj as LDDFileNamespace);
        }

		public override int GetHashCode()
        {
			// Null text hashes to 0.
			return ToString()?.GetHashCode() ?? 0;
        }

		public bool Equals(LDDFileNamespace other)
        {
			if(other == null)
            {
				return false;
            }

			// Two null BuiltIn values count as equal here.
			return this.BuiltIn.Equals(other.BuiltIn) && this.UserNamespace == other.UserNamespace;
        }
	}
}
