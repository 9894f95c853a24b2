/*
 * Copies a project's settings from the host's project interface into the schematic core's
 * ProjectData options. It also reads project variants, annotation records and a few special-string
 * values. CollectProjectOptions is the entry point: it assigns ProjectOptions fields directly and
 * hands annotations, error levels, the ERC connection matrix and class-generation options to
 * private helpers. It then reads per-document options from the project file on disk, the project
 * parameters and the device sheet folders. Objects fetched by index are wrapped in ComWrapperExt
 * inside using blocks, so each wrapper is disposed before the next index is read. The SCH server
 * module and the build number are cached in static fields after the first lookup that returns a
 * non-null value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melnotro.Sch.Base.Settings;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.ProjectContent;
using Melnotro.Sch.Core.ProjectUtils;
using Melnotro.Sch.Data.Project;
using Melnotro.Sch.Data.Project.Annotation;
using Melnotro.Sch.DataModel;
using RT_ClientServerInterface;
using RT_Workspace;
using Project = Melnotro.Sch.Data.Project.Project;

namespace Melnotro.Sch.Core.Utils
{
    public static class ApplicationUtils
    {
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Filled lazily by GetSchServer. A null lookup result is stored as null, so the next call
        /// looks the module up again.
        /// </summary>
        private static IServerModule serverModule;
        /// <summary>
        /// Filled lazily by GetApplicationBuildNumber. An empty string counts as cached because
        /// only null triggers a new lookup.
        /// </summary>
        private static string applicationBuildNumber;

        /// <summary>
        /// Assigns ProjectOptions fields from projectData.Owner.OriginalProject rather than merging
        /// them, and replaces the parameter map and the device sheet folder list.
        /// CollectProjectClassGenOptions runs after SetDocumentsOptions, so its
        /// GetOrAddDocumentOptions calls write onto whatever document entries the project file
        /// supplied.
        /// </summary>
        public static void CollectProjectOptions(this ProjectData projectData)
        {
            IProject project = projectData.Owner.OriginalProject;
            // Without an original project, every option keeps its previous value, including
            // annotations and class-generation options.
            if (project == null)
            {
                return;
            }

            Project.ProjectOptions options = projectData.GetOptions();

            options.AllowPortsToNameNets            = project.DM_GetAllowPortNetNames();
            options.AllowSheetEntriesToNameNets     = project.DM_GetAllowSheetEntryNetNames();
            options.AppendSheetNumbersToLocalNets   = project.DM_GetAppendSheetNumberToLocalNets();
            options.HierarchyMode = project.DM_HierarchyMode();
            options.ChannelRoomNamingStyle = project.DM_ChannelRoomNamingStyle();
            options.ChannelRoomLevelSeparator = project.DM_ChannelRoomLevelSeperator();
            options.ChannelDesignatorFormat = project.DM_ChannelDesignatorFormat();

            UpdateAnnotationOptions(project, projectData);

            UpdateErrorLevels(project, projectData);

            options.ReportSuppressedErrorsInMessages = project.DM_ReportSuppressedErrorsInMessages();

            // Only projects that also implement IProjectProperties supply the connection matrix
            // and these four flags. Otherwise those values keep whatever they held before.
            if (project is IProjectProperties projectProperties)
            {
                UpdateErcConnectionMatrix(projectProperties, projectData);
                options.AllowSinglePinNets = projectProperties.DM_GetNetlistSinglePinNets();
                options.HigherLevelNamesTakePriority = projectProperties.DM_GetNameNetsHierarchically();
                options.PowerPortNamesTakePriority = projectProperties.DM_GetPowerPortNamesTakePriority();
                options.AutoSheetNumbering = projectProperties.DM_GetAutoSheetNumbering();
            }

            string projectPath = projectData.ProjectFilePath;
            // Per-document options come only from the project file on disk. When the file does not
            // exist, SetDocumentsOptions is not called at all.
            if (File.Exists(projectPath))
            {
                Project.PrjPcbContent prjPcb = Project.PrjPcbReader.Create(projectPath).Read();
                options.SetDocumentsOptions(prjPcb.CollectDocumentsOptions());
            }
            
            CollectProjectClassGenOptions(project, projectData);

            // Keys are case-insensitive, so parameters whose names differ only in case collapse
            // into one entry. The entry keeps the first spelling and the last value: "Rev" then
            // "REV" leaves the key "Rev" holding REV's value.
            var parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0, n = project.DM_ParameterCount(); i < n; i++)
            {
                using (var parameter = new ComWrapperExt<IParameter>(project.DM_Parameters(i), project, takeCOMOwnership: false))
                {
                    // Null entries are skipped. A null name becomes the empty-string key and a
                    // null value is stored as an empty string.
                    if (parameter.Value == null) continue;
                    parameters[parameter.Value.DM_Name() ?? string.Empty] = parameter.Value.DM_Value() ?? string.Empty;
                }
            }
            options.SetParametersMap(parameters);

            // Null folder entries are skipped, and the list replaces the previous
            // DeviceSheetsFolders outright.
            var deviceSheetsFolders = new List<SheetFolderInfo>();
            for (int i = 0, n = project.DM_DeviceSheetFolderCount(); i < n; i++)
            {
                using (var deviceSheetFolder = new ComWrapperExt<IDeviceSheetFolder>(project.DM_DeviceSheetFolders(i), project, takeCOMOwnership: false))
                {
                    if (deviceSheetFolder.Value != null)
                    {
                        deviceSheetsFolders.Add(new SheetFolderInfo(deviceSheetFolder.Value.DM_FolderPath(), deviceSheetFolder.Value.DM_IncludeSubFolders()));
                    }
                }
            }
            options.DeviceSheetsFolders = deviceSheetsFolders;
        }
        
        /// <summary>
        /// Queries every ordered pair from ConnectionCodeSet, so (a, b) and (b, a) are read and set
        /// separately. With k codes that makes k × k calls.
        /// </summary>
        private static void UpdateErcConnectionMatrix(IProjectProperties projectProperties, ProjectData projectData)
        {
            var matrix = projectData.GetOptions().ERCConnectionMatrix;

            foreach (var rowConnectionCode in SchDataConsts.ConnectionCodeSet)
            {
                foreach (var colConnectionCode in SchDataConsts.ConnectionCodeSet)
                {
                    matrix.SetErrorLevel(rowConnectionCode, colConnectionCode,
                        projectProperties.DM_ErrorLevelsForConnections(rowConnectionCode, colConnectionCode));
                }
            }
        }

        /// <summary>
        /// Sets one error level for each value of TErrorKind, reading each level from the project.
        /// </summary>
        private static void UpdateErrorLevels(IProject project, Core.Design.ProjectData projectData)
        {
            var errorReportingOptions = projectData.GetOptions().ErrorReporting;

            foreach (var errorKind in Enum.GetValues(typeof(TErrorKind)).Cast<TErrorKind>())
            {
                errorReportingOptions.SetErrorLevel(errorKind, project.DM_ErrorLevels(errorKind));
            }
        }
        
        /// <summary>
        /// Returns the cached SCH module, or looks it up on first use. Any exception during the
        /// lookup yields null, and because null is not cached the lookup is retried on the next
        /// call.
        /// </summary>
        public static IServerModule GetSchServer()
        {
            try
            {
                return serverModule ?? (serverModule = DXP.GlobalVars.Client.GetServerModuleByName("SCH"));
            }
            catch (Exception)
            {
                // Can be thrown when there is no DXP present, on non-Melnotro platform.
                return null;
            }
        }
        
        /// <summary>
        /// A null project gives an empty list. The count is re-read on each iteration. The index
        /// handed to each variant is its position in the project's list, so skipped null entries
        /// leave gaps: if entry 1 is null, the variants get indexes 0 and 2.
        /// </summary>
        public static List<ProjectVariant> GetProjectVariants(this IProject project)
        {
            if (project == null) return new List<ProjectVariant>();
            
            var projectVariants = new List<ProjectVariant>();
            for (int i = 0; i < project.DM_ProjectVariantCount(); i++)
            {
                using (var projectVariant = new ComWrapperExt<IProjectVariant>(project.DM_ProjectVariants(i), project, takeCOMOwnership: false))
                {
                    if (projectVariant.Value == null) continue;
                    projectVariants.Add(CollectVariationsAndParameters(projectVariant.Value, i));
                }
            }
            return projectVariants;
        }

        /// <summary>
        /// Builds a ProjectVariant from the variant's id, description and index. Each non-null
        /// variation is added unless its unique id is null, empty or whitespace; such a variation
        /// is logged and dropped. Variant-level parameters are appended afterwards.
        /// </summary>
        private static ProjectVariant CollectVariationsAndParameters(IProjectVariant variant, int variantIdx)
        {
            var projectVariant = new ProjectVariant(variant.DM_UniqueId(), variant.DM_Description(), variantIdx);
            for (int i = 0; i < variant.DM_VariationCount(); i++)
            {
                var variation = variant.DM_Variations(i);
                if (variation != null)
                {
                    var physicalDesignator = variation.DM_PhysicalDesignator();
                    var uniqueId = variation.DM_UniqueId();
                    if (string.IsNullOrWhiteSpace(uniqueId))
                    {
                        Logger.Error("Variation {0} ignored as it can't be created without a valid UniqueId.", physicalDesignator);
                        continue;
                    }
                    
                    var variationKind = variation.DM_VariationKind();
                    // Only alternate-part variations carry an alternate part name and library
                    // link. Every other kind gets an empty string and a null link.
                    string alternatePart = variationKind == TVariationKind.eVariationKind_AlternatePart ? variation.DM_AlternatePart() : string.Empty;
                    Project.AlternateLibraryLink alternateLibraryLink = variationKind == TVariationKind.eVariationKind_AlternatePart ? GetVariationAlternateLibraryLink(variation) : null;
                    // A link that is present but fails IsValid turns the variation into NotFitted,
                    // while the part name and link are still stored on it. A null link leaves the
                    // kind as AlternatePart.
                    if (alternateLibraryLink != null && !alternateLibraryLink.IsValid())
                    {
                        variationKind = TVariationKind.eVariationKind_NotFitted;
                    }
                    
                    var projectVariantVariation = new Variation(physicalDesignator, uniqueId, variationKind, alternatePart, alternateLibraryLink);
                    CollectVariationParameters(variation, projectVariantVariation);
                    projectVariant.AddVariation(projectVariantVariation);
                }
            }

            // Names and values are passed on exactly as returned, with no null-to-empty
            // substitution, unlike the project parameters in CollectProjectOptions.
            for (int i = 0; i < variant.DM_ParameterCount(); i++)
            {
                using (var variantParameter = new ComWrapperExt<IParameter>(variant.DM_Parameters(i), variant, takeCOMOwnership: false))
                {
                    if (variantParameter.Value == null) continue;
                    projectVariant.AddParameter(variantParameter.Value.DM_Name(), variantParameter.Value.DM_Value());
                }
            }

            return projectVariant;
        }

        /// <summary>
        /// Returns null when the variation has no alternate library link. Otherwise it copies the
        /// link's thirteen fields, in order, into a new AlternateLibraryLink.
        /// </summary>
        private static Project.AlternateLibraryLink GetVariationAlternateLibraryLink(IComponentVariation componentVariation)
        {
            using (var alternateLib = new ComWrapperExt<IComponentLibraryLink>(componentVariation.DM_AlternateLibraryLink(), componentVariation, takeCOMOwnership: false))
            {
                if (alternateLib.Value == null) return null;
                
                return new Project.AlternateLibraryLink(alternateLib.Value.DM_LibIdentifierKind(),
                                                alternateLib.Value.DM_LibraryIdentifier(),
                                                alternateLib.Value.DM_SymbolReference(),
                                                alternateLib.Value.DM_DesignItemID(),
                                                alternateLib.Value.DM_UseLibraryName(),
                                                alternateLib.Value.DM_SourceLibraryName(),
                                                alternateLib.Value.DM_UseDBTableName(),
                                                alternateLib.Value.DM_DatabaseTableName(),
                                                alternateLib.Value.DM_VaultGUID(),
                                                alternateLib.Value.DM_ItemGUID(),
                                                alternateLib.Value.DM_RevisionGUID(),
                                                alternateLib.Value.DM_Footprint(),
                                                alternateLib.Value.DM_IsSameFootprint());
            }
        }

        /// <summary>
        /// Copies the name and varied value of each non-null parameter variation onto the given
        /// Variation, in index order.
        /// </summary>
        private static void CollectVariationParameters(IComponentVariation componentVariation, Variation variation)
        {
            for (int i = 0; i < componentVariation.DM_VariationCount(); i++)
            {
                var parameterVariation = componentVariation.DM_Variations(i);
                if (parameterVariation != null)
                {
                    variation.AddParameter(parameterVariation.DM_ParameterName(), parameterVariation.DM_VariedValue());
                }
            }
        }

        /// <summary>
        /// Returns null when there is no original project or it returns no class-generation options
        /// for the path. Otherwise it gets or adds the document entry, sets its four
        /// class-generation flags and returns the entry so the caller can mark it further.
        /// </summary>
        private static Project.DocumentOptions CollectDocumentClassGenOptions(string documentPath, ProjectData projectData)
        {
            IDocumentClassGenerationOptions documentClassGenOptions = projectData.Owner.OriginalProject?.DM_DocumentClassGenerationOptions(documentPath);
            if (documentClassGenOptions == null)
            {
                return null;
            }

            using (new ComWrapperExt<IDocumentClassGenerationOptions>(documentClassGenOptions, projectData.Owner.OriginalProject, takeCOMOwnership: false))
            {
                var documentOptions = projectData.GetOptions().GetOrAddDocumentOptions(documentPath, false);
                var classGenerationOptions = documentOptions.ClassGenerationOptions;

                classGenerationOptions.CompClassAutoEnabled = documentClassGenOptions.GetCompClassAutoEnabled();
                classGenerationOptions.CompClassAutoRoomEnabled = documentClassGenOptions.GetCompClassAutoRoomEnabled();
                classGenerationOptions.NetClassAutoScope = documentClassGenOptions.GetNetClassAutoScope();
                classGenerationOptions.GenerateClassCluster = documentClassGenOptions.GetGenerateClassCluster();

                return documentOptions;
            }
        }

        /// <summary>
        /// Reads the project-level class-generation flags, then each logical document's options. If
        /// the project returns no options object, the existing ClassGenOptions, which may be null,
        /// is reassigned unchanged. If options exist but ClassGenOptions is null, a new instance is
        /// created to hold the flags.
        /// </summary>
        private static void CollectProjectClassGenOptions(IProject project, ProjectData projectData)
        {
            Project.ProjectOptions options = projectData.GetOptions();
            ProjectContent.Project.ProjectClassGenOptions classGenOptions = options.ClassGenOptions;
                
            using (var classGenerationOptions = new ComWrapperExt<IProjectClassGenerationOptions>(project.DM_GetProjectClassGenerationOptions(), project, takeCOMOwnership: false))
            {
                IProjectClassGenerationOptions projectClassGenerationOptions = classGenerationOptions.Value;
                if (projectClassGenerationOptions != null)
                {
                    if (classGenOptions == null)
                    {
                        classGenOptions = new ProjectContent.Project.ProjectClassGenOptions();
                    }

                    classGenOptions.CompClassManualEnabled = projectClassGenerationOptions.GetCompClassManualEnabled();
                    classGenOptions.CompClassManualRoomEnabled = projectClassGenerationOptions.GetCompClassManualRoomEnabled();
                    classGenOptions.NetClassAutoBusEnabled = projectClassGenerationOptions.GetNetClassAutoBusEnabled();
                    classGenOptions.NetClassAutoCompEnabled = projectClassGenerationOptions.GetNetClassAutoCompEnabled();
                    classGenOptions.NetClassAutoNamedHarnessEnabled = projectClassGenerationOptions.GetNetClassAutoNamedHarnessEnabled();
                    classGenOptions.NetClassManualEnabled = projectClassGenerationOptions.GetNetClassManualEnabled();
                    classGenOptions.NetClassSeparateForBusSections = projectClassGenerationOptions.GetNetClassSeparateForBusSections();
                }
            }
            
            options.ClassGenOptions = classGenOptions;

            for (int i = 0, n = project.DM_LogicalDocumentCount(); i < n; i++)
            {
                // Unlike the other wrappers in this class, this one leaves takeCOMOwnership at the
                // constructor's default.
                using (var document = new ComWrapperExt<IDocument>(project.DM_LogicalDocuments(i), project))
                {
                    Project.DocumentOptions documentOptions = CollectDocumentClassGenOptions(document.Value.DM_FullPath(), projectData);
                    // A device sheet is marked only when it had class-generation options, because
                    // only then does CollectDocumentClassGenOptions return an entry.
                    if (documentOptions != null && document.Value.DM_IsDeviceSheet())
                    {
                        documentOptions.SetAsDeviceSheet();
                    }
                }
            }
        }

        /// <summary>
        /// Always replaces Owner.Annotations. The data comes from the annotation manager when the
        /// project provides one, and otherwise from a sibling file.
        /// </summary>
        private static void UpdateAnnotationOptions(IProject project, ProjectData projectData)
        {
            var annotationManager = project.DM_GetAnnotationManager();
            if (annotationManager != null)
            {
                // Read data from IAnnotationManager
                using (new ComWrapperExt<IAnnotationManager>(annotationManager, project, takeCOMOwnership: false))
                {
                    var annotationDataContainer = GetAnnotationData(annotationManager);
                    projectData.Owner.Annotations = new Annotations(annotationDataContainer);
                }
            }
            else
            {
                // Read data from Annotation file as IAnnotationManager is not supported by server
                string projectPath = projectData.ProjectFilePath;
                // Only the extension changes, so "Board.PrjPcb" in a folder maps to
                // "Board.Annotation" in the same folder.
                string annotationfile = Path.ChangeExtension(projectPath, ".Annotation");
                projectData.Owner.Annotations = ProjectUtils.ProjectUtils.ReadAnnotationFileData(annotationfile);
            }
        }

        /// <summary>
        /// Reads every designator record and then every sheet number record into a new container,
        /// in index order. Null strings become empty strings, and the locked flag is copied as is.
        /// </summary>
        private static AnnotationDataContainer GetAnnotationData(IAnnotationManager annotationManager)
        {
            var dataContainer = new AnnotationDataContainer();
            
            var designatorRecordCount = annotationManager.GetDesignatorRecordCount();
            for (int i = 0; i < designatorRecordCount; i++)
            {
                var designatorRecord = annotationManager.GetDesignatorRecords(i);
                using (new ComWrapperExt<IDesignatorRecord>(designatorRecord, annotationManager, takeCOMOwnership: false))
                {
                    var designatorRecordAnnotation = new DesignatorAnnotationData
                    {
                        LogicalDesignator = designatorRecord.GetLogicalDesignator() ?? string.Empty,
                        PhysicalDesignator = designatorRecord.GetPhysicalDesignator() ?? string.Empty,
                        HierarchyPathWithPartUniqueIds = designatorRecord.GetUniqueID() ?? string.Empty,
                        PhysicalDesignatorLocked = designatorRecord.GetPhysicalDesignatorLocked(),
                    };
                    dataContainer.DesignatorAnnotations.Add(designatorRecordAnnotation);
                }
            }

            var sheetNumberRecordsCount = annotationManager.GetSheetNumberRecordCount();
            for (int i = 0; i < sheetNumberRecordsCount; i++)
            {
                var sheetNumber = annotationManager.GetSheetNumberRecords(i);
                using (new ComWrapperExt<ISheetNumberRecord>(sheetNumber, annotationManager, takeCOMOwnership: false))
                {
                    var sheetNumberRecordAnnotation = new SheetNumberAnnotationData
                    {
                        SchematicFileName = sheetNumber.GetDocumentName() ?? string.Empty,
                        SheetNumber = sheetNumber.GetSheetNumber() ?? string.Empty,
                        HierarchyPathWithPartUniqueIds = sheetNumber.GetUniqueIDPath() ?? string.Empty,
                    };
                    dataContainer.SheetNumberAnnotations.Add(sheetNumberRecordAnnotation);
                }
            }
            
            return dataContainer;
        }
        
        /// <summary>
        /// Combines the system's common (shared) Documents folder with a "Melnotro" subfolder. The
        /// path is built only; the folder's existence is not checked.
        /// </summary>
        public static string GetMelnotroFolderPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), "Melnotro");
        }

        /// <summary>
        /// On the first call it reads the "FullBuild" preference. It falls back to the resolver's
        /// "Application_BuildNumber" only when that preference is null or empty. Once a non-null
        /// value is cached, later calls return it without using their resolver.
        /// </summary>
        public static string GetApplicationBuildNumber(ProjectSpecialStringResolver resolver)
        {
            if (applicationBuildNumber == null)
            {
                var prefFolderFileReader = new PrefFolderFileReader();
                applicationBuildNumber = prefFolderFileReader.GetPreference(PrefFolderFileSection.ePreferenceLocation, "FullBuild");
                if (string.IsNullOrEmpty(applicationBuildNumber) && resolver.TryGet("Application_BuildNumber", out string value))
                {
                    applicationBuildNumber = value;
                }
            }
            
            return applicationBuildNumber;
        }

        /// <summary>
        /// Off the main thread, or without a VCS manager or a revision string, the result is an
        /// empty string.
        /// </summary>
        public static string GetVcsRevisionString(string fileName)
        {
            if (Base.Utils.SynchronizationContext.Instance.IsMainThread())
            {
                return VCS.GlobalVars.VcsManager?.GetVcsRevisionStringForDocument(fileName) ?? string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// On the main thread it tries three sources in order: the VCS manager's revision string,
        /// then the resolver value for parameterName, then the literal "Not in version control".
        /// Off the main thread it always returns an empty string.
        /// </summary>
        public static string GetVcsRevisionStringExt(string parameterName, ProjectSpecialStringResolver resolver, string fileName)
        {
            if (Base.Utils.SynchronizationContext.Instance.IsMainThread())
            {
                var vcsMgr = VCS.GlobalVars.VcsManager;
                if (vcsMgr != null && vcsMgr.TryToGetVcsRevisionStringForDocument(fileName, out var text))
                {
                    return text;
                }
                
                if (!string.IsNullOrEmpty(parameterName) &&
                    resolver.TryGet(parameterName, out string value))
                {
                    return value;
                }

                return "Not in version control";
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the resolver's value for the name. When the name is empty or unresolved, it
        /// returns the name followed by " not interpreted": "X" gives "X not interpreted" and null
        /// gives " not interpreted".
        /// </summary>
        public static string GetEDMSpecialStringValue(string parameterName, ProjectSpecialStringResolver resolver)
        {
            if (!string.IsNullOrEmpty(parameterName) &&
                resolver.TryGet(parameterName, value: out string value))
            {
                return value;
            }

            return $"{parameterName} not interpreted";
        }
    }
}
