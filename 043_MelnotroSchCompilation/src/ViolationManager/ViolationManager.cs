/*
 * Collects compiler violations in a list guarded by syncObj and publishes them to the workspace.
 * PopulateMessagesManager sends each violation above level CL_NONE to the messages manager, with
 * cross-probe sub-items and a suppress command. PopulateSchematicObjectsErrorFields marks error
 * fields on the active schematic document's objects. Both work on a snapshot from CreateCopy,
 * taken under the same lock that guards adding, clearing and sorting. Error levels for new
 * violations come from the project's error-reporting options and ERC connection matrix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.Interfaces.WorkspaceManager;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Compilation.Adapters;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Compilation.Compiler;
using Melnotro.Sch.Compilation.Model;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Interfaces.Compilation;
using Melnotro.Sch.Interfaces.Design;
using Melnotro.Sch.Interfaces.Verification;
using Melnotro.Sch.SignalCreator.Model;
using DXP;
using RT_ClientServerInterface;
using TErrorLevel = RT_ClientServerInterface.TErrorLevel;
using IMessagesManager = RT_ClientServerInterface.IDXPMessagesManager;
using RT_Workspace;
using Consts = RT_Workspace.Consts;
using UDMUtils = Melnotro.Sch.Compilation.AdaptersUtils.UDMUtils;

namespace Melnotro.Sch.Compilation.ViolationManager
{
    public class ViolationManager : IViolationManager
    {
        /// <summary>
        /// Changes to the list take syncObj; GetViolations hands out this live list, not a copy.
        /// </summary>
        private List<IViolation> Violations { get; } = new List<IViolation>();

        /// <summary>
        /// Orders the most severe level first, then unsuppressed before suppressed, then by detail
        /// text; null violations sort before all others.
        /// </summary>
        private class ViolationComparer : IComparer<IViolation>
        {
            public int Compare(IViolation x, IViolation y)
            {
                if (x is null)
                {
                    return y is null ? 0 : -1;
                }

                if (y is null)
                {
                    return 1;
                }

                // The reversed subtraction puts the higher level first: if x has level 3 and y
                // level 1, the result is -2 and x sorts ahead of y.
                var errorLevelCompare = y.DM_ErrorLevel() - x.DM_ErrorLevel();
                if (errorLevelCompare != 0)
                {
                    return errorLevelCompare;
                }

                var xSuppressed = x.DM_IsSuppressed();
                if (xSuppressed != y.DM_IsSuppressed())
                {
                    // At equal level a suppressed x sorts after an unsuppressed y, and the
                    // reverse.
                    return xSuppressed ? 1 : -1;
                }

                return AlphaNumericComparatorFast.Instance.Compare(x.DM_DetailString(), y.DM_DetailString());
            }
        }

        private static readonly ViolationComparer Comparer = new ViolationComparer();
        private readonly ProjectAdapter project;
        private readonly ObjectsOccurrencesCollector objectsCollector;
        private readonly object syncObj = new object();

        public ViolationManager(ProjectAdapter project, ObjectsOccurrencesCollector objectsCollector)
        {
            this.project = project;
            this.objectsCollector = objectsCollector;
        }

        public void AddViolation(IViolation violation)
        {
            lock (syncObj)
            {
                Violations.Add(violation);
            }
        }

        /// <summary>
        /// Callers see later additions to the list; the populate methods iterate a CreateCopy
        /// snapshot instead.
        /// </summary>
        public IReadOnlyList<IViolation> GetViolations()
        {
            return Violations;
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException for an index outside the list.
        /// </summary>
        public IViolation GetViolation(int index)
        {
            return Violations[index];
        }

        public void ClearViolations()
        {
            lock (syncObj)
            {
                Violations.Clear();
            }
        }

        public void Sort()
        {
            lock (syncObj)
            {
                Violations.Sort(Comparer);
            }
        }

        /// <summary>
        /// The snapshot is taken under the lock so the populate methods can iterate it while other
        /// threads keep adding.
        /// </summary>
        private List<IViolation> CreateCopy()
        {
            lock (syncObj)
            {
                return Violations.ToList();
            }
        }

        /// <summary>
        /// Builds the prefix, text, icon and callbacks for one violation and adds one message.
        /// Suppressed violations are dropped unless the project reports them, and only unsuppressed
        /// ones get the "Sch:PlaceNoERC" suppress command.
        /// </summary>
        private void SendViolationToMessageManager(IViolation violation, IMessagesManager msgManager)
        {
            string prefix;
            string message;
            int imageIndex;
            string callbackExecuteCommand = string.Empty;
            string callbackExecuteCommandParam = string.Empty;

            if (violation.DM_IsSuppressed())
            {
                if (!project.GetReportSuppressedErrorsInMessages())
                {
                    return;
                }

                // The level text comes from a table indexed by the violation's error level, the
                // same lookup the unsuppressed branch uses.
                prefix = "[Suppressed " + Consts.cErrorLevelStrings[violation.DM_ErrorLevel()] + "]";
                message = violation.DM_DetailString() + " (Suppressed)";
                imageIndex = 259;
            }
            else
            {
                prefix = "[" + Consts.cErrorLevelStrings[violation.DM_ErrorLevel()] + "]";
                message = violation.DM_DetailString();
                imageIndex = Melnotro.Edp.Interfaces.WorkspaceManager.Consts.cErrorLevelMarkerImages[violation.DM_ErrorLevel()];
                callbackExecuteCommand = "Sch:PlaceNoERC";
                callbackExecuteCommandParam = SetParametersToSuppressViolation(violation);
            }

            AdMessageItemDetails messageDetail = null;
            string callbackParameters;

            // With related objects, the message gets a detail tree: one sub-item for the violation
            // and, under it, one child per related object whose callback cross-probes to that
            // object.
            if (violation.DM_RelatedObjectCount() > 0)
            {
                messageDetail = new AdMessageItemDetails();
                var mainSubItem = new AdMessageSubItem(violation.DM_DetailString(), violation.DM_ImageIndex(),
                    string.Empty, string.Empty);
                messageDetail.RootItem.AddSubItem(mainSubItem);

                foreach (var relatedObject in
                    UDMUtils.GetObjects(violation.DM_RelatedObjectCount(), violation.DM_RelatedObjects))
                {
                    // Documents probe by project and document path, nets by the schematic file of
                    // their signal's source object, verification text objects by their primary
                    // cross-probe string, and anything else by its sch handle and owner document.
                    if (relatedObject is IDocument relatedDocument)
                    {
                        mainSubItem.AddSubItem(relatedObject.DM_LongDescriptorString(),
                            relatedObject.DM_ImageIndex(),
                            "WorkspaceManager:View",
                            $"CrossProbeNotifySCHDoc=doc|ProjectPath={project.ProjectData.ProjectFilePath}|DocumentPath={relatedDocument.DM_FullPath()}");
                    }
                    else if (relatedObject is NetBaseAdapter net)
                    {
                        // SourceObject may be null, in which case fullPath is null and is passed
                        // on as such.
                        var fullPath = net.Signal.FullNameInfo.SourceObject?.GetSchematicFilePath();
                        var fileName = Melnotro.Sch.Base.Utils.PathHelper.GetFileName(fullPath);

                        mainSubItem.AddSubItem(net.DM_LongDescriptorString(),
                            net.DM_ImageIndex(),
                            "WorkspaceManager:View",
                            $"CrossProbeNotifySCH={net.DM_FullCrossProbeString()}" +
                            $"|SchHandle={net.DM_SchHandle()}" +
                            $"|Kind=ERCObject" +
                            $"|TargetFilename={fileName}" +
                            $"|FullDocumentPath={fullPath}");
                    }
                    else if (relatedObject.DM_ObjectKind() == TWorkspaceObjectId.VerificationViolationText)
                    {
                        mainSubItem.AddSubItem(relatedObject.DM_LongDescriptorString(),
                            relatedObject.DM_ImageIndex(),
                            "WorkspaceManager:View",
                            $"CrossProbeNotifyTextFile=doc|{relatedObject.DM_PrimaryCrossProbeString()}");
                    }
                    else
                    {
                        mainSubItem.AddSubItem(relatedObject.DM_LongDescriptorString(),
                            relatedObject.DM_ImageIndex(),
                            "WorkspaceManager:View",
                            $"CrossProbeNotifySCH={relatedObject.DM_FullCrossProbeString()}" +
                            $"|SchHandle={relatedObject.DM_SchHandle()}" +
                            $"|Kind=ERCObject" +
                            $"|TargetFilename={relatedObject.DM_OwnerDocumentName()}" +
                            $"|FullDocumentPath={relatedObject.DM_OwnerDocumentFullPath()}");
                    }
                }

                // The message's own callback reuses the first related object's parameters, so
                // activating the message probes to that object.
                callbackParameters = mainSubItem.GetItem(0).GetCallBackParameters();
            }
            else
            {
                // Without related objects the message carries only an empty ShowError parameter.
                callbackParameters = "ShowError=";
            }

            msgManager.AddMessage2(prefix, message, "Compiler", violation.DM_OwnerDocumentName(),
                "WorkspaceManager:View", callbackParameters, imageIndex, false, callbackExecuteCommand,
                callbackExecuteCommandParam, messageDetail);
        }

        /// <summary>
        /// Wraps a schematic-side violation in a ViolationAdapter with a fresh Layer3Id and the
        /// document found by its path. Each affected object becomes a violation item through a
        /// resolver tied to the violation's error kind, and the result is stored through the locked
        /// AddViolation.
        /// </summary>
        public void AddViolation(ISchViolation violation)
        {
            var violationAdapter = new ViolationAdapter(Layer3Id.Create(),
                project.GetDocumentByPath(violation.DocumentPath()), project.ViolationManager,
                violation.ErrorKind, violation.ErrorLevel, violation.Description(), violation.Code1,
                violation.Code2, violation.IsSuppressed);
            var objectsResolver = new ObjectsResolver(project, objectsCollector, violation.ErrorKind);

            foreach (var affectedObject in violation.AffectedObjects)
            {
                var violationItem = ViolationItemFactory.Create(affectedObject, objectsResolver);
                violationAdapter.AddViolationItem(violationItem);
            }

            AddViolation(violationAdapter);
        }

        public void ClearMessagesManager()
        {
            // Without a registered workspace there is no messages manager to clear.
            var workspace = IoCProvider.ResolveOptional<IWorkspace>();
            if (workspace == null)
            {
                return;
            }

            // The using declaration disposes the COM wrapper when the method ends.
            using var comWrapper = new ComWrapperExt<IMessagesManager>(workspace.DM_MessagesManager(), workspace);
            comWrapper.Value.ClearMessages();
        }

        //
        // Return value: number of violatons reported in Message Manager
        //
        public int PopulateMessagesManager(bool showMessagePanel)
        {
            // Returns 0 without a workspace, reporting nothing.
            var workspace = IoCProvider.ResolveOptional<IWorkspace>();
            if (workspace == null)
            {
                return 0;
            }

            var numViolationsReported = 0;
            using (var comWrapper = new ComWrapperExt<IMessagesManager>(workspace.DM_MessagesManager(), workspace))
            {
                // BeginUpdate is paired with EndUpdate in the finally block, so the messages
                // manager leaves update mode even if sending a message throws.
                comWrapper.Value.BeginUpdate();
                try
                {
                    // Existing messages are cleared first, so each call replaces the previous
                    // report rather than adding to it.
                    comWrapper.Value.ClearMessages();

                    var violationsCopy = CreateCopy();
                    var numErrors = 0;
                    // Violations at level CL_NONE are neither sent nor counted.
                    foreach (var violation in violationsCopy.Where(v => v.DM_ErrorLevel() != TErrorLevel.CL_NONE))
                    {
                        SendViolationToMessageManager(violation, comWrapper.Value);
                        // Counted even when SendViolationToMessageManager skipped a suppressed
                        // violation because the project does not report suppressed errors.
                        numViolationsReported++;
                        // Only unsuppressed errors and fatals count toward numErrors, so warnings
                        // and suppressed errors still allow the success message.
                        if (!violation.DM_IsSuppressed())
                        {
                            if (violation.DM_ErrorLevel() == TErrorLevel.CL_ERROR ||
                                violation.DM_ErrorLevel() == TErrorLevel.CL_FATAL)
                            {
                                numErrors++;
                            }
                        }
                    }

                    if (numErrors == 0)
                    {
                        // Example: two warnings and one suppressed error give numErrors 0, so this
                        // success line follows the violation messages and the method returns 3.
                        comWrapper.Value.AddMessage("[Info]", "Compile successful, no errors found.", "Compiler",
                            PathHelper.GetFileName(project.ProjectData.ProjectFilePath), null, null,
                            Consts.cImageIndex_ErrorLevels[TErrorLevel.CL_NONE], false, null,
                            null);
                    }
                    else if (showMessagePanel)
                    {
                        // The message panel opens only when there are errors and the caller asked
                        // for it.
                        var wo = IoCProvider.ResolveOptional<IWorkspace>();
                        wo?.DM_ShowMessageView();
                    }
                }
                finally
                {
                    comWrapper.Value.EndUpdate();
                }
            }

            return numViolationsReported;
        }

        private string GetCurrentDocumentHandle()
        {
            // Only a DynamicCompilerChangesWatcher supplies the active document; any other
            // resolved implementation yields an empty handle.
            if (IoCProvider.Resolve<ISchDynamicCompilatorExt>() is DynamicCompilerChangesWatcher dynamicCompilerChangesWatcher)
            {
                var currentDocPath = dynamicCompilerChangesWatcher.GetActiveDocument();
                // Null when the active document is not part of this project; the caller treats
                // null and empty alike.
                return project.GetDocumentByPath(currentDocPath)?.DM_DocumentID();
            }

            return string.Empty;
        }

        //
        // Return value: number of object error entries on the active document
        //
        public int PopulateSchematicObjectsErrorFields()
        {
            // With no active document handle or no original project, nothing is cleared or updated
            // and 0 is returned.
            var documentHandle = GetCurrentDocumentHandle();
            if (string.IsNullOrEmpty(documentHandle))
            {
                return 0;
            }

            var projectItem = project.ProjectData.Owner.OriginalProject;
            if (projectItem == null)
            {
                return 0;
            }

            var violationsCopy = CreateCopy();
            var objectsInfo =
                new List<Tuple<string, TErrorKind, TErrorLevel, bool>>();
            // Skips violations at level CL_NONE and those of kind ERROR_UNKNOWN_ERROK_KIND.
            foreach (var violation in violationsCopy.Where(v => v.DM_ErrorLevel() != TErrorLevel.CL_NONE &&
                                                                v.DM_ErrorKind() !=
                                                                TErrorKind.ERROR_UNKNOWN_ERROK_KIND))
            {
                foreach (var relatedObject in
                    UDMUtils.GetObjects(violation.DM_RelatedObjectCount(), violation.DM_RelatedObjects))
                {
                    var schHandle = relatedObject.DM_SchHandle();
                    if (string.IsNullOrEmpty(schHandle))
                    {
                        continue;
                    }

                    // Only objects whose sch handle begins with the active document's id, ignoring
                    // case, are kept.
                    if (!schHandle.StartsWith(documentHandle, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    // Adds one entry per matching related object, so a violation touching three
                    // objects on the document adds three entries.
                    objectsInfo.Add(new Tuple<string, TErrorKind, TErrorLevel, bool>(schHandle,
                        violation.DM_ErrorKind(),
                        violation.DM_ErrorLevel(), violation.DM_IsSuppressed()));
                }
            }

            // Entries are gathered before clearing, so the old fields are removed only once the
            // new set is ready. The clear runs even when no entry was found, which removes earlier
            // marks from the document.
            projectItem.DM_ClearSchematicObjectsErrorFields(documentHandle);

            foreach (var objectInfo in objectsInfo)
            {
                projectItem.DM_UpdateSchObjectErrorFields(objectInfo.Item1, objectInfo.Item2, objectInfo.Item3,
                    objectInfo.Item4);
            }

            // Counts entries, not distinct violations.
            return objectsInfo.Count;
        }

        public TErrorLevel GetErrorLevelByErrorKind(TErrorKind errorKind)
        {
            // Reads the project's options on each call rather than keeping a copy.
            var data = project.ProjectData.GetOptions();
            var errorReporting = data.ErrorReporting;
            return errorReporting.GetErrorLevelByErrorKind(errorKind);
        }

        /// <summary>
        /// The level comes from the project's ERC connection matrix for the given pair of codes.
        /// </summary>
        public TErrorLevel GetErrorLevelByConnectionCode(TConnectionCode code1, TConnectionCode code2)
        {
            var data = project.ProjectData.GetOptions();
            var ercMatrix = data.ERCConnectionMatrix;
            return ercMatrix.ErrorLevel(code1, code2);
        }

        /// <summary>
        /// Starts with defaults for every parameter. It then fills ConnectionPairsToSuppress for
        /// the three net-name and connection-code kinds, or ErrorKindSetToSuppress with the kind's
        /// string for every other kind. The list's string form becomes the suppress command's
        /// parameter.
        /// </summary>
        private string SetParametersToSuppressViolation(IViolation violation)
        {
            var violationParams = new ParameterList();
            violationParams.AddParameter("Source", "Violation");
            violationParams.AddParameter("ShowError", "");
            violationParams.AddParameter("SuppressAll", "False");

            violationParams.AddParameter("ConnectionPairsToSuppress", "");
            violationParams.AddParameter("ErrorKindSetToSuppress", "");

            TConnectionCode connectionCode1;
            TConnectionCode connectionCode2;
            var errorKind = violation.DM_ErrorKind();
            switch (errorKind)
            {
                case TErrorKind.MULTIPLE_NET_NAMES:
                    // Multiple net names are suppressed through the allowed-allowed connection
                    // pair rather than by error kind.
                    connectionCode1 = TConnectionCode.CONNECTION_ALLOWED;
                    connectionCode2 = TConnectionCode.CONNECTION_ALLOWED;
                    violationParams.AddOrReplaceParameter("ConnectionPairsToSuppress",
                        StringFromConnectionPair(connectionCode1, connectionCode2));
                    break;

                case TErrorKind.MULTIPLE_NET_NAMES_ON_NET:
                    // Both codes are the violation's first code, giving a pair made of the same
                    // code twice.
                    connectionCode1 = GetMultipleSameConnectionCodeOnNet(violation);
                    connectionCode2 = connectionCode1;
                    violationParams.AddOrReplaceParameter("ConnectionPairsToSuppress",
                        StringFromConnectionPair(connectionCode1, connectionCode2));
                    break;

                case TErrorKind.NETS_WITH_DIFFERENT_CONNECTION_CODES:
                    connectionCode1 = GetDifferentConnectionCodesOnNetCode1(violation);
                    connectionCode2 = GetDifferentConnectionCodesOnNetCode2(violation);
                    violationParams.AddOrReplaceParameter("ConnectionPairsToSuppress",
                        StringFromConnectionPair(connectionCode1, connectionCode2));
                    break;

                default:
                    violationParams.AddOrReplaceParameter("ErrorKindSetToSuppress",
                        Consts.cErrorKindStrings[violation.DM_ErrorKind()]);
                    break;
            }

            return violationParams.ToString();
        }

        private TConnectionCode GetMultipleSameConnectionCodeOnNet(IViolation violation)
        {
            return violation.DM_ConnectionCode1();
        }

        private TConnectionCode GetDifferentConnectionCodesOnNetCode1(IViolation violation)
        {
            return violation.DM_ConnectionCode1();
        }

        private TConnectionCode GetDifferentConnectionCodesOnNetCode2(IViolation violation)
        {
            return violation.DM_ConnectionCode2();
        }

        /// <summary>
        /// Joins the two codes' short strings with an underscore, first code first.
        /// </summary>
        private string StringFromConnectionPair(TConnectionCode code1, TConnectionCode code2)
        {
            return
                $"{Consts.cConnectionCodeShortStrings[code1]}_{Consts.cConnectionCodeShortStrings[code2]}";
        }

        /// <summary>
        /// The active document changed, so its error fields are rebuilt; the returned entry count
        /// is not needed here.
        /// </summary>
        public void CurrentDocumentChanged()
        {
            PopulateSchematicObjectsErrorFields();
        }
    }
}
