/*
 * Holds one bill-of-materials entry for a part as a dictionary of named parameters, each written
 * with a tag for the source it came from. The constructor gives the entry a process-wide
 * sequential id and seeds "Quantity" both on its own and for every variant that the schema's
 * manager lists. It then has the catalog item, if there is one, export its own parameters into the
 * same dictionary. ImportFrom later writes the fields of a project repository component into that
 * dictionary, adding PCB placement values when the component has them and a fitted flag when the
 * manager's options ask for it. Quantity and QuantityForVariant read and write through the
 * dictionary, which is the only store for these values.
 */
namespace Melnotro.BOM.Schema
{
    using System;
    using System.Globalization;
    using System.Threading;

    using Catalog;
    using GroupCollections;
    using Repository;

    /// <summary>
    /// Represents an BOM information about a part.
    /// </summary>
    /// 
    /// <remarks>
    /// The BOM component will be built only from parameters provided by the project repository component.
    /// </remarks>
    internal class BomComponent : IBomComponent, IImportable<IBomRepositoryComponent>
    {
        /// <summary>
        /// Shared by every instance and advanced only through GetNextObjectId, so each component
        /// gets its own id within the process.
        /// </summary>
        private static long objectIdCounter;

        /// <summary>
        /// May be null; the constructor checks for this before exporting, but CatalogId reads its
        /// Id without a check.
        /// </summary>
        private readonly IBomCatalogItem catalogItem;

        private readonly long objectId;
        /// <summary>
        /// Holds no values of its own: the getter and setter delegates store each variant's
        /// quantity in Parameters under a per-variant name.
        /// </summary>
        private readonly IIndexableProperty<string, int> quantityForVariant;

        /// <summary>
        /// Single store for the quantity, the per-variant quantities, the catalog exports and every
        /// imported field.
        /// </summary>
        private readonly IBomParameterDictionary parameters = new BomParameterDictionary();

        /// <summary>
        /// Can be replaced through Schema; ImportFrom reads Schema.Manager.Options at call time, so
        /// the schema set then decides whether the fitted flag is written.
        /// </summary>
        private IBomSchema schema;

        /// <summary>
        /// Only derived classes can assign this, through the protected setter of Parent; nothing
        /// shown here sets it.
        /// </summary>
        private IBomComponent parentComponent;
        private IBomComponent baseComponent;

        /// <summary>
        /// Initializes a new instance of the <see cref="BomComponent"/> class
        /// from the specified schema, catalog item, and quantity.
        /// </summary>
        /// 
        /// <param name="schema">The schema.</param>
        /// <param name="catalogItem">The catalog item information.</param>
        /// <param name="quantity">The quantity.</param>
        /// <param name="baseComponent">The source component for the this component.</param>
        public BomComponent(IBomSchema schema, IBomCatalogItem catalogItem, int quantity = 1, IBomComponent baseComponent = null)
        {
            this.schema = schema;
            this.catalogItem = catalogItem;
            this.baseComponent = baseComponent;

            // Interlocked keeps ids unique even when components are constructed on several threads
            // at once.
            this.objectId = GetNextObjectId();

            this.quantityForVariant =
                new IndexableProperty<string, int>(GetQuantityForVariant, SetQuantityForVariant);

            // With the default argument the component starts at a quantity of 1, tagged as a
            // calculated field.
            this.Parameters.Set(
                "Quantity",
                quantity,
                BomParameterSource.CalculatedField);

            // Reads this.schema.Manager, so the schema must not be null. Each variant known at
            // this moment gets the same starting quantity, so QuantityForVariant has a value for
            // it.
            this.Parameters.SetForVariants(
                this.schema.Manager.Variants,
                "Quantity",
                quantity,
                BomParameterSource.CalculatedField);

            // The catalog export runs last, writing into a dictionary that already holds the
            // quantity entries. Without a catalog item, those quantity entries are all the
            // component holds until ImportFrom runs.
            if (catalogItem != null)
            {
                catalogItem.AsExportable<IBomParameterDictionary>().ExportTo(this.Parameters);
            }
        }

        /// <summary>
        /// Gets or sets the schema.
        /// </summary>
        public virtual IBomSchema Schema
        {
            get
            {
                return this.schema;
            }

            set
            {
                this.schema = value;
            }
        }

        /// <summary>
        /// Gets the associated catalog.
        /// </summary>
        public virtual IBomCatalogItem CatalogItem {
            get
            {
                return catalogItem;
            }
        }

        /// <summary>
        /// Gets the parent component.
        /// </summary>
        public IBomComponent Parent
        {
            get
            {
                return this.parentComponent;
            }

            protected set
            {
                this.parentComponent = value;
            }
        }

        /// <summary>
        /// Gets the based component.
        /// </summary>
        public IBomComponent BaseComponent
        {
            get
            {
                return this.baseComponent;
            }
        }

        /// <summary>
        /// Gets the object identifier.
        /// </summary>
        public long Id
        {
            get
            {
                return this.objectId;
            }
        }

        /// <summary>
        /// Gets the catalog part information identifier.
        /// </summary>
        public long CatalogId
        {
            get
            {
                return this.CatalogItem.Id;
            }
        }

        /// <summary>Gets or sets the specified component's quantity.</summary>
        /// <value><c>Quantity</c> is a read/write property.</value>
        public int Quantity
        {
            get
            {
                // Reads the integer view of the same "Quantity" parameter that the constructor
                // seeded.
                return this.Parameters.IntValue["Quantity"];
            }

            set
            {
                // Zero is accepted and -1 throws. The per-variant setter has no such check.
                if (value < 0)
                {
                    throw new BomException("Quantity cannot be negative.");
                }

                this.Parameters.IntValue["Quantity"] = value;
            }
        }

        /// <summary>
        /// Gets an indexed property accessor for component's variants quantity.
        /// </summary>
        public IIndexableProperty<string, int> QuantityForVariant
        {
            get
            {
                return this.quantityForVariant;
            }
        }

        /// <summary>
        /// Gets the component's Bom parameters.
        /// </summary>
        /// <value>The parameters.</value>
        public IBomParameterDictionary Parameters
        {
            get
            {
                return this.parameters;
            }
        }

        /// <summary>
        /// Imports component information from the specified BOM repository component.
        /// </summary>
        /// <param name="component">The BOM repository component.</param>
        public virtual void ImportFrom(IBomRepositoryComponent component)
        {
            // Repository parameters are copied first with their own source tags, and the fixed
            // fields below are written after them.
            foreach (var bomRepositoryParameter in component.Parameters)
            {
                this.Parameters
                    .SetParameter(bomRepositoryParameter.Name, bomRepositoryParameter.Value, bomRepositoryParameter.Source);
            }

            // Only the two designators pass the natural string-value comparer; the other fields
            // here pass no comparer.
            this.Parameters
                .SetParameter("LogicalDesignator", component.LogicalDesignator, BomParameterSource.ProjectData, BomParameterStrValueComparer.Natural);
            this.Parameters
                .SetParameter("Designator", component.PhysicalDesignator, BomParameterSource.ProjectData, BomParameterStrValueComparer.Natural);
            this.Parameters
                .SetParameter("PartType", component.PartType, BomParameterSource.ProjectData);
            this.Parameters
                .SetParameter("LibRef", component.LibraryReference, BomParameterSource.ProjectData);
            // Receives the same library reference value as "LibRef".
            this.Parameters
                .SetParameter("DesignItemId", component.LibraryReference, BomParameterSource.ProjectData);
            this.Parameters
                .SetParameter("SourceLibraryName", component.SourceLibraryName, BomParameterSource.ProjectData);
            this.Parameters
                .SetParameter("Description", component.Description, BomParameterSource.ProjectData);
            this.Parameters
                .SetParameter("PhysicalPath", component.PhysicalPath, BomParameterSource.ProjectData);
            this.Parameters
                .SetParameter("UniqueId", component.UniqueId, BomParameterSource.ProjectData);
            this.Parameters
                .SetParameter("UniqueIdName", component.UniqueIdName, BomParameterSource.ProjectData);
            this.Parameters
                .SetParameter("UniqueIdPath", component.UniqueIdPath, BomParameterSource.ProjectData);
            this.Parameters
                .SetParameter("Comment", component.Comment, BomParameterSource.ProjectData);
            this.Parameters
                .SetParameter("Document", component.OwnerDocumentPath, BomParameterSource.ProjectData);
            this.Parameters
                .SetParameter("Project", component.OwnerProjectPath, BomParameterSource.ProjectData);
            // Taken from the repository's current variant rather than from the part, so it is
            // tagged as a calculated field.
            this.Parameters
                .SetParameter("Variant", component.Repository.CurrentVariant, BomParameterSource.CalculatedField);
            this.Parameters
                .SetParameter("Footprint", component.Footprint, BomParameterSource.ProjectData);
            this.Parameters
                .SetParameter("VaultGUID", component.VaultGuid, BomParameterSource.ProjectData);
            this.Parameters
                .SetParameter("ItemGUID", component.ItemGuid, BomParameterSource.ProjectData);
            this.Parameters
                .SetParameter("RevisionGUID", component.RevisionGuid, BomParameterSource.ProjectData);
            // Formatted with the invariant culture, so the stored text does not depend on the
            // machine's locale.
            this.Parameters
                .SetParameter("Index", component.Index.ToString(CultureInfo.InvariantCulture), BomParameterSource.CalculatedField);
            this.Parameters
                .SetParameter("Sub-Parts", component.SubPartCount, BomParameterSource.ProjectData);
            this.Parameters
                .SetParameter("SubPartsUniqueNames", component.SubPartsUniqueIdNames, BomParameterSource.ProjectData);

            this.Parameters
                .SetParameter("Pins", component.PinCount, BomParameterSource.ProjectData);
            this.Parameters
                .SetParameter("Models", component.ModelCount, BomParameterSource.ProjectData);
            this.Parameters
                .SetParameter("ComponentKind", component.ComponentKind, BomParameterSource.ProjectData);
            this.Parameters
                .SetParameter("ObjectKind", component.ObjectKind, BomParameterSource.ProjectData);

            // Holds the text form under the spaced name, kept apart from the "ObjectKind" value
            // above.
            this.Parameters
                .SetParameter("Object Kind", component.ObjectKindString, BomParameterSource.ProjectData);

            //// Load additional parameters from the PCB component
            if (component.HasPcbParameters)
            {
                // Each length below is stored twice, as mil and as mm text in the invariant
                // culture, and every entry is tagged as PCB data through SetPcbParameter.
                var height = component.Height;
                this.SetPcbParameter("Height(Mil)", height.AsImperial().ToString(CultureInfo.InvariantCulture));
                this.SetPcbParameter("Height(mm)", height.AsMetric().ToString(CultureInfo.InvariantCulture));

                var location = component.ReferenceLocation;
                this.SetPcbParameter("Ref-X(Mil)", location.X.AsImperial().ToString(CultureInfo.InvariantCulture));
                this.SetPcbParameter("Ref-Y(Mil)", location.Y.AsImperial().ToString(CultureInfo.InvariantCulture));
                this.SetPcbParameter("Ref-X(mm)", location.X.AsMetric().ToString(CultureInfo.InvariantCulture));
                this.SetPcbParameter("Ref-Y(mm)", location.Y.AsMetric().ToString(CultureInfo.InvariantCulture));

                var centerLocation = component.CenterLocation;
                this.SetPcbParameter("Center-X(Mil)", centerLocation.X.AsImperial().ToString(CultureInfo.InvariantCulture));
                this.SetPcbParameter("Center-Y(Mil)", centerLocation.Y.AsImperial().ToString(CultureInfo.InvariantCulture));
                this.SetPcbParameter("Center-X(mm)", centerLocation.X.AsMetric().ToString(CultureInfo.InvariantCulture));
                this.SetPcbParameter("Center-Y(mm)", centerLocation.Y.AsMetric().ToString(CultureInfo.InvariantCulture));

                // The first pin's location is stored under the "Pad-" names.
                var padLocation = component.FirstPinLocation;
                this.SetPcbParameter("Pad-X(Mil)", padLocation.X.AsImperial().ToString(CultureInfo.InvariantCulture));
                this.SetPcbParameter("Pad-Y(Mil)", padLocation.Y.AsImperial().ToString(CultureInfo.InvariantCulture));
                this.SetPcbParameter("Pad-X(mm)", padLocation.X.AsMetric().ToString(CultureInfo.InvariantCulture));
                this.SetPcbParameter("Pad-Y(mm)", padLocation.Y.AsMetric().ToString(CultureInfo.InvariantCulture));

                this.SetPcbParameter("Rotation", component.Rotation.ToString(CultureInfo.InvariantCulture));
                this.SetPcbParameter("Layer", component.Layer);
            }

            // When this option is off, no "Fitted" parameter is written at all.
            if (Schema.Manager.Options.IncludeNotFitted)
            {
                this.Parameters
                    .SetParameter("Fitted", component.IsFitted ? "Fitted" : "Not Fitted", BomParameterSource.CalculatedField);
            }
        }

        private static long GetNextObjectId()
        {
            // Returns the incremented value, so the first component created gets id 1.
            return Interlocked.Increment(ref objectIdCounter);
        }

        private int GetQuantityForVariant(string variantName)
        {
            // Reads the integer view under the name that ParameterName.QuantityForVariant builds
            // for the variant.
            return this.Parameters.IntValue[ParameterName.QuantityForVariant(variantName)];
        }

        private void SetQuantityForVariant(string variantName, int value)
        {
            this.Parameters.IntValue[ParameterName.QuantityForVariant(variantName)] = value;
        }

        /// <summary>
        /// Tags the value as PCB data, so the import code only passes the name and the value.
        /// </summary>
        private void SetPcbParameter<T>(string name, T value)
        {
            this.Parameters.SetParameter(name, value, BomParameterSource.PcbData);
        }

        private void SetPcbParameter<T>(string name, Func<T> valueFactory)
        {
            this.Parameters.SetParameter(name, valueFactory, BomParameterSource.PcbData);
        }
    }
}
