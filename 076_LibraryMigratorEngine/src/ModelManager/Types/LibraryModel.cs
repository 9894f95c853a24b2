/*
 * Describes one library model, which is a symbol, a footprint or a simulation model, together with
 * its state flags and the source libraries that contain it. Name and Description remember whether
 * a caller changed them, and for multiply relinked symbols they fall back to a generic value when
 * replaced equal models disagree. PrioritySourceLibrary picks the source library whose settings
 * apply, and FolderPath reads the entity-type folder from that library.
 */
namespace LibraryMigrator.Engine.ModelManager.Types
{
	using System.Collections.Generic;
	using System.Linq;
	using Contracts;
	// using Core.SchDocument; -- declared nowhere here; none of its types is used
	// using RT_CommonTypes.Symbol; -- a host namespace declared nowhere here; none of its types is used

	public class LibraryModel
	{
		public List<Library> SourceLibraryList { get; }

		public bool HasConfiguredPinMapping { get; set; }

		public List<ModelImplementation> ImplementationList { get; set; }

		private bool isMustBeReleased; // see property IsMustBeReleased

		private string name;
		private string description;
		private bool isCustomName;
		private bool isCustomDescription;

		public string Designator { get; set; }

		public ModelType Type { get; }

		/// <summary>
		/// Custom symbol name. Can have several symbols which are one model.
		/// In this case we set "Symbol" as the custom name.
		/// </summary>
		public string Name
		{
			get
			{
				// Returns "Symbol" only for a symbol model marked IsMultipleRelinked whose name
				// was never changed, and only when some replaced model in EqualModelList has a
				// different original name.
				if (Type == ModelType.Symbol &&
					IsMultipleRelinked &&
					!isCustomName &&
					IsDifferentNameWithReplacedOriginalModels())
				{
					return "Symbol";
				}
				return name;
			}
			set
			{
				// Assigning the current value does not mark the name custom, but any different
				// value does, and it stays custom even if the original is assigned back later.
				if (!string.Equals(name, value))
				{
					isCustomName = true;
				}
				name = value;
			}
		}

		public string OriginalName { get; }

		public string Comment { get; }

		/// <summary>
		/// Custom symbol description. Can have several symbols which are one model.
		/// In this case we set empty description.
		/// </summary>
		public string Description
		{
			get
			{
				if (Type == ModelType.Symbol &&
					IsMultipleRelinked &&
					!isCustomDescription &&
					IsDifferentDescriptionWithReplacedOriginalModels())
				{
					return string.Empty;
				}
				return description;
			}
			set
			{
				if (!string.Equals(description, value))
				{
					isCustomDescription = true;
				}
				description = value;
			}
		}

		public string OriginalDescription { get; }

		public string ItemHrid { get; set; }
		public string RevisionGuid { get; set; }

		public string FolderGuid { get; set; }

		public virtual string FolderPath
		{
			get
			{
				// If no source library qualifies, the chain stops before GetModelEntityType runs,
				// so even an undefined model type yields an empty path.
				return PrioritySourceLibrary?.Settings.GetEntityTypeSetting(GetModelEntityType())?.FolderPath.Value ?? string.Empty;
			}
		}

		public string Hash { get; set; }

		public string ServerHash
		{
			get
			{
				if (Type == ModelType.Symbol)
				{
					// Symbols hash their component with both flags true, unlike the hash the
					// collection stores; an entity that is not a component gives an empty string.
					return (EntityData as Rt_Schematic.ISch_Component)?.GetFullHash(true, true) ?? string.Empty;
				}
				return Hash ?? string.Empty;
			}
		}

		public object EntityData { get; }

		public LifeCycleDefinition LifeCycleDefinition { get; set; }

		public RevisionNamingScheme RevisionNamingScheme { get; set; }

		public bool IsReleased { get; set; }

		public bool IsRequired { get; set; }

		public bool IsReplaced { get; set; }

		public bool IsMultipleRelinked { get; set; }

		public bool IsSkipped { get; set; }

		public bool IsMustBeReleased
		{
			get
			{
				// The stored flag counts only while the model is required and not skipped.
				return isMustBeReleased && !IsSkipped && IsRequired;
			}
			set
			{
				isMustBeReleased = value;
			}
		}

		public Library PrioritySourceLibrary
		{
			get
			{
				Library result = null;

				// A library qualifies when it is not skipped, not split and includes this model
				// type. The first qualifying project library wins at once; otherwise the last
				// qualifying one is kept. For example, qualifying [A, P (project), C] gives P,
				// while [A, C] gives C.
				foreach (Library lib in SourceLibraryList)
				{
					if (!lib.Settings.IsSkipped && !lib.Settings.IsSplitted && lib.ModelIncluded(Type))
					{
						if (lib.Kind == TLibraryKind.lkProject)
						{
							return lib;
						}
						else
						{
							result = lib;
						}
					}
				}
				return result;
			}
		}

		public bool IsMigrated { get; set; }

		public HashSet<LibraryModel> EqualModelList { get; }

		public LibraryModel(ModelType type, string name, string comment, string description, string hash, object entityData)
		{
			this.Type = type;

			this.IsReleased = false;
			this.IsRequired = false;
			this.IsReplaced = false;
			this.IsSkipped = false;
			this.IsMultipleRelinked = false;
			this.IsMustBeReleased = false;

			// Set through the fields rather than the properties, so construction does not mark the
			// name or description as custom.
			this.name = name;
			OriginalName = name;
			Comment = comment;

			this.description = description;
			OriginalDescription = description;

			this.Hash = hash;
			this.EntityData = entityData;
			this.SourceLibraryList = new List<Library>();
			this.ImplementationList = new List<ModelImplementation>();
			this.EqualModelList = new HashSet<LibraryModel>();

			this.isCustomName = false;
			this.isCustomDescription = false;
		}

		public void AddSourceLibrary(Library library)
		{
			// Null and already listed libraries are ignored.
			if (library != null)
			{
				if (!SourceLibraryList.Contains(library))
				{
					SourceLibraryList.Add(library);
				}
			}
		}

		public void RemoveSourceLibrary(Library library)
		{
			if (library != null)
			{
				if (SourceLibraryList.Contains(library))
				{
					SourceLibraryList.Remove(library);
					// Losing its last source library makes the model no longer required.
					if (SourceLibraryList.Count == 0)
					{
						IsRequired = false;
					}
				}
			}
		}

		private EntityType GetModelEntityType()
		{
			switch (this.Type)
			{
				case ModelType.Symbol:
					return EntityType.Schematic;
				case ModelType.Footprint:
					return EntityType.PCB;
				case ModelType.Simulation:
					return EntityType.Simulation;
				default:
					throw new System.Exception("Undefined ModelType");
			}
		}

		private bool IsDifferentNameWithReplacedOriginalModels()
		{
			return EqualModelList.Any(i => i.IsReplaced && !i.OriginalName.IsSameText(OriginalName));
		}

		private bool IsDifferentDescriptionWithReplacedOriginalModels()
		{
			return EqualModelList.Any(i => i.IsReplaced && !i.OriginalDescription.IsSameText(OriginalDescription));
		}
	}
}
