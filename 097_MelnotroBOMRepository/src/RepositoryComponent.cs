/*
 * Presents one schematic component as a BOM repository row, together with an optional matching PCB
 * component and an optional variant variation. Scalar properties are read from the underlying
 * design objects on each access. Many of them first consult the variation through
 * GetVariedParameterValue and fall back to the component's own value. The full parameter list is
 * built by GetParameters, which chains database, varied, component, model and document sources
 * through one shared name set, so the first source to yield a name keeps it. Both parameter lists
 * are built lazily and cached behind a single lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RT_Workspace;
using static Melnotro.BOM.Extensions;
using static Melnotro.BOM.Repository.Extensions;

namespace Melnotro.BOM.Repository
{
    internal sealed class RepositoryComponent : BaseRepositoryComponent
    {
        /// <summary>
        /// These names are filtered out of variations and of the model, database and document
        /// sources, ignoring case, so "designator" is excluded too. GetComponentParameters does not
        /// check this set, so a component's own Designator parameter still appears.
        /// </summary>
        private static readonly HashSet<string> NonAlterableParameterNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "Designator", "LogicalDesignator" };

        private readonly BomRepository repository;
        private readonly IComponent component;
        /// <summary>
        /// Can be null; HasPcbParameters reports whether it is set.
        /// </summary>
        private readonly IComponent pcbComponent;
        /// <summary>
        /// Null means no variant applies. In that case varied lookups fall back to their defaults,
        /// IsFitted is true and Variant is null.
        /// </summary>
        private readonly IComponentVariation variation;

        /// <summary>
        /// Shared by both lazy lists so that each list is built at most once, even when the first
        /// reads happen concurrently.
        /// </summary>
        private readonly object parametersLock = new object();
        private List<IBomRepositoryParameter> parameters;
        private List<IBomRepositoryParameter> componentParameters;

        public RepositoryComponent(BomRepository repository, IComponent component, IComponent pcbComponent, int index) : this(repository, component, pcbComponent, index, null) { }

        /// <summary>
        /// The index is handed to the base class; everything else is stored as given.
        /// </summary>
        public RepositoryComponent(BomRepository repository, IComponent component, IComponent pcbComponent, int index, IComponentVariation variation) : base(index)
        {
            this.repository = repository;
            this.component = component;
            this.pcbComponent = pcbComponent;
            this.variation = variation;
        }

        public override IBomRepository Repository => repository;
        /// <summary>
        /// Designators, paths and ids are not stored; they are read from the component each time
        /// they are accessed.
        /// </summary>
        public override string LogicalDesignator => Component.DM_LogicalDesignator();
        public override string PhysicalDesignator => Component.DM_PhysicalDesignator();
        public override string PhysicalPath => Component.DM_PhysicalPath();
        public override string UniqueId => Component.DM_UniqueId();
        public override string UniqueIdName => Component.DM_UniqueIdName();
        public override string UniqueIdPath => Component.DM_UniqueIdPath();
        public override string PartType => Component.DM_PartType();
        /// <summary>
        /// Read from the unvaried component parameters, giving "" when no parameter is named
        /// ItemType.
        /// </summary>
        public override string ItemType => ComponentParameters.FirstOrDefault(p => string.Equals(p.Name, "ItemType", StringComparison.OrdinalIgnoreCase))?.Value ?? "";
        /// <summary>
        /// LibraryReference and DesignItemId share the same default, the design item ID. They look
        /// up different variation names, "LibRef" and "DesignItemId", so they can differ under a
        /// variant.
        /// </summary>
        public override string LibraryReference => GetVariedParameterValue("LibRef", () => PartProperties.DM_DesignItemID());
        public override string SourceLibraryName => GetVariedParameterValue("SourceLibraryName", () => Component.DM_SourceLibraryName());
        public override string Description => GetVariedParameterValue("Description", () => Component.DM_Description());
        public override string OwnerDocumentPath => Document.DM_FullPath();
        /// <summary>
        /// In a multiboard project this is the component's "Project" parameter, or null if there is
        /// none. Otherwise it is the owning document's project path, which is null when the
        /// document has no project.
        /// </summary>
        public override string OwnerProjectPath => Repository.IsMultiboardProject ? ComponentParameters.FirstOrDefault(p => string.Equals(p.Name, "Project", StringComparison.OrdinalIgnoreCase))?.Value : Project?.DM_ProjectFullPath();
        /// <summary>
        /// Null when there is no variation, because ProjectVariant is reached through the
        /// variation.
        /// </summary>
        public override string Variant => ProjectVariant?.DM_Description();
        public override string Footprint => GetVariedParameterValue("Footprint", () => Component.DM_Footprint());
        /// <summary>
        /// For an alternate-part variation, the comment is the calculated alternate part. Otherwise
        /// a "Comment" parameter variation is used if present, falling back to the part type.
        /// </summary>
        public override string Comment => Variation?.DM_VariationKind() == TVariationKind.AlternatePart ? Variation.DM_CalculatedAlternatePart(Component) : GetVariedParameterValue("Comment", () => Component.DM_PartType());
        public override string DesignItemId => GetVariedParameterValue("DesignItemId", () => PartProperties.DM_DesignItemID());
        public override string LibraryIdentifier => GetLibraryIdentifier();
        /// <summary>
        /// True for any variation kind except NotFitted, and also when there is no variation,
        /// because null differs from NotFitted.
        /// </summary>
        public override bool IsFitted => Variation?.DM_VariationKind() != TVariationKind.NotFitted;
        /// <summary>
        /// Height and the PCB location, rotation and layer members below dereference PcbComponent,
        /// so they need HasPcbParameters to be true.
        /// </summary>
        public override ICoord Height => new Coord(PcbComponent.DM_Height());
        public override ICoordPoint DesignatorLocation => new CoordPoint(Component.DM_DesignatorLocationX(), Component.DM_DesignatorLocationY());
        public override int SubPartCount => Component.DM_SubPartCount();
        public override string SubPartsUniqueIdNames => GetComponentSubPartsUniqueIdNames();
        public override int PinCount => Component.DM_AllPinCount();
        public override int ModelCount => Component.DM_ImplementationCount();
        public override int ComponentKind => (int)Component.DM_ComponentKind();
        public override int ObjectKind => (int)Component.DM_ObjectKind();
        public override string ObjectKindString => Component.DM_ObjectKindString();
        public override string VaultGuid => PartProperties.DM_VaultGUID();
        public override string ItemGuid => PartProperties.DM_ItemGUID();
        public override string RevisionGuid => PartProperties.DM_RevisionGUID();

        public override bool HasPcbParameters => PcbComponent != null;
        public override ICoordPoint ReferenceLocation => new CoordPoint(PcbComponent.DM_ReferenceLocationX(), PcbComponent.DM_ReferenceLocationY());
        public override ICoordPoint CenterLocation => new CoordPoint(PcbComponent.DM_CenterLocationX(), PcbComponent.DM_CenterLocationY());
        public override ICoordPoint FirstPinLocation => new CoordPoint(PcbComponent.DM_FirstPinLocationX(), PcbComponent.DM_FirstPinLocationY());
        public override double Rotation => PcbComponent.DM_Rotation().AsAngle();
        public override string Layer => PcbComponent.DM_Layer();

        public override IEnumerable<IBomRepositoryParameter> Parameters
        {
            get
            {
                lock (parametersLock)
                {
                    // ToList forces the lazy GetParameters sequence inside the lock. Its name
                    // deduplication therefore runs once, and later reads return the same list.
                    if (parameters == null) { parameters = GetParameters().ToList(); }
                    return parameters;
                }
            }
        }

        public override IEnumerable<IBomRepositoryParameter> ComponentParameters
        {
            get
            {
                lock (parametersLock)
                {
                    // Built without a predicate, so this list holds every named component
                    // parameter, including ones that variations or database fields replace in
                    // Parameters.
                    if (componentParameters == null) { componentParameters = GetComponentParameters().ToList(); }
                    return componentParameters;
                }
            }
        }

        private IComponent Component => component;
        private IComponent PcbComponent => pcbComponent;
        private IComponentVariation Variation => variation;
        /// <summary>
        /// Document and Project are resolved on every access through the component's logical owner
        /// document.
        /// </summary>
        private IDocument Document => Component.DM_LogicalOwnerDocument();
        private IProject Project => Document.DM_Project();
        private IProjectVariant ProjectVariant => Variation?.DM_ProjectVariant();
        private IPartProperties PartProperties => Component as IPartProperties;

        /// <summary>
        /// Example: with no variation, or with a variation that has no "Footprint" entry, Footprint
        /// returns DM_Footprint(). Otherwise it returns that entry's value as calculated for this
        /// component.
        /// </summary>
        private string GetVariedParameterValue(string name, Func<string> getDefaultValue)
        {
            if (!TryGetVariedParameterValue(name, out string value)) { return getDefaultValue(); }
            return value;
        }

        private bool TryGetVariedParameterValue(string name, out string value)
        {
            // Left as "" when false is returned; GetVariedParameterValue then uses its default
            // delegate instead.
            value = "";
            IParameterVariation variation = Variation?.DM_FindParameterVariation(name);
            if (variation == null) { return false; }
            value = variation.DM_CalculatedValue(Component, Variation);
            return true;
        }

        private IEnumerable<IBomRepositoryParameter> GetParameters()
        {
            // Shared by every source below. The predicate records a name the first time it sees it
            // and returns true on later sightings, so calling it also claims the name.
            var usedParameterNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Example: suppose a database field and a component parameter are both named "Value"
            // and database parameters go into variations. The database one is yielded first and
            // the component one is skipped.
            Predicate<string> isNameUsed = name =>
            {
                bool exists = usedParameterNames.Contains(name);
                if (!exists) { usedParameterNames.Add(name); }
                return exists;
            };

            // include database parameters in variations (first, so they take precedence)
            if (Repository.Options.IncludeDbParameters && Repository.Options.IncludeDbParametersInVariations)
            {
                // Order sets precedence. With this option, database values outrank varied
                // component values; otherwise they rank between varied and unvaried component
                // parameters.
                foreach (IBomRepositoryParameter parameter in GetDatabaseParameters(isNameUsed)) { yield return parameter; }
            }

            // include component (varied) parameters
            foreach (IBomRepositoryParameter parameter in GetVariedComponentParameters(isNameUsed)) { yield return parameter; }

            // if applicable, add database parameters
            if (Repository.Options.IncludeDbParameters && !Repository.Options.IncludeDbParametersInVariations)
            {
                foreach (IBomRepositoryParameter parameter in GetDatabaseParameters(isNameUsed)) { yield return parameter; }
            }

            // add other component parameters
            foreach (IBomRepositoryParameter parameter in GetComponentParameters(isNameUsed)) { yield return parameter; }

            // add model parameters
            foreach (IBomRepositoryParameter parameter in GetModelParameters(isNameUsed)) { yield return parameter; }

            // Document parameters come last, so a sheet parameter that shares a name with any
            // earlier parameter is dropped.
            if (Repository.Options.IncludeDocumentParameters)
            {
                // add document (sheet) parameters, only applicable on schematics
                foreach (IBomRepositoryParameter parameter in GetDocumentParameters(isNameUsed)) { yield return parameter; }
            }
        }

        private IEnumerable<IBomRepositoryParameter> GetComponentParameters(Predicate<string> isNameUsed = null)
        {
            foreach (IParameter parameter in Component.Parameters())
            {
                string name = parameter.DM_Name();
                if (string.IsNullOrWhiteSpace(name)) { continue; }
                // The predicate runs only after the blank-name filter, so a rejected entry never
                // reserves a name.
                if (isNameUsed != null && isNameUsed(name)) { continue; }
                var repositoryParameter = new RepositoryParameter(parameter, Schema.BomParameterSource.Component);
                yield return repositoryParameter;
            }
        }

        // only vary component parameters, not pcb or sheet parameters
        private IEnumerable<IBomRepositoryParameter> GetVariedComponentParameters(Predicate<string> isNameUsed = null)
        {
            // Keyed by parameter name, ignoring case; a later variation with the same name
            // replaces an earlier one.
            var parameterVariations = new Dictionary<string, IParameterVariation>(StringComparer.OrdinalIgnoreCase);
            if (Variation != null)
            {
                foreach (IParameterVariation variation in Variation.ParameterVariations())
                {
                    string name = variation.DM_ParameterName();
                    if (NonAlterableParameterNames.Contains(name)) { continue; }
                    parameterVariations[name] = variation;
                }
            }

            // Nothing is yielded when there is no variation, or when the only variations are for
            // Designator or LogicalDesignator. All component parameters are then left to
            // GetComponentParameters.
            if (parameterVariations.Nothing())
            {
                yield break;
            }
            else
            {
                // variation of parameters and of component itself
                foreach (IParameter parameter in Component.Parameters())
                {
                    string name = parameter.DM_Name();
                    if (string.IsNullOrWhiteSpace(name)) { continue; }
                    if (NonAlterableParameterNames.Contains(name)) { continue; }

                    // Only parameters that have a variation are emitted here; the others come
                    // later from GetComponentParameters.
                    if (!parameterVariations.TryGetValue(name, out IParameterVariation variation)) { continue; }
                    // Removed before the name check, so a variation whose name a database field
                    // already claimed is dropped instead of being re-added below as a new
                    // parameter.
                    parameterVariations.Remove(name);

                    if (isNameUsed != null && isNameUsed(name)) { continue; }

                    // Keeps the original parameter's metadata but carries the calculated varied
                    // value.
                    var repositoryParameter = new RepositoryParameter(parameter, variation.DM_CalculatedValue(Component, Variation), Schema.BomParameterSource.Component);
                    yield return repositoryParameter;
                    // Stops early once every variation is matched, skipping the rest of the loop
                    // and the new-variation pass.
                    if (parameterVariations.Nothing()) { yield break; }
                }

                // add new variation parameters
                foreach (KeyValuePair<string, IParameterVariation> parameterVariation in parameterVariations)
                {
                    // The entries left here are variations with no matching component parameter.
                    // Each becomes a string parameter named by the variation's own parameter name.
                    if (isNameUsed != null && isNameUsed(parameterVariation.Key)) { continue; }
                    var repositoryParameter = new RepositoryParameter(
                        parameterVariation.Value.DM_ParameterName(),
                        parameterVariation.Value.DM_CalculatedValue(Component, Variation),
                        Schema.BomParameterType.StringParameter,
                        Schema.BomParameterSource.Component);
                    yield return repositoryParameter;
                }
            }
        }

        private IEnumerable<IBomRepositoryParameter> GetModelParameters(Predicate<string> isNameUsed = null)
        {
            // Collects distinct model types first. Several implementations of one type therefore
            // yield a single parameter, taken from the current implementation for that type.
            var modelTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (IComponentImplementation impl in Component.Implementations())
            {
                if (impl == null) { continue; }
                string modelType = impl.DM_ModelType();
                if (string.IsNullOrWhiteSpace(modelType)) { continue; }
                if (modelType.Equals("SCH", StringComparison.OrdinalIgnoreCase)) { continue; } // ignore schematic symbol
                modelTypes.Add(modelType);
            }

            foreach (string modelType in modelTypes)
            {
                IComponentImplementation impl = Component.DM_CurrentImplementation(modelType);
                if (impl == null) { continue; }
                // Example: if the model type manager is missing or does not know the type, the
                // name is "Model:" followed by the raw type string. A known type uses its
                // description instead.
                string name = $"Model:{GetModelTypeName(impl.DM_ModelType())}";
                if (NonAlterableParameterNames.Contains(name)) { continue; }
                if (isNameUsed != null && isNameUsed(name)) { continue; }
                // The parameter's value is the implementation's description.
                var repositoryParameter = new RepositoryParameter(name, impl.DM_Description(), Schema.BomParameterType.StringParameter, Schema.BomParameterSource.Component);
                yield return repositoryParameter;
            }
        }

        private IEnumerable<IBomRepositoryParameter> GetDocumentParameters(Predicate<string> isNameUsed = null)
        {
            foreach (IParameter parameter in Document.Parameters())
            {
                string name = parameter.DM_Name();
                if (string.IsNullOrWhiteSpace(name)) { continue; }
                if (NonAlterableParameterNames.Contains(name)) { continue; }
                if (isNameUsed != null && isNameUsed(name)) { continue; }
                var repositoryParameter = new RepositoryParameter(parameter, Schema.BomParameterSource.Document);
                yield return repositoryParameter;
            }
        }

        private IEnumerable<IBomRepositoryParameter> GetDatabaseParameters(Predicate<string> isNameUsed = null)
        {
            bool duplicateWarning = false;
            ITableLink databaseTable = repository.DbLinkDataProvider.GetTableForPart(Component, Variation, ref duplicateWarning);
            // A duplicate warning turns database parameters off in the shared options, so later
            // calls that read those options skip them. This call still yields whatever the
            // returned table provides.
            if (duplicateWarning) { Repository.Options.IncludeDbParameters = false; }
            if (databaseTable == null) { yield break; }

            foreach (IFieldLink fieldLink in databaseTable.FieldLinks())
            {
                // System parameters and fields whose update mode is no-update are skipped.
                if (fieldLink.IsSystemParameter()) { continue; }
                if (fieldLink.GetUpdateMode() == RT_Workspace.TParameterUpdateMode.eNoUpdate) { continue; }
                string name = fieldLink.GetParameterName();
                // Falls back to the field name when the field has no parameter name; if both are
                // blank, the field is skipped.
                if (string.IsNullOrWhiteSpace(name)) { name = fieldLink.GetFieldName(); }
                if (string.IsNullOrWhiteSpace(name)) { continue; }
                if (NonAlterableParameterNames.Contains(name)) { continue; }
                if (isNameUsed != null && isNameUsed(name)) { continue; }
                // The value is the field's lookup value, and the type is converted from the
                // field's data type.
                var repositoryParameter = new RepositoryParameter(name, fieldLink.GetLookupValue(), fieldLink.GetDataType().ToBomParameterType(), Schema.BomParameterSource.Database);
                yield return repositoryParameter;
            }
        }

        private string GetModelTypeName(string modelType)
        {
            // If there is no ModelTypeManager or no match is found, the raw type string is
            // returned unchanged.
            var modelTypeImpl = repository.ModelTypeManager?.ModelTypeFromName(new System.Text.StringBuilder(modelType));
            if (modelTypeImpl == null) { return modelType; }
            return modelTypeImpl.DescriptionW();
        }

        private string GetLibraryIdentifier()
        {
            // An explicit identifier wins; only when it is blank is one computed from the source
            // library name.
            string explicitIdentifier = PartProperties.DM_LibraryIdentifier();
            if (!string.IsNullOrWhiteSpace(explicitIdentifier)) { return explicitIdentifier; }
            
            string libraryName = Component.DM_SourceLibraryName();
            // Vault-linked parts use the project identifier kind; all other parts derive the kind
            // from the library name itself.
            var kind = PartProperties.LinkedToVault() ? RT_Library.TLibIdentifierKind.eLibIdentifierKindProject : EdpUtils.GetLibIdentifierKindFromIdentifier(libraryName);
            return EdpUtils.CalculateLibraryIdentifier(kind, libraryName, "");
        }

        private string GetComponentSubPartsUniqueIdNames()
        {
            var list = new List<string>();
            // Example: two sub parts give "idA,idB", and zero sub parts give "".
            for (int index = 0; index < Component.DM_SubPartCount(); index++)
            {
                list.Add(component.DM_SubParts(index).DM_UniqueIdName());
            }
            return string.Join(",", list);
        }
    }
}
