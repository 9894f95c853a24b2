/*
 * Wraps one schematic sheet so that compilation code can read it through the document interface
 * made of DM_ methods. The parent, child and component lists are built lazily on first use. Parts
 * are read only after the component list has been forced, so anything added through AddPartAdapter
 * during that collection is already present. A second constructor builds another adapter over the
 * same sheet and reuses the source document's lists and lazy values, so changes through either
 * adapter show in both. DM_Compile drops the component list and clears the parts so they are
 * collected again on next access.
 */
using Rt_Schematic;
using Rt_UnifiedDataModel;
using RT_SchDataModel;
using RT_Workspace;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.Utils;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Compilation.Compiler;
using DMObjectInteraction.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using NLog;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.Core.DesignUtils;

namespace Melnotro.Sch.Compilation.Adapters
{
	public abstract class DocumentAdapter : DocumentBaseAdapter
	{
		public readonly SchematicData Schematic;
		protected readonly Lazy<IReadOnlyList<SchematicEntryInfo>> ParentSchematics;
		protected readonly Lazy<IReadOnlyList<SchematicEntryInfo>> ChildSchematics;
		protected readonly Lazy<IReadOnlyList<SchematicEntryInfo>> ChildSchematicsIgnoreScope;
		private readonly SignalManagerAdapter signalManagerAdapter;
		private Lazy<IReadOnlyList<ComponentAdapter>> componentAdapters;

		protected readonly List<SheetSymbolAdapter> ParentSheetSymbols = new List<SheetSymbolAdapter>();
		private readonly List<PartAdapter> partAdapters = new List<PartAdapter>();
		private List<PartAdapter> partAnnotateAdapters;

		/// <summary>
		/// Builds a fresh adapter. Parent, child and component lists are wrapped in Lazy, so their
		/// factories run only when a count or index accessor first reads them.
		/// </summary>
		protected DocumentAdapter(Layer3Id id, ProjectAdapter project, SchematicData schematic) : base(id, project)
		{
			Schematic = schematic;
			ParentSchematics = new Lazy<IReadOnlyList<SchematicEntryInfo>>(ParentSchematicsFactory);
			ChildSchematics = new Lazy<IReadOnlyList<SchematicEntryInfo>>(ChildSchematicsFactory);
			ChildSchematicsIgnoreScope = new Lazy<IReadOnlyList<SchematicEntryInfo>>(ChildSchematicsIgnoreScopeFactory);
			signalManagerAdapter = new SignalManagerAdapter(Layer3Id.Create(), this);
			componentAdapters = new Lazy<IReadOnlyList<ComponentAdapter>>(CollectComponentAdapters);
		}

		/// <summary>
		/// Reuses the other document's list instances and Lazy objects instead of copying them. A
		/// part or parent sheet symbol added through one adapter is therefore visible through the
		/// other. partAnnotateAdapters is copied as it stands at this moment, which may still be
		/// null.
		/// </summary>
		protected DocumentAdapter(Layer3Id id, DocumentAdapter document) : base(id, document)
		{
			Schematic = document.Schematic;
			
			ParentSchematics = document.ParentSchematics;
			ChildSchematics = document.ChildSchematics;
			ChildSchematicsIgnoreScope = document.ChildSchematicsIgnoreScope;
			
			ParentSheetSymbols = document.ParentSheetSymbols;
			
			partAdapters = document.partAdapters;
			
			signalManagerAdapter = document.signalManagerAdapter;
			componentAdapters = document.componentAdapters;
			partAnnotateAdapters = document.partAnnotateAdapters;
		}

		/// <summary>
		/// Returns parameter adapters only when the source object is a sheet; otherwise the list is
		/// empty. Each sheet parameter takes an override value when DocumentAdapterUtils supplies
		/// one. Two extra parameters are then added by fixed name, and all of them are evaluated
		/// together before adapters are created.
		/// </summary>
		protected override IReadOnlyList<ParameterAdapter> CollectParameterAdapters()
		{
			var parameterAdapters = new List<ParameterAdapter>();

			if (GetSourceObject() is ISchDataSheet sheetData)
			{
				var parameterInfos = new ParametersProvider(TObjectId.eParameter, GetCompilationType());
				foreach (var parameter in sheetData.GetObjects<ISchDataParameter>())
				{
					var parameterInfo = new ParameterInfo(parameter, false);

					if (DocumentAdapterUtils.TryGetParameterOverrideValue(parameter, this, out string value))
					{
						parameterInfo.SetValue(value);
					}

					parameterInfos.TryAdd(parameter.GetName(), parameterInfo);
				}

				parameterInfos.TryAdd("Application_BuildNumber", DocumentAdapterUtils.CreateParameterInfo("Application_BuildNumber", this));
				parameterInfos.TryAdd("ProjectName", DocumentAdapterUtils.CreateParameterInfo("ProjectName", this));

				// Runs after every parameter, including the two added above, is in the provider,
				// so evaluation can see the whole set.
				DocumentAdapterUtils.EvaluateParameters(parameterInfos, this);

				foreach (var parameterInfo in parameterInfos.Map.Values)
				{
					string parameterName = parameterInfo.Name;
					// The double negation reads as "any existing adapter matches". A directive
					// parameter is skipped when an adapter with the same name and value has
					// already been added.
					if (ParameterUtils.IsDirectiveParameterName(parameterName) 
					    && !parameterAdapters.All(param => !param.AreSameByNameValue(parameterName, parameterInfo.Value)))
					{
						continue;
					}

					parameterAdapters.Add(new ParameterAdapter(Layer3Id.Create(), parameterInfo, this));
				}
			}
			
			// Sorting gives the result a stable order regardless of the order in which the sheet
			// stored its parameters.
			parameterAdapters.Sort(ParameterAdapter.Compare);

			return parameterAdapters;
		}

		protected override IReadOnlyList<TextFrameAdapter> CollectTextFrameAdapters()
		{
			var textFrameAdapters = new List<TextFrameAdapter>();

			if (GetSourceObject() is ISchDataSheet sheetData)
			{
				// Walks the sheet by count and indexed access, keeping only text frames. Each
				// adapter is built from the frame's encoded text.
				foreach (var textFrame in SchematicUtils.GetObjects<ISchDataTextFrame>(sheetData.Count(), i => sheetData.GetAt(i)))
				{
					textFrameAdapters.Add(new TextFrameAdapter(Layer3Id.Create(), textFrame.GetEncodedText(), this));
				}
			}

			return textFrameAdapters;
		}

		protected abstract IReadOnlyList<SchematicEntryInfo> ParentSchematicsFactory();

		/// <summary>
		/// The false argument keeps the scope limit. ChildSchematicsIgnoreScopeFactory below passes
		/// true, and the two results back DM_ChildDocumentCount and
		/// DM_ChildDocumentCountIgnoreScope respectively.
		/// </summary>
		private IReadOnlyList<SchematicEntryInfo> ChildSchematicsFactory()
		{
			return Project.ProjectStructure.GetSchematicChildSchematicsInfos(Schematic.Id, false);
		}

		private IReadOnlyList<SchematicEntryInfo> ChildSchematicsIgnoreScopeFactory()
		{
			return Project.ProjectStructure.GetSchematicChildSchematicsInfos(Schematic.Id, true);
		}

		internal void AddPartAdapter(PartAdapter partAdapter)
		{
			this.partAdapters.Add(partAdapter);
		}

		/// <summary>
		/// Orders the shared part list with PartAdapter.Compare, so DM_Parts indices follow that
		/// order once sorting has run.
		/// </summary>
		internal void SortPartAdapters()
		{
			this.partAdapters.Sort(PartAdapter.Compare);
		}

		public void AddParentSheetSymbol(SheetSymbolAdapter sheetSymbol)
		{
			this.ParentSheetSymbols.Add(sheetSymbol);
		}

		/// <summary>
		/// Reading the component list's Value runs CollectComponentAdapters once. Part readers call
		/// this first so that the part list is filled before they index or count it.
		/// </summary>
		private void InitPartsIfNeeded()
		{
			if (!componentAdapters.IsValueCreated)
			{
				var _ = componentAdapters.Value;
			}
		}

		/// <summary>
		/// Orders first by BaseAdapter.Compare and only on a tie by file name, using alphanumeric
		/// comparison.
		/// </summary>
		public static int Compare(DocumentAdapter document1, DocumentAdapter document2)
		{
			var compare = BaseAdapter.Compare(document1, document2);
			if (compare != 0)
			{
				return compare;
			}

			return AlphaNumericComparatorFast.Instance.Compare(document1.DM_FileName(), document2.DM_FileName());
		}

		#region IDocument Members

		public override string DM_SchHandle()
		{
			return Schematic.SchHandle;
		}

		public override TWorkspaceObjectId DM_ObjectKind()
		{
			return TWorkspaceObjectId.cwSchematic;
		}

		public override ISchDataObject GetSourceObject()
		{
			return Schematic.SchData;
		}

		public override string DM_FullPath()
		{
			return Schematic.GetFilePath();
		}

		public override string DM_FileName()
		{
			return Schematic.GetFileName();
		}

		/// <summary>
		/// The document counts as loaded only when the schematic server returns a document for this
		/// adapter's full path. The wrapper is disposed at the end of the using block.
		/// </summary>
		public override bool DM_DocumentIsLoaded()
		{
			var schServer = SCH.GlobalVars.SchServer;
			using (var document = new ComWrapperExt<ISch_Document>(schServer?.GetSchDocumentByPath(DM_FullPath()), schServer))
			{
				return document.Value != null;
			}
		}

		/// <summary>
		/// Returns true at once if the document is already open. Otherwise it opens the full path
		/// through the workspace, if one is registered, and reports whether the document is loaded
		/// afterwards; with no workspace it returns false.
		/// </summary>
		public override bool DM_LoadDocument()
		{
			if (DM_DocumentIsLoaded())
			{
				return true;
			}

			IWorkspace workspace = IoCProvider.ResolveOptional<IWorkspace>();
			if (workspace == null)
			{
				return false;
			}

			// IProject objects returned from methods are created from Workspace
			using (new ComWrapperExt<IProject>(workspace.DM_OpenProject(DM_FullPath(), false), workspace, false))
			{
				return DM_DocumentIsLoaded();
			}
		}

		public override ISheetSymbol DM_ParentSheetSymbols(int argIndex)
		{
			return ParentSheetSymbols[argIndex];
		}

		public override IComponent DM_Components(int argIndex)
		{
			return componentAdapters.Value[argIndex];
		}

		public override IPart DM_Parts(int argIndex)
		{
			InitPartsIfNeeded();
			return partAdapters[argIndex];
		}

		/// <summary>
		/// Builds and caches the non-inferred subset of parts the first time it is needed.
		/// DM_PartAnnotateCount does the same, so indices and the count refer to one list.
		/// </summary>
		public override IPart DM_PartsAnnotate(int argIndex)
		{
			if (partAnnotateAdapters == null)
			{
				InitPartsIfNeeded();
				partAnnotateAdapters = this.partAdapters.Where(p => !p.DM_IsInferredObject()).ToList();
			}

			return partAnnotateAdapters[argIndex];
		}

		/// <summary>
		/// This adapter supplies no rules, channel, component or net classes, rooms, or
		/// differential pair classes. The index accessors return null and the counts return 0.
		/// </summary>
		public override IRule DM_Rules(int argIndex)
		{
			return null;
		}

		public override IChannelClass DM_ChannelClasses(int argIndex)
		{
			return null;
		}

		public override IComponentClass DM_ComponentClasses(int argIndex)
		{
			return null;
		}

		public override INetClass DM_NetClasses(int argIndex)
		{
			return null;
		}

		public override IRoom DM_Rooms(int argIndex)
		{
			return null;
		}

		public override int DM_ChildDocumentCount()
		{
			return ChildSchematics.Value.Count;
		}

		public override int DM_ChildDocumentCountIgnoreScope()
		{
			return ChildSchematicsIgnoreScope.Value.Count;
		}

		public override int DM_ParentDocumentCount()
		{
			return ParentSchematics.Value.Count;
		}

		public override int DM_ParentSheetSymbolCount()
		{
			return ParentSheetSymbols.Count;
		}

		public override int DM_ComponentCount()
		{
			return componentAdapters.Value.Count;
		}

		public override int DM_PartCount()
		{
			InitPartsIfNeeded();
			return this.partAdapters.Count;
		}

		public override int DM_PartAnnotateCount()
		{
			if (partAnnotateAdapters == null)
			{
				InitPartsIfNeeded();
				partAnnotateAdapters = this.partAdapters.Where(p => !p.DM_IsInferredObject()).ToList();
			}

			return partAnnotateAdapters.Count;
		}
		public override int DM_RuleCount()
		{
			return 0;
		}

		public override int DM_ChannelClassCount()
		{
			return 0;
		}

		public override int DM_ComponentClassCount()
		{
			return 0;
		}

		public override int DM_NetClassCount()
		{
			return 0;
		}

		public override int DM_RoomCount()
		{
			return 0;
		}

		/// <summary>
		/// Replacing the Lazy means the next component access runs CollectComponentAdapters again.
		/// Clearing partAdapters also empties the list shared with any adapter built from this one.
		/// </summary>
		public override bool DM_Compile()
		{
			componentAdapters = new Lazy<IReadOnlyList<ComponentAdapter>>(CollectComponentAdapters);
			partAdapters.Clear();
			return true;
		}

		/// <summary>
		/// Error kinds listed in the connection-matrix set take their level from the matrix entry
		/// for the whitespace pair. Every other kind takes its level directly from the error kind.
		/// </summary>
		public override IViolation DM_CreateViolation(TErrorKind argErrorKind, string argErrorString)
		{
			var errorLevel = RT_Workspace.Consts.cErrorKindSetUseConnectionMatrix.Contains(argErrorKind)
				? Project.ViolationManager.GetErrorLevelByConnectionCode(TConnectionCode.eConnMatWhiteSpace, TConnectionCode.eConnMatWhiteSpace)
				: Project.ViolationManager.GetErrorLevelByErrorKind(argErrorKind);
			return new ViolationAdapter(Id, this, Project.ViolationManager, argErrorKind, errorLevel, argErrorString, TConnectionCode.eConnMatWhiteSpace, TConnectionCode.eConnMatWhiteSpace, false);
		}

		public override ISignalManager DM_SignalManager()
		{
			return signalManagerAdapter;
		}

		/// <summary>
		/// Returns null when the source object is not a sheet. DM_SetItemRevisionGUID likewise does
		/// nothing in that case.
		/// </summary>
		public override string DM_GetItemRevisionGUID()
		{
			if (GetSourceObject() is ISchDataSheet sheetData)
			{
				return sheetData.GetItemRevisionGUID().GetValueToReturn();
			}

			return null;
		}

		public override void DM_SetItemRevisionGUID(string argS)
		{
			if (GetSourceObject() is ISchDataSheet sheetData)
			{
				sheetData.SetItemRevisionGUID(argS);
			}
		}

		public override string DM_DocumentID()
		{
			return Schematic.GetUniqueId();
		}

		/// <summary>
		/// Returns false when no compiler instance or object helper is available.
		/// </summary>
		public override bool DM_IsDocumentFileLessEditing()
		{
			if (SchCompilator.Instance?.GetIDMObjectHelper() is IDMObjectHelper iDMObjectHelper)
			{
				return iDMObjectHelper.Document_IsFileLessEditing(this);
			}

			return false;
		}

		/// <summary>
		/// Does nothing if the project has no data model, or if the data model is already loading
		/// this path. Otherwise it asks the data model to load the file by path, unless a document
		/// with this document ID is already held under the same full path (compared
		/// case-insensitively).
		/// </summary>
		public override void DM_DocumentLoaded()
		{
			using (var dataMode = new ComWrapperExt<IUnifiedDataModel>(this.Project.GetDataModel(), Project, false))
			{
				if (dataMode.Value == null)
				{
					return;
				}

				if (dataMode.Value.InDocumentLoading(this.DM_FullPath()))
				{
					return;
				}

				bool isProjectDocumentLoaded = false;
				if (!string.IsNullOrEmpty(DM_DocumentID()))
				{
					try
					{
						if (dataMode.Value.SupportsDocument(DM_DocumentID(), typeof(ISch_Document).GUID, out object doc))
						{
							using (var schDoc = new ComWrapperExt<ISch_Document>(doc as ISch_Document, dataMode))
							{
								isProjectDocumentLoaded = schDoc.Value.GetState_DocumentName().Equals(DM_FullPath(), StringComparison.OrdinalIgnoreCase);
							}
						}
						else
						{
							isProjectDocumentLoaded = false;
						}
					}
					catch (InvalidOleVariantTypeException ex)
					{
						Logger.Warn("DocumentAdaptter.DM_DocumentLoaded", ex);
						isProjectDocumentLoaded = false;
					}
				}

				if (!isProjectDocumentLoaded)
				{
					dataMode.Value.LoadDocumentByPath(this.DM_FullPath());
				}
			}
		}

		public override IDifferentialPairClass DM_DifferentialPairClasses(int argIndex)
		{
			return null;
		}

		public override int DM_DifferentialPairClassCount()
		{
			return 0;
		}

		public override bool DM_IsDeviceSheet()
		{
			return Schematic.IsDeviceSheet;
		}

		#endregion
		private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Derived classes build the component list here. The Lazy created in the constructor and
		/// in DM_Compile calls this method.
		/// </summary>
		internal abstract IReadOnlyList<ComponentAdapter> CollectComponentAdapters();
	}
}
