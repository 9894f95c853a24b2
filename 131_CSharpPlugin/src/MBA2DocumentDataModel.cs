/*
 * Holds the top-level state of an assembly document: superassemblies keyed by a unique id string,
 * a mates collection, a document tree and the settings. Lookups find superassemblies by exact id,
 * by the id prefix before '+', by part reference or by internal UID. The selection and visibility
 * helpers assume every stored part is a PCBLoad.PartDesignData. The measurement-system accessors
 * read and write through the current settings object.
 */
using System.Collections.Generic;
using RT_MBA.DataModel;
using CSharpPlugin.Parts.Matings;
using System.Runtime.InteropServices;
using System.Linq;

namespace CSharpPlugin
{
	public class MBA2DocumentDataModel : MBACoreObjectDataModel, IMBA_DocumentDataModel
	{
		/// <summary>
		/// Keys are unique. AddSuperAssembly throws ArgumentException on a duplicate id, while
		/// RemoveSuperAssembly ignores an id that is not present.
		/// </summary>
		private readonly Dictionary<string, IMBA_PartDataModel> superAsses = new Dictionary<string, IMBA_PartDataModel>();

		private readonly MatesCollection mates = new MatesCollection();

		/// <summary>
		/// The root node is a placeholder labelled "Root" until SetTree replaces the whole tree.
		/// </summary>
		private DocumentTreeNode tree = new DocumentTreeNode("Root", "Root", "Root", "Root");

		private DocumentSettings settings = new DocumentSettings();

		public DocumentSettings GetDocumentSettings()
		{
			return settings;
		}

		public void SetDocumentSettings(DocumentSettings newSettings)
		{
			settings = newSettings;
		}

		public DocumentTreeNode GetTree()
		{
			return tree;
		}

		public void SetTree(DocumentTreeNode newTree)
		{
			tree = newTree;
		}

		public void AddSuperAssembly(string dataModelUniqueId, IMBA_PartDataModel superAss)
		{
			superAsses.Add(dataModelUniqueId, superAss);
		}

		public void RemoveSuperAssembly(string dataModelUniqueId)
		{
			superAsses.Remove(dataModelUniqueId);
		}

		public IMBA_ArrayList GetSuperAssemblies()
		{
			// The wrapper holds the dictionary's live Values view, so later adds and removes show
			// up in it.
			return new MBA2ArrayList(superAsses.Values);
		}

		public void FullResetVisibility()
		{
			foreach (IMBA_PartDataModel superAss in superAsses.Values)
			{
				(superAss as PCBLoad.PartDesignData).FullResetVisibility();
			}
		}

		public string GetSuperAssemblyDataModelUniqueID(IMBA_PartDataModel partData)
		{
			foreach (var kvp in superAsses)
			{
				// Matching uses reference identity, and the first key found is returned.
				if (kvp.Value == partData)
					return kvp.Key;
			}
			return null;
		}


		public List<IMBA_PartDataModel> GetSuperAssembliesList()
		{
			return superAsses.Values.ToList();
		}

		public IMBA_PartDataModel GetSuperAssembly(string dataModelUniqueId)
		{
			// An unknown id throws KeyNotFoundException; use TryGetSuperAssembly when the id may
			// be absent.
			return superAsses[dataModelUniqueId];
		}

		public bool TryGetSuperAssembly(string dataModelUniqueId, out IMBA_PartDataModel partDataModel)
		{
			return superAsses.TryGetValue(dataModelUniqueId, out partDataModel);
		}

		public List<IMBA_PartDataModel> GetRelatedSuperAssemblies(string dataModelUniqueId)
		{
			var result = new List<IMBA_PartDataModel>();
			foreach (var kvp in superAsses)
			{
				var header = kvp.Key;
				var ass = kvp.Value;

				// A key matches on equality or on its text before the first '+'. For example, for
				// id "A", the keys "A" and "A+B" match, but "AB+C" does not.
				if (header == dataModelUniqueId || header.Split('+').First() == dataModelUniqueId)
				{
					result.Add(ass);
				}
			}
			return result;
		}

		public PCBLoad.PartDesignData GetSuperAssembly(int internalUID)
		{
			foreach (IMBA_PartDataModel superAss in superAsses.Values)
			{
				// This is a linear scan that returns the first PartDesignData with that internal
				// UID, or null if there is none.
				if (superAss is PCBLoad.PartDesignData partDesignData && partDesignData.InternalUID == internalUID)
				{
					return partDesignData;
				}
			}
			return null;
		}

		public MatesCollection GetMates()
		{
			return mates;
		}

		public List<IMBA_PartDataModel> GetSelectedParts()
		{
			var result = new List<IMBA_PartDataModel>();
			foreach (IMBA_PartDataModel superAss in GetSuperAssembliesList())
			{
				var part = superAss as PCBLoad.PartDesignData;
				// A stored part that is not a PartDesignData leaves part null, and this line then
				// throws.
				if (part.IsSelected)
				{
					result.Add(superAss);
				}
			}
			return result;
		}

		public override RT_MBA.Types.TMBAObjectKind GetObjectKind()
		{
			return RT_MBA.Types.TMBAObjectKind.kObject2Document;
		}

		[return: MarshalAs(UnmanagedType.Interface)]
		public override IMBA_DocumentDataModel GetDocument()
		{
			return this;
		}

		public RT_MBA.Types.TMBAMeasurementSystem GetMeasurementSystem()
		{
			// The value lives on the settings object, so replacing the settings through
			// SetDocumentSettings also replaces the measurement system.
			return settings.MeasurementSystem;
		}

		public void SetMeasurementSystem([In] RT_MBA.Types.TMBAMeasurementSystem argMeasurementSystem)
		{
			settings.MeasurementSystem = argMeasurementSystem;
		}
	}
}
