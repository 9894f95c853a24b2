/*
 * Holds a variant name, a flag for exporting a single variant, and an optional Variant object,
 * with both public constructors feeding one private constructor.
 */
using MELMELIA.Common;
using MELMELIA.ProjectClasses.Variants;

namespace MELMELIA.XJEase.Preamble
{
    public record OpenVariantParameters
    {
        private readonly string _variantName;
        private readonly bool _exportingSingleVariant;
        private readonly Variant? _variantToApply;

        public string VariantName => _variantName;
        public bool ExportingSingleVariant => _exportingSingleVariant;
        public Variant? VariantToApply => _variantToApply;

        /// <summary>
        /// A null variant gives a null name through the ?. operator, and that name still goes to
        /// the same name guard.
        /// </summary>
        public OpenVariantParameters(Variant variantToApply, bool exportingSingleVariant)
            : this(variantToApply?.Name, exportingSingleVariant, variantToApply)
        {
        }

        /// <summary>
        /// Only a name is given here, so VariantToApply stays null.
        /// </summary>
        public OpenVariantParameters(string? variantName, bool exportingSingleVariant)
            : this(variantName, exportingSingleVariant, variantToApply: null)
        {
        }

        private OpenVariantParameters(string? variantName, bool exportVariant, Variant? variantToApply)
        {
            _variantName = Guard.AgainstNullOrEmptyString(variantName, nameof(variantName));
            _exportingSingleVariant = exportVariant;
            _variantToApply = variantToApply;
        }
    }
}
