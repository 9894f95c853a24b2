/*
 * Extension helpers for the BOM repository. They map platform enums to BOM parameter types and
 * expose the platform's count-plus-indexed-getter collections as enumerables. They also rebuild
 * vault folder paths, filter and validate components and documents, and normalize angles. Other
 * helpers trigger project and document compiles, stop network use that preferences forbid, and
 * derive a hashed id for a project.
 */
using Melnotro.BOM.Contracts;
using Melnotro.BOM.Schema;
using Melnotro.Dxp.Classes;
using Melnotro.Dxp.Interfaces;
using Melnotro.Edp.SupplyChainAPI.Contracts.Common;
using CommonEnums;
using Rt_EDMS;
using rt_TML;
using RT_ClientServerInterface;
using RT_CommonInterfaces;
using RT_Library;
using RT_NetworkActivityMonitor;
using RT_NetworkActivityMonitor.Common;
using RT_Workspace;
using RT_XMLParser.Common;
using RTW_APIBridge;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Melnotro.BOM.Repository
{
	internal static class Extensions
	{
		/// <summary>
		/// Any parameter kind not listed throws BomException rather than falling back to a default.
		/// </summary>
		public static BomParameterType ToBomParameterType(this TParameterKind parameterKind)
		{
			switch (parameterKind)
			{
				case TParameterKind.dkParameterPart:
					return BomParameterType.ComponentParameter;
				case TParameterKind.dkParameterDesignator:
					return BomParameterType.PhysicalParameter;
				case TParameterKind.dkParameterImplementation:
					return BomParameterType.ImplementationParameter;
				case TParameterKind.dkParameterVariation:
					return BomParameterType.VariationParameter;
			}
			throw new BomException($"Unknown parameter kind: {parameterKind}.");
		}

		/// <summary>
		/// Unlike the parameter-kind mapping, this never throws: every field type not listed maps
		/// to ComponentParameter.
		/// </summary>
		public static BomParameterType ToBomParameterType(this rt_basic.TFieldType fieldType)
		{
			switch (fieldType)
			{
				case rt_basic.TFieldType.dkBoolean:
				case rt_basic.TFieldType.dkDate:
				case rt_basic.TFieldType.dkString:
					return BomParameterType.ImplementationParameter;
				case rt_basic.TFieldType.dkBLOB:
					return BomParameterType.PhysicalParameter;
				case rt_basic.TFieldType.dkNumber:
					return BomParameterType.VariationParameter;
				default:
					return BomParameterType.ComponentParameter;
			}
		}

		public static IEnumerable<string> AsEnumerable(this IStrings strings)
		{
			// Pairs the item count with the indexed getter. The DM_ collection helpers below
			// follow the same pattern.
			return strings.GetCount().GetEnumerable(strings.GetItem);
		}

		public static IProjectVariant GetProjectVariant(this IDocument document, string variantName)
		{
			// Looks the variant up through the document's owning project.
			return document.DM_Project().GetProjectVariant(variantName);
		}

		public static IProjectVariant GetProjectVariant(this IProject project, string variantName)
		{
			// A blank name returns null without enumerating. Otherwise the first variant whose
			// description matches, ignoring case, is returned.
			if (string.IsNullOrWhiteSpace(variantName)) return null;
			foreach (IProjectVariant projectVariant in project.ProjectVariants())
			{
				if (string.Equals(projectVariant.DM_Description(), variantName, StringComparison.OrdinalIgnoreCase)) return projectVariant;
			}
			return null;
		}

		public static IEnumerable<IProjectVariant> ProjectVariants(this IProject project)
		{
			return project.DM_ProjectVariantCount().GetEnumerable(project.DM_ProjectVariants);
		}

		public static IEnumerable<IDocument> LogicalDocuments(this IProject project, string documentKind = null)
		{
			IEnumerable<IDocument> documents = project.DM_LogicalDocumentCount().GetEnumerable(project.DM_LogicalDocuments);
			// A null or blank kind returns every logical document. Otherwise the kind is compared
			// ignoring case.
			if (!string.IsNullOrWhiteSpace(documentKind))
			{
				documents = documents.Where(d => string.Equals(d.DM_DocumentKind(), documentKind, StringComparison.OrdinalIgnoreCase));
			}
			return documents;
		}

		public static IEnumerable<IComponent> Components(this IDocument document)
		{
			return document.DM_ComponentCount().GetEnumerable(document.DM_Components);
		}

		public static IEnumerable<IParameter> Parameters(this IProjectVariant projectVariant)
		{
			return projectVariant.DM_ParameterCount().GetEnumerable(projectVariant.DM_Parameters);
		}

		public static IEnumerable<IParameter> Parameters(this IDocument document)
		{
			return document.DM_ParameterCount().GetEnumerable(document.DM_Parameters);
		}

		public static IEnumerable<IParameter> Parameters(this IComponent component)
		{
			return component.DM_ParameterCount().GetEnumerable(component.DM_Parameters);
		}

		public static IEnumerable<IComponentImplementation> Implementations(this IComponent component)
		{
			return component.DM_ImplementationCount().GetEnumerable(component.DM_Implementations);
		}

		public static IEnumerable<IFieldLink> FieldLinks(this ITableLink tableLink)
		{
			return tableLink.FieldLinkCount().GetEnumerable(tableLink.FieldLinks);
		}

		public static IEnumerable<IParameterVariation> ParameterVariations(this IComponentVariation variation)
		{
			return variation.DM_VariationCount().GetEnumerable(variation.DM_Variations);
		}

		public static IEnumerable<IULB_Folder> AsEnumerable(this IULB_FoldersResult foldersResult)
		{
			return foldersResult.GetFolders().GetEnumerableHardInterface<IULB_Folder>();
		}

		public static IEnumerable<IULB_Tag> AsEnumerable(this IULB_TagsResult tagsResult)
		{
			return tagsResult.GetTags().GetEnumerableHardInterface<IULB_Tag>();
		}

		public static IEnumerable<IULB_ItemTag> AsEnumerable(this IULB_ItemTagsResult itemTagsResult)
		{
			return itemTagsResult.GetItemTags().GetEnumerableHardInterface<IULB_ItemTag>();
		}

		public static IEnumerable<IULB_LifeCycleState> AsEnumerable(this IULB_LifeCycleStatesResult lifecycleStatesResult)
		{
			return lifecycleStatesResult.GetLifeCycleStates().GetEnumerableHardInterface<IULB_LifeCycleState>();
		}

		public static IEnumerable<IULB_Item> Items(this IULB_ItemsResult itemsResult)
		{
			return itemsResult.GetItems().GetEnumerableHardInterface<IULB_Item>();
		}

		public static IEnumerable<IULB_ItemRevision> ItemRevisions(this IULB_ItemsResult itemsResult)
		{
			return itemsResult.GetItemRevisions().GetEnumerableHardInterface<IULB_ItemRevision>();
		}

		/// <summary>
		/// Starts from the folder's HRID and follows parent GUIDs upward, putting each parent's
		/// HRID in front. For a chain A→B→C this gives "C", then "B\C", then "A\B\C". If a parent
		/// is not in the list, "..." is put in front and the walk stops, giving for example
		/// "...\C".
		/// </summary>
		public static string GetFullPath(this List<IULB_Folder> folders, IULB_Folder folder)
		{
			var result = folder.GetHRID();
			string parentGuid;
			while (!string.IsNullOrEmpty(parentGuid = folder.GetParentFolderGUID()))
			{
				folder = folders.Find(f => string.Equals(f.GetGUID(), parentGuid));
				if (folder == null)
				{
					result = Path.Combine("...", result);
					break;
				}
				result = Path.Combine(folder.GetHRID(), result);
			}
			return result;
		}

		public static bool Contains(this List<IULB_Folder> folders, string folderGuid)
		{
			// GUIDs are compared with an ordinal, case-sensitive equality.
			return folders.Find(f => string.Equals(f.GetGUID(), folderGuid)) != null;
		}

		/// <summary>
		/// Iterator: mechanical, graphical and net components are skipped, and every other kind is
		/// yielded in input order.
		/// </summary>
		public static IEnumerable<IComponent> AllowedForBom(this IEnumerable<IComponent> components)
		{
			foreach(var component in components)
			{
				switch (component.DM_ComponentKind())
				{
					case TComponentKind.dkComponentMechanical:
					case TComponentKind.dkComponentGraphical:
					case TComponentKind.dkComponentNet:
						break;
					default:
						yield return component;
						break;
				}
			}
		}

		/// <summary>
		/// Wraps the angle into the range 0 to 360 and then rounds to three decimals. For example,
		/// -450 becomes 270, and 725.1234 becomes 5.1234 and then 5.123.
		/// </summary>
		public static double AsAngle(this double angle)
		{
			while (angle >= 360d) angle -= 360d;
			while (angle < 0) angle += 360d;
			return Math.Round(angle, 3, MidpointRounding.AwayFromZero);
		}

		public static IDocument Validate(this IDocument document)
		{
			// A null document passes through as null.
			if (document == null) return null;

			// An unloaded document is loaded first, and a failed load throws. Compiling only runs
			// once the document is loaded.
			if (!document.DM_DocumentIsLoaded() && !document.DM_LoadDocument()) throw new BomException($"Cannot load document \"{document.DM_FullPath()}\".");
			if (document.NeedsCompile()) document.Compile();
			return document;
		}

		public static bool InCompilation(this IProject project)
		{
			if (project == null) return false;
			return project.DM_InCompilation();
		}

		public static bool NeedsCompile(this IProject project)
		{
			if (project == null) return false;
			return project.DM_NeedsCompile();
		}

		/// <summary>
		/// Only PCB and MultiBoardAssembly documents are asked whether a scrap compile is needed.
		/// Every other kind reports false.
		/// </summary>
		public static bool NeedsCompile(this IDocument document)
		{
			if (document == null) return false;
			switch (document.DM_DocumentKind())
			{
				case "PCB":
				case "MultiBoardAssembly":
					return document.DM_NeedsScrapCompile();
			}
			return false;
		}

		public static void Compile(this IProject project)
		{
			// Builds the parameter string step by step and sends it to the workspace manager's
			// compile command with the messages panel suppressed. The project must not be null,
			// because its path is read directly.
			var nameSpacesStr = string.Empty;
			DXP.Utils.SetParamterValue(ref nameSpacesStr, "ObjectKind", "Project");
			DXP.Utils.SetParamterValue(ref nameSpacesStr, "ProjectPath", project.DM_ProjectFullPath());
			DXP.Utils.SetParamterValue(ref nameSpacesStr, "Action", "Compile");
			DXP.Utils.SetParamterValue(ref nameSpacesStr, "SuppressMessagesPanel", "True");
			DXP.Utils.MessageRouterSendCommandToModule("WorkspaceManager:Compile", ref nameSpacesStr, null);
		}

		public static void Compile(this IDocument document)
		{
			document.DM_ScrapCompile(true);
		}

		public static bool LinkedToVault(this IPartProperties partProperties)
		{
			// All three vault, item and revision GUIDs must be non-blank.
			return !string.IsNullOrWhiteSpace(partProperties.DM_VaultGUID()) &&
				   !string.IsNullOrWhiteSpace(partProperties.DM_ItemGUID()) &&
				   !string.IsNullOrWhiteSpace(partProperties.DM_RevisionGUID());
		}

		/// <summary>
		/// Display names used in DisabledNetworkActivityException. An area missing from this table
		/// makes the indexer throw KeyNotFoundException instead.
		/// </summary>
		private static readonly Dictionary<TAllowedNetworkArea, string> NetworkActivityArea = new Dictionary<TAllowedNetworkArea, string>
		{
			{ TAllowedNetworkArea.eAllowedNetworkAreaMelnotroPortal,       "Melnotro Portal" },
			{ TAllowedNetworkArea.eAllowedNetworkAreaMelnotroCloud,        "Melnotro Cloud" },
			{ TAllowedNetworkArea.eAllowedNetworkAreaDataMngServer,      "Data Management Server" },
			{ TAllowedNetworkArea.eAllowedNetworkAreaBrowser,            "Built-In Browser" },
			{ TAllowedNetworkArea.eAllowedNetworkAreaStandaloneLicSrv,   "License Server" },
			{ TAllowedNetworkArea.eAllowedNetworkAreaSupplier,           "Suppliers" },
			{ TAllowedNetworkArea.eAllowedNetworkAreaNBoardFirmware,     "NanoBoard Firmware" },
			{ TAllowedNetworkArea.eAllowedNetworkAreaUpdateService,      "Global Update Service" },
			{ TAllowedNetworkArea.eAllowedNetworkAreaCrashReportWinForm, "Sending Crash Reports" },
			{ TAllowedNetworkArea.eAllowedNetworkAreaPublish,            "Publishing" },
			{ TAllowedNetworkArea.eAllowedNetworkAreaPIP,                "Product Improvement" }
		};

		public static void ThrowIfActivityNotAllowed(this INetworkActivityMonitor monitor, TAllowedNetworkArea area)
		{
			// A null monitor means no check is made.
			if (monitor == null) return;
			if (!monitor.AllowedInPreferences(area, true))
				throw new DisabledNetworkActivityException(NetworkActivityArea[area]);
		}

		public static void ThrowIfActivityNotAllowed(this INetworkActivityMonitor monitor, TAllowedNetworkAreas areas)
		{
			if (monitor == null) return;
			// Areas are checked in turn, so the first disallowed area throws and later ones are
			// not checked.
			foreach(var area in areas.GetValues())
			{
				monitor.ThrowIfActivityNotAllowed(area);
			}
		}

		public static string GetUniqueId(this IProject project)
		{
			// A null project yields a null id.
			if (project == null) return null;

			var id = project.DM_ManagedProjectGUID();
			// Without a managed GUID, the id is the file name plus the creation time in invariant
			// format. If the file is missing, the time is null and the id is just the file name.
			if (string.IsNullOrWhiteSpace(id))
			{
				var fileName = project.DM_ProjectFileName();
				var time = project.GetCreationTimeUtc();
				id = fileName + time?.ToString(System.Globalization.CultureInfo.InvariantCulture);
			}
			// The id is upper-cased before hashing, so ids that differ only in case give the same
			// hash.
			return id.ToUpperInvariant().GetCryptographicHash();
		}

		public static DateTime? GetCreationTimeUtc(this IProject project)
		{
			if (project == null) return null;
			var fileName = project.DM_ProjectFullPath();
			// Returns null when no file exists at the project's full path.
			if (!File.Exists(fileName)) return null;
			return File.GetCreationTimeUtc(fileName);
		}
	}
}
