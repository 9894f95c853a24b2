/*
 * Holds the optional visibility and const modifiers of a definition, where null means the modifier
 * was not given. Combine merges two sets and reports when a modifier is given twice.
 */
using MELMELIA.Errors;
using MELMELIA.XJEase.Symbols;

namespace MELMELIA.XJEase.Compilation.Parser
{
    internal struct DefinitionModifiers
    {
        public readonly Visibility? Visibility;
        public readonly bool? Const;

        public DefinitionModifiers(Visibility? visibility = null, bool? isConst = null)
        {
            Visibility = visibility;
            Const = isConst;
        }

        /// <summary>
        /// Any value present in other replaces this one's. Only the first duplicate is reported,
        /// checking visibility before const. For example, CONST combined with CONST yields Const
        /// true plus "CONST modifier already specified.".
        /// </summary>
        public DefinitionModifiers Combine(DefinitionModifiers other, out Error error)
        {
            error = null;

            Visibility? visibility = Visibility;
            bool? isConst = Const;

            if (other.Visibility.HasValue)
            {
                if (visibility.HasValue && error == null) { error = Error.FromString("Only one modifier allowed."); }

                visibility = other.Visibility;
            }

            if (other.Const.HasValue)
            {
                if (isConst.HasValue && error == null)
                {
                    error = Error.FromString("CONST modifier already specified.");
                }

                isConst = other.Const;
            }

            return new DefinitionModifiers(visibility, isConst);
        }

        /// <summary>
        /// Gives "CONST" followed by a space and the visibility name when both are present. When
        /// neither is present, or Const is false with no visibility, it gives "(none)".
        /// </summary>
        public override string ToString()
        {
            var str = "";
            if (Const == true)
            {
                str = "CONST";
            }

            if (Visibility != null)
            {
                if (str.Length > 0)
                {
                    str += " ";
                }

                str += Visibility.Value.ToString();
            }

            if (str.Length > 0)
            {
                return str;
            }

            return "(none)";
        }
    }
}
