using System;
using MELMELIA.ProjectClasses.Variants;

namespace MELMELIA.AppsCommon.BusinessLayer.Variants
{
    /// <summary>
    /// Simple encapsulation of the name of the variant (or list of variants) to run.
    /// This has to exist because the legacy XRT command line interface currently specifies a single variant to run by setting Configuration to a string.
    /// The "[Root]" configuration is a special case that is equivalent to calling XRT without setting the Configuration parameter.
    /// But Configuration is already a string (a name of a variant in the project).
    /// To allow differential handling(&lt;include&gt; and &lt;_default&gt;) the special case has to be distinguished from regular variants
    /// that are named "[Root]" (which we don't support).
    /// The new XRS interface has to introduce a separation of the variant specified in the XMLRPC StartJob command and the Configuration in its params (which is just a string).
    /// At the time it's added it can change from its meaning in the legacy XRT CLI.
    /// </summary>
    public class VariantRunSelection : IEquatable<VariantRunSelection>
    {
        public static VariantRunSelection Root { get; } = new VariantRunSelection(Variant.RootVariantName);

        /// <summary>
        /// Compares by name, so any selection whose name matches the root name in any casing counts
        /// as root.
        /// </summary>
        public bool IsRoot => Equals(Root);
        /// <summary>
        /// Changing Name changes equality and hash code, so don't change it while the selection is
        /// in a hash-based collection.
        /// </summary>
        public string Name { get; set; }
        public VariantRunSelection(string name)
        {
            Name = name;
        }
        public override string ToString()
        {
            return Name;
        }

        #region IEquatable
        public override bool Equals(object obj)
        {
            return Equals(obj as VariantRunSelection);
        }

        public bool Equals(VariantRunSelection other)
        {
            if (other == null)
            {
                return false;
            }

            // Two null names compare equal.
            return string.Equals(Name, other.Name, StringComparison.InvariantCultureIgnoreCase);
        }

        public override int GetHashCode()
        {
            // Uses the same invariant case-insensitive comparer as Equals, so names differing only
            // in case hash alike; a null Name hashes to 0.
            return Name == null ? 0 : StringComparer.InvariantCultureIgnoreCase.GetHashCode(Name);
        }
        #endregion
    }
}
