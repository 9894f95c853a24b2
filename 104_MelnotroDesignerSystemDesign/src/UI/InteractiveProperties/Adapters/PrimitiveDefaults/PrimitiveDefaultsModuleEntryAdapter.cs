/*
 * Exposes the module-entry defaults of a DocumentDefault to the property editors through the
 * module-entry drawing interfaces. Entry type, the system flag and the designator come from
 * DocumentDefaults.ModuleEntry, and each setter calls SetModified after it writes. Pin count,
 * entry number, addresses, mated parts and parameters report 0 or empty arrays, and the matching
 * mutators do nothing.
 */
using Melnotro.Designer.SystemDesign.UI.Contracts.Messaging;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters;
using Melnotro.Designer.SystemDesign.UI.Models;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using Rt_SystemDesign;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.PrimitiveDefaults
{
    /// <summary>
    /// Provides a adapter for the default primitives document module entry primitive defaults.
    /// </summary>
    public class PrimitiveDefaultsModuleEntryAdapter : PrimitiveDefaultsAdapter<DocumentDefault>, IModuleEntryDrawingObject, IParametrizedDrawingPrimitive, IDrawingPrimitive, IDesignatorHolder
    {
        /// <summary>
        /// Created once in the constructor and returned by every GetDesignator call.
        /// </summary>
        private PrimitiveDefaultsLinkedPropertySource designatorSource;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrimitiveDefaultsModuleEntryAdapter" /> class.
        /// </summary>
        /// <param name="documentDefault">The underlying document default.</param>
        /// <param name="optionsPageParams">The options page param.</param>
        public PrimitiveDefaultsModuleEntryAdapter(DocumentDefault documentDefault, RT_ClientServerInterface.IDefaultPrimitivesOptionsPageParams optionsPageParams)
            : base(documentDefault, optionsPageParams)
        {
            // Reads DocumentDefaults.ModuleEntry through the base-class property, which the
            // base(...) constructor has already set up before this body runs.
            this.designatorSource = new PrimitiveDefaultsLinkedPropertySource(DocumentDefaults.ModuleEntry.Designator, optionsPageParams);
        }

        /// <inheritdoc />
        public int GetIdentity()
        {
            // Every instance reports identity 0, because it represents the default rather than a
            // placed entry.
            return 0;
        }

        /// <inheritdoc />
        public ObjectType GetPrimitiveType()
        {
            // Unlike the module adapter, which reports ASSEMBLY, this one reports the module-entry
            // type.
            return ObjectType.MODULE_ENTRY;
        }

        /// <inheritdoc />
        public IDrawingDocument GetGraphicalDocument()
        {
            // No drawing document exists for a default, so null is returned.
            return null;
        }

        /// <inheritdoc />
        public bool GetSelectedState()
        {
            // not applicable here, returnning always false
            return false;
        }

        /// <inheritdoc />
        public ILinkedPropertySource GetDesignator()
        {
            return this.designatorSource;
        }

        /// <inheritdoc />
        public void AddParameter(string name, string value)
        {
        }

        /// <inheritdoc />
        public void RemoveParameter(string parameterName)
        {
        }

        /// <inheritdoc />
        public IDrawingObjectParameter[] GetParameters()
        {
            return Helpers.CollectionHelper.Empty<IDrawingObjectParameter>();
        }

        /// <inheritdoc />
        public EntryType GetEntryType()
        {
            // Reads the entry type straight from the stored defaults; SetEntryType writes it back.
            return this.DocumentDefaults.ModuleEntry.EntryType;
        }

        /// <inheritdoc />
        public void SetEntryType(EntryType entryType)
        {
            // Writes straight into the defaults; the SetModified call that follows flags the
            // change.
            this.DocumentDefaults.ModuleEntry.EntryType = entryType;
            this.SetModified();
        }

        /// <inheritdoc />
        public int GetNumberOfPins()
        {
            // No pin count or entry number is kept for the default, so both report 0.
            return 0;
        }

        /// <inheritdoc />
        public int GetEntryNumber()
        {
            return 0;
        }

        /// <inheritdoc />
        public bool GetIsSystem()
        {
            return this.DocumentDefaults.ModuleEntry.IsSystem;
        }

        /// <inheritdoc />
        public void SetIsSystem(bool isSystem)
        {
            this.DocumentDefaults.ModuleEntry.IsSystem = isSystem;
            this.SetModified();
        }

        /// <inheritdoc />
        public bool CanChangeIsSystem()
        {
            // Always allows the flag to change; SetIsSystem stores it and calls SetModified.
            return true;
        }

        /// <inheritdoc />
        public IDrawingObjectAddress[] GetAddresses()
        {
            // Returns empty arrays rather than null, so callers can enumerate without checking.
            return Helpers.CollectionHelper.Empty<IDrawingObjectAddress>();
        }

        /// <inheritdoc />
        public IDrawingObjectMatedPartMap[] GetMatedParts()
        {
            return Helpers.CollectionHelper.Empty<IDrawingObjectMatedPartMap>();
        }

        /// <inheritdoc />
        public void MapPins(IDrawingObjectMatedPartMap selectedMatedPartMap, PinMappingType mappingType)
        {
        }
    }
}
