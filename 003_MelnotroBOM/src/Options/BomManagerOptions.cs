/*
 * Holds the BOM manager's settings and raises property-change notifications for each of them,
 * including for edits made inside the nested sort, group, visible and group-parameter options.
 * When a manager is attached, the group parameters and the direct-API flag are mirrored against
 * the manager's catalog. Reads pull the catalog's values in, and writes push them back. Assign
 * copies every setting through the public setters, so clamping, notification and catalog pushes
 * all happen on copy. Snapshots made by GetState are created without a manager, so they store
 * values only and never touch a catalog.
 */
using Melnotro.BOM.Annotations;
using Melnotro.BOM.DesignItems;


namespace Melnotro.BOM.Options
{
	public class BomManagerOptions : NotifyPropertyChanged,
	                                 IBomManagerOptions
	{
		#region Constructor

		/// <summary>
		/// The manager may be null, as in snapshots from the private constructor; each member that
		/// reaches the catalog checks for that first.
		/// </summary>
		public BomManagerOptions(IBomManager manager)
		{
			this.Manager = manager;

			sortOrder.PropertyChanged +=
				(sender, e) => OnPropertyChanged(nameof(SortOrder));

			groupOrder.PropertyChanged +=
				(sender, e) => OnPropertyChanged(nameof(GroupOrder));

			visibleOrder.PropertyChanged +=
				(sender, e) => OnPropertyChanged(nameof(VisibleOrder));

			// Group-parameter edits are routed through OnGroupParametersChanged rather than
			// notified directly, so they can also be written to the catalog.
			groupParameters.PropertyChanged += (sender, e) => OnGroupParametersChanged();
		}


		/// <summary>
		/// Private constructor which is used when restoring state.
		/// </summary>
		private BomManagerOptions() : this(null) { }

		#endregion

		#region Fields

		private bool includeNotFitted;
		private bool includePcbParameters;
		private bool includeVaultParameters;
		private bool includeDbParameters;
		private bool includeDbParametersInVariations;
		private bool includeCloudParameters;
		private bool includeAlternatives;
		private bool autoSupplierQuantity;
		private readonly SortOrderOption sortOrder = new SortOrderOption();
		private readonly GroupOrderOption groupOrder = new GroupOrderOption();
		private readonly VisibleOrderOption visibleOrder = new VisibleOrderOption();
		private readonly GroupParametersOption groupParameters = new GroupParametersOption();
		private bool useDirectApi;
		/// <summary>
		/// Set only while the GroupParameters getter refreshes the local copy from the catalog, so
		/// that refresh is not echoed back into the catalog.
		/// </summary>
		private bool disableGroupParametersChanged;
		private bool includeDocumentParameters = true;
		private bool includeManaged = true;
		private bool autoGroup = true;
		private bool autoSort = true;
		private bool useCurrentVariant = true;
		private string variantName = "";
		private string currency = "";
		private bool noDuplicateParameterValuesInGroup = true;
		private string filter = "";

		#endregion  

		#region Private methods

		/// <summary>
		/// Copies the local group parameters into the catalog, then notifies. While the refresh
		/// guard is set, both steps are skipped, so a pull from the catalog raises no
		/// GroupParameters notification.
		/// </summary>
		private void OnGroupParametersChanged()
		{
			if (disableGroupParametersChanged)
				return;

			if (Manager != null)
			{
				var catalogGroupParameters = Manager.Catalog.GroupParameters;
				catalogGroupParameters.AsCopyable().Assign(groupParameters);
			}

			OnPropertyChanged(nameof(GroupParameters));
		}

		#endregion

		#region IBomManagerOptions implementation

		#region Protected properties

		/// <summary>
		/// Null for state snapshots; otherwise the source of the catalog that GroupParameters and
		/// UseDirectApi are kept in step with.
		/// </summary>
		protected IBomManager Manager { get; }

		#endregion

		#region Public properties

		/// <summary>
		/// Gets or sets a boolean indicating whether to include not fitted components in the BOM.
		/// </summary>
		public bool IncludeNotFitted
		{
			get { return includeNotFitted; }
			set { SetField(ref includeNotFitted, value, nameof(IncludeNotFitted)); }
		}

		/// <summary>
		/// Gets or sets a boolean indicating whether to include parameters from the host document in the BOM.
		/// </summary>
		public bool IncludePcbParameters
		{
			get { return includePcbParameters; }
			set { SetField(ref includePcbParameters, value, nameof(IncludePcbParameters)); }
		}

		public bool IncludeVaultParameters
		{
			get { return includeVaultParameters; }
			set { SetField(ref includeVaultParameters, value, nameof(IncludeVaultParameters)); }
		}

		/// <summary>
		/// Gets or sets a boolean indicating whether to include parameters from the database in the BOM.
		/// </summary>
		public bool IncludeDbParameters
		{
			get { return includeDbParameters; }
			set { SetField(ref includeDbParameters, value, nameof(IncludeDbParameters)); }
		}

		public bool IncludeDbParametersInVariations
		{
			get { return includeDbParametersInVariations; }
			set { SetField(ref includeDbParametersInVariations, value, nameof(IncludeDbParametersInVariations)); }
		}

		/// <summary>
		/// Gets or sets a boolean indicating whether to include parameters from the online database in the BOM.
		/// </summary>
		public bool IncludeCloudParameters
		{
			get { return includeCloudParameters; }
			set { SetField(ref includeCloudParameters, value, nameof(IncludeCloudParameters)); }
		}

		public bool IncludeDocumentParameters
		{
			get { return includeDocumentParameters; }
			set { SetField(ref includeDocumentParameters, value, nameof(IncludeDocumentParameters)); }
		}

		public virtual bool IncludeAlternatives
		{
			get { return includeAlternatives; }
			set { SetField(ref includeAlternatives, value, nameof(IncludeAlternatives)); }
		}

		public bool IncludeManaged
		{
			get { return includeManaged; }
			set { SetField(ref includeManaged, value, nameof(IncludeManaged)); }
		}

		public bool AutoSort
		{
			get { return autoSort; }
			set { SetField(ref autoSort, value, nameof(AutoSort)); }
		}

		public IBomSortOrderOption SortOrder => sortOrder;

		public bool AutoGroup
		{
			get { return autoGroup; }
			set { SetField(ref autoGroup, value, nameof(AutoGroup)); }
		}

		/// <summary>A flat BOM lists every component on its own line: the manager then does not group.</summary>
		public bool FlatBOM { get; set; }

		public IBomGroupOrderOption GroupOrder => groupOrder;

		public IBomVisibleOrderOption VisibleOrder => visibleOrder;

		public bool UseCurrentVariant
		{
			get { return useCurrentVariant; }
			set { SetField(ref useCurrentVariant, value, nameof(UseCurrentVariant)); }
		}

		public string VariantName
		{
			get { return variantName; }
			set { SetField(ref variantName, value, nameof(VariantName)); }
		}

		/// <summary>
		/// Starts at 1 and is never stored below 1, because the setter clamps.
		/// </summary>
		private int productionQuantity = 1;

		public int ProductionQuantity
		{
			get { return productionQuantity; }
			set
			{
				// For example, setting 0 or -5 stores 1, and Assign from a source holding 0 also
				// ends with 1.
				if (value < 1)
					value = 1;

				SetField(ref productionQuantity, value, nameof(ProductionQuantity));
			}
		}

		public string Currency
		{
			get { return currency; }
			set { SetField(ref currency, value, nameof(Currency)); }
		}


		public virtual bool AutoSupplierQuantity
		{
			get { return autoSupplierQuantity; }
			set { SetField(ref autoSupplierQuantity, value, nameof(AutoSupplierQuantity)); }
		}

		public bool NoDuplicateParameterValuesInGroup
		{
			get { return noDuplicateParameterValuesInGroup; }
			set { SetField(ref noDuplicateParameterValuesInGroup, value, nameof(NoDuplicateParameterValuesInGroup)); }
		}

		public string Filter
		{
			get { return filter; }
			set { SetField(ref filter, value, nameof(Filter)); }
		}

		public IBomGroupParametersOption GroupParameters
		{
			get
			{
				if (Manager != null)
				{
					// With the guard set, any change that AssignIfNotEqual makes fires the handler
					// on groupParameters, which then returns at once instead of writing the same
					// values back. The finally block clears the guard even if the copy throws.
					disableGroupParametersChanged = true;

					try
					{
						// Each read refreshes the local option from the catalog, so the returned
						// instance reflects the catalog at the time of the read.
						var catalogGroupParameters = Manager.Catalog.GroupParameters;
						((IBomGroupParametersOption)groupParameters).AsCopyable().AssignIfNotEqual(catalogGroupParameters);
					}
					finally
					{
						disableGroupParametersChanged = false;
					}
				}

				return groupParameters;
			}
		}

		public bool UseDirectApi
		{
			get
			{
				// The catalog's flag wins on every read, and the field is refreshed from it;
				// without a manager the stored field is returned.
				if (Manager != null)
					useDirectApi = Manager.Catalog.UseDirectApi;

				return useDirectApi;
			}

			set
			{
				// The catalog is updated first. SetField then decides about notification by
				// comparing against the field, which may not have been refreshed since the last
				// read.
				if (Manager != null)
					Manager.Catalog.UseDirectApi = value;

				SetField(ref useDirectApi, value, nameof(UseDirectApi));
			}
		}

		#endregion

		#endregion

		#region ICopyable implementation

		/// <summary>
		/// Assigns the content of a given source to itself.
		/// </summary>
		/// <param name="other">The source which is read.</param>
		public void Assign(IBomManagerOptions other)
		{
			// Plain values go through their setters, so each one that changes raises its own
			// notification, and ProductionQuantity is clamped.
			IncludeNotFitted = other.IncludeNotFitted;
			IncludePcbParameters = other.IncludePcbParameters;
			IncludeVaultParameters = other.IncludeVaultParameters;
			IncludeDbParameters = other.IncludeDbParameters;
			IncludeDbParametersInVariations = other.IncludeDbParametersInVariations;
			IncludeCloudParameters = other.IncludeCloudParameters;
			IncludeDocumentParameters = other.IncludeDocumentParameters;
			IncludeAlternatives = other.IncludeAlternatives;
			IncludeManaged = other.IncludeManaged;
			// Nested options are assigned in place, keeping the instances whose PropertyChanged
			// handlers were attached in the constructor.
			SortOrder.AsCopyable().Assign(other.SortOrder);
			GroupOrder.AsCopyable().Assign(other.GroupOrder);
			VisibleOrder.AsCopyable().Assign(other.VisibleOrder);
			AutoGroup = other.AutoGroup;
			AutoSort = other.AutoSort;
			UseCurrentVariant = other.UseCurrentVariant;
			VariantName = other.VariantName;
			ProductionQuantity = other.ProductionQuantity;
			Currency = other.Currency;
			AutoSupplierQuantity = other.AutoSupplierQuantity;
			NoDuplicateParameterValuesInGroup = other.NoDuplicateParameterValuesInGroup;
			Filter = other.Filter;
			((IBomGroupParametersOption)groupParameters).AsCopyable().Assign(other.GroupParameters);
			// Reading other.UseDirectApi on an attached source returns its catalog's current flag.
			UseDirectApi = other.UseDirectApi;
		}

		/// <summary>
		/// Copies the content of a given source.
		/// </summary>
		/// <param name="source">The source of the data which are copied.</param>
		public void CopyFrom(IBomManagerOptions source) { Assign(source); }

		/// <summary>
		/// Copies its content into a given destination.
		/// </summary>
		/// <param name="destination">The destination of the data which are copied.</param>
		public void CopyTo(IBomManagerOptions destination) { destination.AsCopyable().Assign(this); }
		
		#endregion

		#region IPersistState implementation

		public virtual object GetState()
		{
			// The private constructor leaves Manager null. The snapshot therefore keeps its own
			// group parameters and direct-API flag, while reading this object's GroupParameters
			// during Assign first refreshes them from the catalog.
			var result = new BomManagerOptions();
			((IBomManagerOptions)result).AsCopyable().Assign(this);
			return result;
		}

		/// <summary>
		/// The state must implement IBomManagerOptions, or the cast throws. Restoring goes through
		/// the setters, so an attached catalog receives the restored group parameters and
		/// direct-API flag.
		/// </summary>
		public virtual void RestoreState(object state) { ((IBomManagerOptions)this).AsCopyable().Assign((IBomManagerOptions)state); }

		#endregion
	}
}
