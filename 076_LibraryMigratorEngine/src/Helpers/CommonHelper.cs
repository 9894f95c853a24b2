/*
 * Static helpers for migrating component libraries to a server. They send usage events to the
 * host's analytics monitor, and they build server folder paths and item naming schemes by filling
 * placeholders from library settings. They also read source parameter values through parameter
 * mappings and classify library files by extension, and they wrap dialogs and lookups of host
 * server modules. Two pieces of static state are shared: a lazily fetched analytics monitor, and a
 * cache of resolved component folder paths. PrepareComponentPath fills that cache, and entries
 * stay until ResetServerFolderPathCache is called, so a cached path does not reflect server
 * folders that change after it was computed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.IO;

using DXP;

using Rt_ComponentLibrary;
using Rt_EDMS;
using RT_IntegratedLibrary;

using LibraryMigrator.Contracts;
using LibraryMigrator.Engine.Interfaces;
using LibraryMigrator.Engine.ComponentTemplateManager.Types;
using LibraryMigrator.Engine.ModelManager.Types;

namespace LibraryMigrator.Engine.Helpers
{
	public static class CommonHelper
	{
		/// <summary>
		/// Fetched on first use by GetAnalyticsMonitor and then reused; while the host returns
		/// null, each later call asks the host again.
		/// </summary>
		private static RT_AnalyticsMonitorInterface.IAnalyticsMonitor analyticsMonitor;

        #region Analytics constants
        private const string MonitorScopeLibraryMigration = "LibraryMigration";        
        #endregion


		public const string ServerNameIntegratedLibrary = "IntegratedLibrary";
		public const string FileExtensionIntegratedLibrary = ".IntLib";
		public const string FileExtensionSchematicLibrary = ".SchLib";
		public const string FileExtensionPcbLibrary = ".PcbLib";
		public const string FileExtensionDatabaseLibrary = ".DBLib";
		public const string FileExtensionSVNDatabaseLibrary = ".SVNDBLib";

		/// <summary>
		/// Compared case-insensitively against a file's extension by IsSupportedLibraryFile, so
		/// ".intlib" and ".IntLib" are both accepted.
		/// </summary>
		public static readonly IReadOnlyList<string> SupportedLibraryFileExtensions = new List<string>()
		{
			FileExtensionIntegratedLibrary,
			FileExtensionSchematicLibrary,
			FileExtensionPcbLibrary,
			FileExtensionDatabaseLibrary,
			FileExtensionSVNDatabaseLibrary
		};

		/// <summary>
		/// Content Type Code placeholder that is used in Folder naming schemes
		/// </summary>
		public const string ServerMacrosContentTypeCode = "$CONTENT_TYPE_CODE";
		/// <summary>
		/// Component Name placeholder that is used in Folder naming schemes
		/// </summary>
		public const string ServerMacrosComponentName = "$COMPONENT_NAME";
		/// <summary>
		/// Folder Type Code placeholder that is used in Folder naming schemes
		/// </summary>
		public const string ServerMacrosFolderTypeCode = "$FOLDER_TYPE_CODE";

		/// <summary>
		/// Component type placeholder that is used in Folder names
		/// </summary>
		public const string MacrosComponentType = "[ComponentType]";

		/// <summary>
		/// Component type prefix placeholder that is used in Folder names
		/// </summary>
		public const string MacrosComponentTypeStartWith = "[ComponentType*]";

		/// <summary>
		/// Library name placeholder that is used in Folder names
		/// </summary>
		public const string MacrosLibraryName = "[LibraryName]";

		/// <summary>
		/// Table name placeholder that is used in Folder names
		/// </summary>
		public const string MacrosTableName = "[TableName]";

		public const string ParamNameMelnotroHash = "melnotro.hash";
		public const string ParamNameCaption = "Caption";
		public const string ParamNameComponentType = "ComponentType";
		public const string ParamNameId = "Id";
		public const string ParamNameHash = "FileHash";
		public const string ParamNameHrid = "HRID";
		public const string ParamNameDescription = "Description";
		public const string ParamNameDesignator = "Designator";
		public const string ParamNameName = "Name";
		public const string ParamNameComment = "Comment";
		public const string ParamNameFileName = "FileName";
		public const string ParamNameFileSize = "FileSize";
		public const string ParamNameFolderFullPath = "FolderFullPath";
		public const string ParamNameFolderGuid = "FolderGUID";
		public const string ParamNameUpdated = "Updated";
		public const string ParamNameText = "Text";
		public const string ParamNameDynamicData = "DynamicData";
		public const string ParamNameLifecycleStateGUID = "LifeCycleStateGUID";

		public const string ParamNameSimulationKind = "Simulation Kind";
		public const string ParamNameSimulationSubKind = "Simulation SubKind";
		public const string ParamNameSimulationSpicePrefix = "Simulation SpicePrefix";
		public const string ParamNameSimulationExcludedParts = "Simulation ExcludedParts";
		public const string ParamNameSimulationNetList = "Simulation Netlist";
		public const string ParamNameSimulationDescription = "Simulation Description";
		public const string ParamNameSimulationPortMap = "Simulation PortMap";
		public const string ParamNameSimulationParameters = "Simulation Parameters";

		public const string ParamNameTemplateRevisionGUID = "TemplateRevisionGUID";

		/// <summary>
		/// Format strings taking a link index, e.g. string.Format(FmtParamNameComponentLinkURL, 1)
		/// gives "ComponentLink1URL".
		/// </summary>
		public const string FmtParamNameComponentLinkDescription = "ComponentLink{0}Description";
		public const string FmtParamNameComponentLinkURL = "ComponentLink{0}URL";

		public const string DataTypeComponentType = "ComponentType";

		public const string TopLevelFolderCreationAccessRightGuid = "00867B2F-6342-4343-B53C-BBB144DDD628";

		/// <summary>
		/// Resolves to "$CONTENT_TYPE_CODE-001-{000000}"; used whenever an entity type has no
		/// naming scheme or no datasheet template is set.
		/// </summary>
		public const string DefaultNamingScheme = ServerMacrosContentTypeCode + "-001-{000000}";

		public const int ReleaseBatchSize = 200;

		public const int ReleasePCLBatchSize = 100;

		public const int ReleaseDatasheetBatchSize = 40;

		public const int ReleaseComponentAtomicGroupSize = 50;

		public const int ReleaseDatasheetAtomicGroupSize = 10;

		public const int RequestBatchSize = 100;

		/// <summary>
		/// Guid of ‘Alnevio supplier part source’ entity
		/// </summary>
		public const string AlnevioSupplierPartSourceGuid = "7A819525-F41E-4ADC-9CD0-9D9FA8B5FCE8";

		public const string ComponentTemplateVersion = "2.0.2";

		public const string SimulationModelsFilePath = "SimulationModelLibrary.SimModel";

        private const string FolderNameUncategorized = "Uncategorized";

        private const string ParameterEmptyValue = "<NoValue>";

        private const string UnderlineChar = "_";

        /// <summary>
        /// The component type and folder path checks share one character class; the "WithSlash"
        /// variant adds the backslash to the forbidden set.
        /// </summary>
        private const string PatternPermittedComponentTypeNameChars = "^*[*|/?><\"]";

        private const string PatternPermittedFolderPathChars = "^*[*|/?><\"]";

        private const string PatternPermittedFolderPathCharsWithSlash = "^*[*\\\\|/?><\"]";

        /// <summary>
        /// Keyed by folder template, component type, library name and table name; read and filled
        /// only by PrepareComponentPath and emptied only by ResetServerFolderPathCache.
        /// </summary>
        private static readonly Dictionary<string, string> serverFolderPathCache = new Dictionary<string, string>();

		#region AnalyticsMonitor
		/// <summary>
		/// Reports the name through the host's feature checker rather than the analytics monitor,
		/// and does nothing on an empty name or when the client or checker is absent.
		/// </summary>
		public static void TrackFeatureName(string name)
		{
			if (string.IsNullOrEmpty(name)) 
			{
				return;
			}
			var checker = DXP.GlobalVars.Client?.GetClientAPI()?.GetFeatureChecker();
			checker?.CheckFeature(name);
		}

		/// <summary>
		/// Records a single feature event whose name joins name and value with a dot, e.g.
		/// ("Import", "SchLib") gives "Import.SchLib"; an empty value records just the name.
		/// </summary>
		public static void TrackFeature(string name, string value)
		{
			if (string.IsNullOrEmpty(name))
			{
				return;
			}
			var monitor = GetAnalyticsMonitor();
			if (monitor != null)
			{
				var suffix = string.IsNullOrEmpty(value) ? name : $"{name}.{value}";
				monitor.TrackFeature(MonitorScopeLibraryMigration, suffix);
			}
		}

		/// <summary>
		/// The integer overload records a numeric value under the name instead of folding it into
		/// the event name.
		/// </summary>
		public static void TrackFeature(string name, int value)
		{
			if (string.IsNullOrEmpty(name))
			{
				return;
			}
			var monitor = GetAnalyticsMonitor();
			monitor?.TrackFeatureValue(MonitorScopeLibraryMigration, name, value);
		}

		public static void TrackFeatureStart(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return;
			}
			var monitor = GetAnalyticsMonitor();
			monitor?.TrackFeatureStart(MonitorScopeLibraryMigration, name);
		}

		public static void TrackFeatureStop(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return;
			}
			var monitor = GetAnalyticsMonitor();
			monitor?.TrackFeatureStop(MonitorScopeLibraryMigration, name);
		}

		public static void TrackFeatureCancel(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return;
			}
			var monitor = GetAnalyticsMonitor();
			monitor?.TrackFeatureCancel(MonitorScopeLibraryMigration, name);
		}

		/// <summary>
		/// Returns null when no monitor is available or when it reports itself disabled, which is
		/// what turns every Track* call into a no-op; the instance is cached even while disabled,
		/// so enabling is re-checked on each call.
		/// </summary>
		private static RT_AnalyticsMonitorInterface.IAnalyticsMonitor GetAnalyticsMonitor()
		{
			if (analyticsMonitor == null)
			{
				analyticsMonitor = DXP.GlobalVars.Client?.GetClientAPI()?.GetAnalyticsMonitor();
			}
			return analyticsMonitor != null && analyticsMonitor.GetEnabled() ? analyticsMonitor : null;
		}

		#endregion

		public static void ResetServerFolderPathCache()
		{
			serverFolderPathCache.Clear();
		}

		/// <summary>
		/// Builds the server folder path for a library's components by filling the placeholders in
		/// the folder path setting of the Component entity type (or of Footprint for non-integrated
		/// library kinds). It returns an empty string when that setting or its path is missing. The
		/// result is cached per folder template, component type, library name and table name.
		/// </summary>
		public static string PrepareComponentPath(ILibrary library, string fullComponentTypeName, IServerDataProvider serverDataProvider)
		{
			TLibraryKind libKind = library.Settings.LibraryKind;
			EntityType entityType = libKind == TLibraryKind.ltIntegrated ? EntityType.Component : EntityType.Footprint;
			EntityTypeSetting item = library.Settings.EntityTypeSettingList.FirstOrDefault(e => e.EntityType == entityType);
			if (item == null)
			{
				return string.Empty;
			}

			string fullFolderPath = item.FolderPath.Value;
			if (string.IsNullOrEmpty(fullFolderPath))
			{
				return string.Empty;
			}

			// Every input that changes the result is part of the key, so a hit can be returned
			// without touching the server again.
			string cacheKey = $"{fullFolderPath}-{fullComponentTypeName}-{library.ReadableName}-{library.TableName}";
			if (serverFolderPathCache.ContainsKey(cacheKey))
			{
				return serverFolderPathCache[cacheKey];
			}

			string folderPath = fullFolderPath;
			if (folderPath.IsContainsText(MacrosLibraryName))
			{
				folderPath = ReplaceString(folderPath, MacrosLibraryName, library.ReadableName);
			}
			// The table name placeholder is only filled for database libraries; in other libraries
			// it stays as literal text in the path.
			if (library.Type == TLibraryType.ltDatabase && folderPath.IsContainsText(MacrosTableName))
			{
				folderPath = ReplaceString(folderPath, MacrosTableName, library.TableName);
			}
			if (library.Kind == TLibraryKind.ltIntegrated && folderPath.IsContainsText(MacrosComponentType))
			{
				string value;
				// A missing type or the type "None" maps to the "Uncategorized" folder name.
				if (string.IsNullOrEmpty(fullComponentTypeName) || fullComponentTypeName.IsSameText("None"))
				{
					value = FolderNameUncategorized;
				}
				else
				{
					// With component templates enabled only the last path segment is used, e.g.
					// "Passive\Resistors" becomes "Resistors"; otherwise the full type path is
					// inserted.
					value = serverDataProvider.GetFeatureAllowance().ComponentTemplates ? GetTargetComponentTypeName(fullComponentTypeName) : fullComponentTypeName;
				}

				folderPath = ReplaceString(folderPath, MacrosComponentType, value);
			}
			if (library.Kind == TLibraryKind.ltIntegrated && folderPath.IsContainsText(MacrosComponentTypeStartWith))
			{
				if (string.IsNullOrEmpty(fullComponentTypeName) || fullComponentTypeName.IsSameText("None"))
				{
					folderPath = ReplaceString(folderPath, MacrosComponentTypeStartWith, FolderNameUncategorized);
				}
				else
				{
					// The prefix placeholder always uses the last segment and asks the server for
					// an existing folder whose name starts with it, so this branch makes server
					// lookups that the plain placeholder does not.
					folderPath = TryToFindExistentFolderPath(folderPath, GetTargetComponentTypeName(fullComponentTypeName), serverDataProvider);
				}
			}

			// Add throws on a duplicate key, but the ContainsKey check above returns first for any
			// key already present.
			serverFolderPathCache.Add(cacheKey, folderPath);

			return folderPath;
		}

		/// <summary>
		/// Unlike PrepareComponentPath, this fills only the library name and table name
		/// placeholders, does no caching and never touches the server. With replaceUnsupportedChars
		/// set, forbidden characters become underscores while backslashes are kept as path
		/// separators.
		/// </summary>
		public static string PrepareEntityPath(ILibrary library, string path, bool replaceUnsupportedChars)
		{
			if (string.IsNullOrEmpty(path))
			{
				return string.Empty;
			}

			string result = path;
			
			if (result.IndexOf(MacrosLibraryName, StringComparison.OrdinalIgnoreCase) != -1)
			{
				result = ReplaceString(result, MacrosLibraryName, library.ReadableName);
			}
			if (library.Type == TLibraryType.ltDatabase && result.IndexOf(MacrosTableName, StringComparison.OrdinalIgnoreCase) != -1)
			{
				result = ReplaceString(result, MacrosTableName, library.TableName);
			}
			if (replaceUnsupportedChars)
			{
				result = ReplaceUnsupportedFolderPathChars(result, isAvailableBackSlash: true);
			}

			return result;
		}

		/// <summary>
		/// An absent key yields an empty string and isVisible false; a present parameter with a
		/// null value also yields an empty string but keeps its visibility flag.
		/// </summary>
		public static string GetParameterValueByName(string sourceParameter, Dictionary<string, Parameter> sourceParameterList, out bool isVisible)
		{
			Parameter sourceParameterInfo = sourceParameterList.ContainsKey(sourceParameter) ?
				sourceParameterList[sourceParameter] : null;
			isVisible = sourceParameterInfo != null ? sourceParameterInfo.IsVisible : false;
			return sourceParameterInfo?.Value ?? string.Empty;
		}

		public static string GetParameterValueByName(string sourceParameter, Dictionary<string, Parameter> sourceParameterList)
		{
			return GetParameterValueByName(sourceParameter, sourceParameterList, out bool isVisible);
		}

		/// <summary>
		/// Looks up a server parameter through the mapping list, considering only imported mappings
		/// with a non-empty source parameter. The first such mapping whose source value is
		/// non-empty supplies name, value, type and visibility. isRequired becomes true if any
		/// considered mapping is required. The return value is true when at least one mapping
		/// matched, even if no value was found.
		/// </summary>
		public static bool GetParameterInfoByName(string serverParameter, List<ParameterMapping> parameterMappingList, Dictionary<string, Parameter> sourceParameterList, out string name, out string value, out string type, out bool isVisible, out bool isRequired)
		{
			name = string.Empty;
			value = string.Empty;
			type = string.Empty;
			isVisible = false;
			isRequired = false;

			ParameterMapping requiredMapping = null;
			bool valueFound = false;
			foreach (var map in parameterMappingList)
			{
				if (map.IsImported && !string.IsNullOrEmpty(map.SourceParameter) && map.ServerParameter.IsSameText(serverParameter))
				{
					if (requiredMapping == null)
					{
						requiredMapping = map;
					}

					if (!valueFound)
					{
						string getParameterValue = GetParameterValueByName(map.SourceParameter, sourceParameterList, out bool sourceIsVisible);
						if (!string.IsNullOrEmpty(getParameterValue))
						{
							name = map.SourceParameter;
							value = getParameterValue;
							type = map.Type;
							isVisible = sourceIsVisible;
							valueFound = true;
						}
					}

					if (!isRequired && map.IsRequired)
					{
						isRequired = true;
					}

					// The scan can stop early only once a value is found and a required mapping
					// has been seen; otherwise it continues, because a later mapping may still set
					// isRequired.
					if (valueFound && isRequired)
					{
						break;
					}
				}
			}

			if (valueFound)
			{
				return true;
			}

			// No value in any matching mapping: the first match still provides name and type, with
			// an empty value, so callers can tell "mapped but empty" from "not mapped" by the
			// return value.
			if (requiredMapping != null)
			{
				name = requiredMapping.SourceParameter;
				type = requiredMapping.Type;
				return true;
			}

			return false;
		}

		public static string GetParameterValueByName(string serverParameter, List<ParameterMapping> parameterMappingList, Dictionary<string, Parameter> sourceParameterList)
		{
			string name, value, type;
			bool isVisible, isRequired;
			if (GetParameterInfoByName(serverParameter, parameterMappingList, sourceParameterList, out name, out value, out type, out isVisible, out isRequired))
			{
				return value;
			}

			return string.Empty;
		}

		/// <summary>
		/// True when the path contains either the exact or the prefix form of the component type
		/// placeholder.
		/// </summary>
		public static bool IsRelatedPathToComponentType(string path)
		{
			return !string.IsNullOrEmpty(path) &&
				(path.IsContainsText(MacrosComponentType) || path.IsContainsText(MacrosComponentTypeStartWith));
		}

		/// <summary>
		/// A new GUID as the directory name gives each call its own folder under the user temp
		/// path; the caller owns it and can remove it with DeleteFolder.
		/// </summary>
		public static string CreateTempFolder()
		{
			string dirTemp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			if (!Directory.Exists(dirTemp))
			{
				Directory.CreateDirectory(dirTemp);
			}

			return dirTemp;
		}

		/// <summary>
		/// Deletes recursively and swallows every exception, so a locked or missing folder is left
		/// behind silently; a null or empty path does nothing.
		/// </summary>
		public static void DeleteFolder(string path)
		{
			try
			{
				if (!string.IsNullOrEmpty(path))
				{
					Directory.Delete(path, true);
				}
			}
			catch
			{
				// Cannot remove the temp folder because some other process uses it
			}
		}

		/// <summary>
		/// Fills the library and table placeholders in the component type setting and then trims
		/// spaces and backslashes from both ends, e.g. " \Passive\Resistors\ " gives
		/// "Passive\Resistors". IntLib-info libraries always give an empty string.
		/// </summary>
		public static string GetComponentTypeName(ILibrary library)
		{
			if (library.Settings.LibraryKind == TLibraryKind.ltIntLibInfo)
			{
				return string.Empty;
			}

			string fullComponentTypeName = library.Settings.ComponentType.Value ?? string.Empty;
			if (fullComponentTypeName.IsContainsText(MacrosLibraryName))
			{
				fullComponentTypeName = ReplaceString(fullComponentTypeName, MacrosLibraryName, library.ReadableName);
			}

			if (library.Type == TLibraryType.ltDatabase && fullComponentTypeName.IsContainsText(MacrosTableName))
			{
				fullComponentTypeName = ReplaceString(fullComponentTypeName, MacrosTableName, library.TableName);
			}

			return fullComponentTypeName.Trim(new char[] { ' ', '\\' });
		}

		/// <summary>
		/// Returns the text before the first backslash, e.g. "Parts\Passive\R" gives "Parts"; a
		/// path without a backslash comes back whole.
		/// </summary>
		public static string GetRootFolder(this string folderPath)
		{
			int separatorIndex = folderPath.IndexOf("\\");
			if (separatorIndex == -1)
			{
				return folderPath;
			}

			return folderPath.Substring(0, separatorIndex);
		}

		public static bool IsNeedCreateTemplates(ILibrary library)
		{
			return library.Settings.ComponentTemplate.Action == ComponentTemplateAction.CreateAndAssignNew;
		}

		/// <summary>
		/// An empty or null name is accepted; otherwise any character from the forbidden class
		/// rejects it.
		/// </summary>
		public static bool IsAvailableComponentTypeName(string value)
		{
			string pattern = PatternPermittedComponentTypeNameChars;
			return string.IsNullOrEmpty(value) || !Regex.IsMatch(value, pattern);
		}

		public static bool IsAvailableFolderPath(string value, bool isAvailableBackSlash)
		{
			if (string.IsNullOrEmpty(value))
			{
				return true;
			}

			// The prefix placeholder is first rewritten to the plain one so that its own "*" is
			// not counted as a forbidden character.
			string tempValue = ReplaceString(value, MacrosComponentTypeStartWith, MacrosComponentType);
			// When isAvailableBackSlash is true, the pattern without the backslash is chosen, so
			// separators are allowed.
			string pattern = isAvailableBackSlash ? PatternPermittedFolderPathChars : PatternPermittedFolderPathCharsWithSlash;
			return !Regex.IsMatch(tempValue, pattern);
		}

		/// <summary>
		/// Each forbidden character is replaced by "_"; the backslash is kept or replaced according
		/// to isAvailableBackSlash in the same way as in IsAvailableFolderPath.
		/// </summary>
		public static string ReplaceUnsupportedFolderPathChars(string value, bool isAvailableBackSlash)
		{
			string pattern = isAvailableBackSlash ? PatternPermittedFolderPathChars : PatternPermittedFolderPathCharsWithSlash;
			return Regex.Replace(value, pattern, UnderlineChar);
		}

		public static TaskDialogResult RunTaskDialog(string title, string instruction, List<string> optionList, TaskDialogIcon icon)
		{
			return DXP.Utils.RunTaskDialog(title, instruction, string.Empty, optionList, icon);
		}

		public static string GetComponentTemplateNamingScheme(ILibrary library)
		{
			return GetEntityNamingScheme(library, EntityType.ComponentTemplate);
		}

		public static string GetComponentNamingScheme(ILibrary library)
		{
			return GetEntityNamingScheme(library, EntityType.Component);
		}

		public static string GetSymbolNamingScheme(ILibrary library)
		{
			return GetEntityNamingScheme(library, EntityType.Symbol);
		}

		public static string GetFootprintNamingScheme(ILibrary library)
		{
			return GetEntityNamingScheme(library, EntityType.Footprint);
		}

		public static string GetSimulationNamingScheme(ILibrary library)
		{
			return GetEntityNamingScheme(library, EntityType.Simulation);
		}

		/// <summary>
		/// Datasheets read a separate template setting rather than the per-entity list, but they
		/// fall back to the same default scheme.
		/// </summary>
		public static string GetDatasheetNamingScheme(ILibrary library)
		{
			string result = library.Settings.DatasheetNameTemplate;
			return string.IsNullOrEmpty(result) ? DefaultNamingScheme : result;
		}

		/// <summary>
		/// Each Resolved* method passes its entity's fixed content type GUID, together with a
		/// fallback folder type GUID that is used when the entity's folder does not yet exist on
		/// the server.
		/// </summary>
		public static string GetResolvedComponentTemplateNamingScheme(ILibrary library, ComponentTemplate template, IServerDataProvider serverDataProvider)
		{
			return ResolveEntityNamingScheme(
				GetComponentTemplateNamingScheme(library),
				"D26647D6-2546-4945-852E-CDE06B7E55AD",
				template.Name,
				template.FolderPath,
				"CB449B31-5EA7-460D-BA8D-03E27DE04F84",
				serverDataProvider);
		}

		public static string GetResolvedComponentNamingScheme(ILibrary library, ServerComponent component, IServerDataProvider serverDataProvider)
		{
			return ResolveEntityNamingScheme(
				GetComponentNamingScheme(library),
				"CB3C11C4-E317-11DF-B822-12313F0024A2",
				component.Name,
				component.FolderPath,
				"89B6B381-D64E-456E-BF2A-E08CBB186A84",
				serverDataProvider);
		}

		public static string GetResolvedSymbolNamingScheme(ILibrary library, LibraryModel model, IServerDataProvider serverDataProvider)
		{
			return ResolveEntityNamingScheme(
				GetSymbolNamingScheme(library),
				"CB22DA24-E317-11DF-B822-12313F0024A2",
				model.Name,
				model.FolderPath,
				"CA9FB298-E317-11DF-B822-12313F0024A2",
				serverDataProvider);
		}

		public static string GetResolvedFootprintNamingScheme(ILibrary library, LibraryModel model, IServerDataProvider serverDataProvider)
		{
			return ResolveEntityNamingScheme(
				GetFootprintNamingScheme(library),
				"CB09A478-E317-11DF-B822-12313F0024A2",
				model.Name,
				model.FolderPath,
				"CA868FAC-E317-11DF-B822-12313F0024A2",
				serverDataProvider);
		}

		public static string GetResolvedSimulationNamingScheme(ILibrary library, LibraryModel model, IServerDataProvider serverDataProvider)
		{
			return ResolveEntityNamingScheme(
				GetSimulationNamingScheme(library),
				"CB8A2ED6-E317-11DF-B822-12313F0024A2",
				model.Name,
				model.FolderPath,
				"6F88FE8D-EA44-4A12-AA14-209931C6EBA9",
				serverDataProvider);
		}

		/// <summary>
		/// Only the content type code placeholder is filled here; the component name and folder
		/// type code placeholders are left as they are.
		/// </summary>
		public static string GetResolvedDatasheetNamingScheme(ILibrary library)
		{
			return ReplaceString(GetDatasheetNamingScheme(library), ServerMacrosContentTypeCode, ServerHelper.GetContentTypeCodeFromContentTypeGUID("E7A7EE4E-DBDC-4997-A540-238752C22516"));
		}

		/// <summary>
		/// Throws when the host has no module under that name, so callers get either a usable
		/// manager or an exception.
		/// </summary>
		public static IComponentLibraryManager GetComponentLibraryManager()
		{
			var manager = (IComponentLibraryManager)DXP.GlobalVars.Client.GetServerModuleByName("UnifiedComponent");
			if (manager == null)
			{
				throw new Exception("ComponentLibraryManager not available");
			}

			return manager;
		}

        /// <summary>
        /// Replaces every occurrence of oldValue, ignoring case, scanning left to right and
        /// resuming after each inserted match. For example, ("a[libraryname]b", "[LibraryName]",
        /// "X") gives "aXb". The placeholder helpers rely on this because the macros may be typed
        /// in any case.
        /// </summary>
        public static string ReplaceString(string srcString, string oldValue, string newValue)
        {
            StringBuilder resultBuilder = new StringBuilder();
            int lastIndex = 0;
            for (int curIndex = srcString.IndexOf(oldValue, StringComparison.OrdinalIgnoreCase);
                curIndex != -1;
                curIndex = srcString.IndexOf(oldValue, curIndex, StringComparison.OrdinalIgnoreCase))
            {
                resultBuilder.Append(srcString.Substring(lastIndex, curIndex - lastIndex));
                resultBuilder.Append(newValue);
                curIndex += oldValue.Length;
                lastIndex = curIndex;
            }
            resultBuilder.Append(srcString.Substring(lastIndex));

            return resultBuilder.ToString();
        }

		public static ModelLibraryType GetModelLibraryType(string libraryFilePath)
		{
			if (string.IsNullOrEmpty(libraryFilePath))
			{
				return ModelLibraryType.Undefined;
			}

			// The extension is upper-cased so that the cases below match any spelling, e.g.
			// "lib.SchLib" gives Sch; files without an extension are Undefined.
			string extension = Path.GetExtension(libraryFilePath)?.ToUpper();
			if (string.IsNullOrEmpty(extension))
			{
				return ModelLibraryType.Undefined;
			}

			switch (extension)
			{
				case ".SCHLIB":
					return ModelLibraryType.Sch;
				case ".PCBLIB":
					return ModelLibraryType.Pcb;
				case ".SIMMODEL":
					return ModelLibraryType.Simulation;
				default:
					return ModelLibraryType.Undefined;
			}
		}

		public static ILibraryDataReader GetLibraryDataReader()
		{
			// Both the server module and its data reader are checked, so any reader returned is
			// non-null.
			ILibraryServer libraryServer = (ILibraryServer)DXP.GlobalVars.Client.GetServerModuleByName(ServerNameIntegratedLibrary);
			if (libraryServer == null)
			{
				throw new Exception("LibraryServer not available");
			}
			ILibraryDataReader dataReader = libraryServer.GetDataReader();
			if (dataReader == null)
			{
				throw new Exception("LibraryDataReader not available");
			}

			return dataReader;
		}

		#region Private Methods
		/// <summary>
		/// Returns null for any model type other than symbol, footprint or simulation.
		/// </summary>
		public static string ModelTypeToStr(ModelType value)
		{
			switch (value)
			{
				case ModelType.Symbol:
					return "SCHLIB";
				case ModelType.Footprint:
					return "PCBLIB";
				case ModelType.Simulation:
					return "SIM";
				default:
					return null;
			}
		}

		public static bool IsSupportedLibraryFile(string filePath)
		{
			if (string.IsNullOrEmpty(filePath))
			{
				return false;
			}
			string extension = Path.GetExtension(filePath);
			return SupportedLibraryFileExtensions.Contains(extension, StringComparer.OrdinalIgnoreCase);
		}

		public static bool IsPcbLibraryFile(string filePath)
		{
			if (string.IsNullOrEmpty(filePath))
			{
				return false;
			}

			return Path.GetExtension(filePath).IsSameText(FileExtensionPcbLibrary);
		}

		public static bool IsAllDBLibraries(ILibrary[] libraryList)
		{
			// An empty array gives false, so "all database libraries" requires at least one
			// library.
			return libraryList.Any() && libraryList.All(i => i.Type == TLibraryType.ltDatabase);
		}

		/// <summary>
		/// Releases COM wrappers that are no longer in use in the current context and then forces a
		/// full collection, which can take noticeable time.
		/// </summary>
		public static void CleanupUnusedObjects()
		{
			Marshal.CleanupUnusedObjectsInCurrentContext();
			GC.Collect();
		}

		/// <summary>
		/// Shows an open-file dialog filtered to the given extensions and returns the chosen paths.
		/// On an empty extension list or a cancelled dialog it returns false with an empty array,
		/// never null.
		/// </summary>
		public static bool TryToChooseLibrary(string[] fileExtensions, bool allowMultiselect, string defaultPath, out string[] filePathes)
		{
			filePathes = new string[0];

			if (!fileExtensions.Any())
			{
				return false;
			}

			// Builds the filter pattern, e.g. {".SchLib", ".PcbLib"} gives "*.SchLib;*.PcbLib",
			// which serves as both the label text and the filter.
			string allowExtensions = string.Join(";", fileExtensions.Select(s => "*" + s));
			using (var dialog = new OpenFileDialog())
			{
				dialog.Multiselect = allowMultiselect;
				dialog.Filter = $"Library files ({allowExtensions})|{allowExtensions}";
				dialog.FilterIndex = 1;

				// A missing or non-existent default folder falls back to RestoreDirectory, so the
				// dialog opens wherever the system last left it.
				if (!string.IsNullOrEmpty(defaultPath) && Directory.Exists(defaultPath))
				{
					dialog.InitialDirectory = defaultPath;
				}
				else
				{
					dialog.RestoreDirectory = true;
				}

				if (dialog.ShowDialog() == DialogResult.OK)
				{
					filePathes = dialog.FileNames;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// A missing setting or an empty scheme falls back to DefaultNamingScheme, so callers
		/// always receive a non-empty scheme.
		/// </summary>
		private static string GetEntityNamingScheme(ILibrary library, EntityType entityType)
		{
			EntityTypeSetting setting = library.Settings.EntityTypeSettingList.FirstOrDefault(i => i.EntityType == entityType);
			string result = setting?.NamingScheme.Value;
			return string.IsNullOrEmpty(result) ? DefaultNamingScheme : result;
		}

		/// <summary>
		/// Walks the path from the root one segment at a time, looking each name up under the
		/// previous folder's GUID (an empty GUID for the top level). It returns the deepest folder,
		/// or null as soon as any segment is missing.
		/// </summary>
		private static IULB_Folder FindExistentFolder(string folderPath, IServerDataProvider dataProvider)
		{
			if (string.IsNullOrEmpty(folderPath))
			{
				return null;
			}

			IULB_Folder folder = null;
			string[] folders = folderPath.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
			foreach (string f in folders)
			{
				if (string.IsNullOrEmpty(f))
				{
					continue;
				}

				string parentGUID = folder?.GetGUID() ?? string.Empty;
				folder = dataProvider.FindFolderByName(parentGUID, f);
				if (folder == null)
				{
					return null;
				}
			}

			return folder;
		}

		/// <summary>
		/// Resolves a folder path containing the prefix placeholder against existing server
		/// folders. It walks down from the root; each existing folder contributes its HRID in place
		/// of the template segment. At the first segment that cannot be found, all remaining
		/// segments are emitted literally with the placeholder replaced by the component type,
		/// because nothing below a missing folder can exist.
		/// </summary>
		private static string TryToFindExistentFolderPath(string folderPath, string componentType, IServerDataProvider dataProvider)
		{
			bool folderCreationRequired = false;
			string parentFolderGUID = string.Empty;
			StringBuilder resultBuilder = new StringBuilder();
			string[] folders = folderPath.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
			foreach (string f in folders)
			{
				if (string.IsNullOrEmpty(f))
				{
					continue;
				}

				if (resultBuilder.Length > 0)
				{
					resultBuilder.Append("\\");
				}

				string resultFolderName = string.Empty;
				bool folderNameStartsWithComponentType = f.IsContainsText(MacrosComponentTypeStartWith);
				if (folderCreationRequired)
				{
					resultFolderName = folderNameStartsWithComponentType ? ReplaceString(f, MacrosComponentTypeStartWith, componentType) : f;
				}
				else
				{
					IULB_Folder folder = null;

					if (folderNameStartsWithComponentType)
					{
						// The folder name is regex-escaped and the escaped placeholder is swapped
						// for the escaped type plus ".*". For example, the segment
						// "[ComponentType*]" with type "Resistors" gives the pattern
						// "^Resistors.*".
						string escapedPlaceholder = Regex.Escape(MacrosComponentTypeStartWith);
						IReadOnlyList<string> allowedComponentTypeNames = GetAliasesForComponentType(componentType);

						// Each spelling of the type is tried in turn, and the first folder found
						// ends the search.
						foreach (string fullMatch in allowedComponentTypeNames)
						{
							string actualComponentPath = Regex.Escape(fullMatch) + ".*";
							string escapedFolderName = Regex.Escape(f);
							string folderNamePattern = "^" + ReplaceString(escapedFolderName, escapedPlaceholder, actualComponentPath);
							folder = dataProvider.FindFolderByNamePattern(parentFolderGUID, folderNamePattern);
							if (folder != null)
							{
								break;
							}
						}
					}
					else
					{
						folder = dataProvider.FindFolderByName(parentFolderGUID, f);
					}

					if (folder == null)
					{
						folderCreationRequired = true;
						resultFolderName = folderNameStartsWithComponentType ? ReplaceString(f, MacrosComponentTypeStartWith, componentType) : f;
					}
					else
					{
						// A found folder becomes the parent for the next segment's lookup, and its
						// HRID replaces the template text.
						parentFolderGUID = folder.GetGUID();
						resultFolderName = folder.GetHRID();
					}
				}

				resultBuilder.Append(resultFolderName);
			}

			return resultBuilder.ToString();
		}

		/// <summary>
		/// Three spellings of the crystal and oscillator type are treated as one, so a folder named
		/// with any of them matches; every other type matches only itself.
		/// </summary>
		private static string[] GetAliasesForComponentType(string value)
		{
			if (value.IsSameText("Crystal & Oscillator") ||
				value.IsSameText("Crystals & Oscillators") ||
				value.IsSameText("Crystals&Oscillators"))
			{
				return new string[] { "Crystal & Oscillator", "Crystals & Oscillators", "Crystals&Oscillators" };
			}

			return new string[] { value };
		}

		/// <summary>
		/// Takes the last backslash-separated segment, e.g. "Passive\Resistors" gives "Resistors";
		/// an empty string, or one made only of backslashes, gives "&lt;NoValue&gt;".
		/// </summary>
		private static string GetTargetComponentTypeName(string fullComponentTypeName)
		{
			if (string.IsNullOrEmpty(fullComponentTypeName))
			{
				return ParameterEmptyValue;
			}

			string[] items = fullComponentTypeName.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
			if (!items.Any())
			{
				return ParameterEmptyValue;
			}

			return items.Last();
		}

		/// <summary>
		/// Fills the content type code from the given GUID and the component name from name. The
		/// folder type code comes from the folder that exists on the server at folderPath; when
		/// that folder is not found, it comes from folderTypeGuid instead. The server is contacted
		/// only when the folder type code placeholder is present.
		/// </summary>
		private static string ResolveEntityNamingScheme(string namingScheme, string contentTypeGuid, string name, string folderPath, string folderTypeGuid, IServerDataProvider serverDataProvider)
		{
			string result = namingScheme;
			if (result.IsContainsText(ServerMacrosContentTypeCode))
			{
				result = ReplaceString(result, ServerMacrosContentTypeCode, ServerHelper.GetContentTypeCodeFromContentTypeGUID(contentTypeGuid));
			}
			if (result.IsContainsText(ServerMacrosComponentName))
			{
				result = ReplaceString(result, ServerMacrosComponentName, name);
			}
			if (result.IsContainsText(ServerMacrosFolderTypeCode))
			{
				IULB_Folder parentFolder = FindExistentFolder(folderPath, serverDataProvider);
				result = ReplaceString(result, ServerMacrosFolderTypeCode, ServerHelper.GetFolderTypeCodeFromFolderTypeGUID(parentFolder?.GetFolderTypeGUID() ?? folderTypeGuid));
			}

			return result;
		}
		#endregion
	}
}
