/*
 * Turns values of schematic, routing, parameter and vault enums into display text using switch
 * statements. EnumExtensions adds two DisplayValue extension methods, chosen by the receiver's
 * enum type, that return null for any value not listed. SchematicUtils has two plain static
 * methods: one renders a quarter-turn rotation and throws on anything else, and the other gives a
 * plural label per object kind or an empty string. VaultItemRevisionStatusUtils adds one extension
 * that returns status text or an empty string. None of the methods keeps state between calls.
 */
using System;
using EdpParameterManagerInterface;
using Rt_Schematic;
using TObjectId = Rt_Schematic.TObjectId;
using Pcbtypes;
using RT_PCB;
using RT_Workspace;
using GeometryWithFiltering;

namespace Melnotro.Edp.Interfaces
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Maps each listed parameter kind to a fixed name, usually the kind's own name. Some names
        /// differ: eSystemParameter_DocFullPath gives "DocumentFullPathAndName" and
        /// eSystemParameter_SheetCount gives "SheetTotal". Unlisted kinds return null, so a caller
        /// that uses the result without checking it gets a NullReferenceException.
        /// </summary>
        public static string DisplayValue(this TSystemParameterKind parameterKind)
        {
            switch (parameterKind)
            {
                // This is the only result containing a space; every other result here is a single
                // token.
                case TSystemParameterKind.eSystemParameter_UserDefined:
                    return "User defined";
                case TSystemParameterKind.eSystemParameter_CurrentTime:
                    return "CurrentTime";
                case TSystemParameterKind.eSystemParameter_CurrentDate:
                    return "CurrentDate";
                case TSystemParameterKind.eSystemParameter_Time:
                    return "Time";
                case TSystemParameterKind.eSystemParameter_Date:
                    return "Date";
                case TSystemParameterKind.eSystemParameter_DocFullPath:
                    return "DocumentFullPathAndName";
                case TSystemParameterKind.eSystemParameter_DocName:
                    return "DocumentName";
                case TSystemParameterKind.eSystemParameter_ModifiedDate:
                    return "ModifiedDate";
                case TSystemParameterKind.eSystemParameter_ApprovedBy:
                    return "ApprovedBy";
                case TSystemParameterKind.eSystemParameter_CheckedBy:
                    return "CheckedBy";
                case TSystemParameterKind.eSystemParameter_Author:
                    return "Author";
                case TSystemParameterKind.eSystemParameter_CompanyName:
                    return "CompanyName";
                case TSystemParameterKind.eSystemParameter_DrawnBy:
                    return "DrawnBy";
                case TSystemParameterKind.eSystemParameter_Engineer:
                    return "Engineer";
                case TSystemParameterKind.eSystemParameter_Organization:
                    return "Organization";
                case TSystemParameterKind.eSystemParameter_Address1:
                    return "Address1";
                case TSystemParameterKind.eSystemParameter_Address2:
                    return "Address2";
                case TSystemParameterKind.eSystemParameter_Address3:
                    return "Address3";
                case TSystemParameterKind.eSystemParameter_Address4:
                    return "Address4";
                case TSystemParameterKind.eSystemParameter_Title:
                    return "Title";
                case TSystemParameterKind.eSystemParameter_DocNum:
                    return "DocumentNumber";
                case TSystemParameterKind.eSystemParameter_Revision:
                    return "Revision";
                case TSystemParameterKind.eSystemParameter_SheetNum:
                    return "SheetNumber";
                case TSystemParameterKind.eSystemParameter_SheetCount:
                    return "SheetTotal";
                case TSystemParameterKind.eSystemParameter_Rule:
                    return "Rule";
                case TSystemParameterKind.eSystemParameter_ImagePath:
                    return "ImagePath";
                // The text does not follow the member name here: ConfigurableComponent yields
                // ConfigurationParameters, and Configuratorname yields ConfiguratorName with a
                // capital N.
                case TSystemParameterKind.eSystemParameter_ConfigurableComponent:
                    return "ConfigurationParameters";
                case TSystemParameterKind.eSystemParameter_Configuratorname:
                    return "ConfiguratorName";
                // Both version-control kinds share the VersionControl_ prefix; the project-folder
                // kind further down inserts ProjFolder, giving VersionControl_ProjFolderRevNumber.
                case TSystemParameterKind.eSystemParameter_VcsRevision:
                    return "VersionControl_RevNumber";
                case TSystemParameterKind.eSystemParameter_IsUserConfigurable:
                    return "IsUserConfigurable";
                case TSystemParameterKind.eSystemParameter_ProjectName:
                    return "ProjectName";
                case TSystemParameterKind.eSystemParameter_Application_BuildNumber:
                    return "Application_BuildNumber";
                case TSystemParameterKind.eSystemParameter_PrjFolderVcsRevision:
                    return "VersionControl_ProjFolderRevNumber";
                // Handles any number cast to the enum that matches none of the cases above; such
                // values give null rather than an exception.
                default:
                    return null;
            }
        }

        /// <summary>
        /// The three gap modes map to Min, Preferred and Max; anything else returns null, the same
        /// convention as the parameter overload.
        /// </summary>
        public static string DisplayValue(this TRoutingDiffPairGapMode gapMode)
        {
            switch (gapMode)
            {
                case TRoutingDiffPairGapMode.eRoutingDiffPairGap_Min:
                    return "Min";
                case TRoutingDiffPairGapMode.eRoutingDiffPairGap_Preferred:
                    return "Preferred";                
                case TRoutingDiffPairGapMode.eRoutingDiffPairGap_Max:
                    return "Max";
                default:
                    return null;
            }
        }
    }

    public static class SchematicUtils
    {
        /// <summary>
        /// Not an extension method, so it is called as SchematicUtils.RotationBy90ToString(value).
        /// Unlike the other helpers, a value outside the four cases throws ApplicationException
        /// instead of returning a fallback.
        /// </summary>
        public static string RotationBy90ToString(TRotationBy90 value)
        {
            switch (value)
            {
                case TRotationBy90.eRotate0:
                    return "0 Degrees";
                case TRotationBy90.eRotate90:
                    return "90 Degrees";
                case TRotationBy90.eRotate180:
                    return "180 Degrees";
                case TRotationBy90.eRotate270:
                    return "270 Degrees";
                default:
                    throw new ApplicationException("Unsupported rotation value");
            }
        }

        /// <summary>
        /// The using alias fixes TObjectId to the Rt_Schematic enum, so these cases compare against
        /// that type. The mapping is not one-to-one: eLine and ePolyline both give "Lines", so a
        /// label cannot be turned back into a single TObjectId.
        /// </summary>
        public static string TObjectIdToIdentifierString(TObjectId objectId)
        {
            switch (objectId)
            {
                case TObjectId.eNote: return "Notes";
                case TObjectId.eProbe: return "Probes";
                case TObjectId.eRectangle: return "Rectangles";
                case TObjectId.eLine: return "Lines";
                case TObjectId.eConnectionLine: return "Connection Lines";
                case TObjectId.eBusEntry: return "Bus Entries";
                case TObjectId.eArc: return "Arcs";
                case TObjectId.eEllipticalArc: return "Elliptical Arcs";
                case TObjectId.eRoundRectangle: return "Round Rectangles";
                case TObjectId.eImage: return "Images";
                case TObjectId.ePie: return "Pies";	
                case TObjectId.eTextFrame: return "Text Frames";
                case TObjectId.eRichTextDocument: return "Rich Text Documents";
                case TObjectId.eEllipse: return "Ellipses";
                case TObjectId.eJunction: return "Junctions";
                case TObjectId.ePolygon: return "Polygons";
                case TObjectId.ePolyline: return "Lines";
                case TObjectId.eWire: return "Wires";
                case TObjectId.eBus: return "Buses";
                case TObjectId.eBezier: return "Beziers";
                // Several labels differ from the member name: eLabel gives Text Strings,
                // eSchComponent gives Parts, eTaskHolder gives Process Containers and
                // eCrossSheetConnector gives Off Sheet Connectors.
                case TObjectId.eLabel: return "Text Strings";
                case TObjectId.eHyperlink: return "Hyperlinks";
                case TObjectId.eNetLabel: return "Net Labels";
                case TObjectId.eDesignator: return "Designators";
                case TObjectId.eSchComponent: return "Parts";
                case TObjectId.eParameter: return "Parameters";
                case TObjectId.eParameterSet: return "Parameter Sets";
                case TObjectId.eParameterList: return "Parameter Lists";
                case TObjectId.eSheetName: return "Sheet Names";
                case TObjectId.eSheetFileName: return "Sheet File Names";
                case TObjectId.eSheet: return "Sheets";
                case TObjectId.eSchLib: return "Libraries";
                case TObjectId.eSymbol: return "IEEE Symbols";
                case TObjectId.eNoERC: return "No ERCs";
                case TObjectId.eErrorMarker: return "Error Markers";
                case TObjectId.ePin: return "Pins";
                case TObjectId.ePort: return "Ports";
                case TObjectId.ePowerObject: return "Power Objects";
                case TObjectId.eSheetEntry: return "Sheet Entries";
                case TObjectId.eSheetSymbol: return "Sheet Symbols";
                case TObjectId.eTemplate: return "Templates";
                case TObjectId.eTaskHolder: return "Process Containers";
                // These four labels are joined words with no spaces between them, unlike most
                // others in the list.
                case TObjectId.eMapDefiner: return "MapDefiners";
                case TObjectId.eImplementationMap: return "ImplementationMaps";
                case TObjectId.eImplementation: return "Implementations";
                case TObjectId.eImplementationsList: return "ImplementationsLists";
                case TObjectId.eCrossSheetConnector: return "Off Sheet Connectors";
                case TObjectId.eCompileMask: return "Compile Masks";
                case TObjectId.eOpenBusComponent: return "OpenBus Components";
                case TObjectId.eOpenBusLink: return "OpenBus Links";
                case TObjectId.eOpenBusDesignator: return "OpenBus Designators";
                case TObjectId.eHarnessConnector: return "Harness Connectors";
                case TObjectId.eHarnessEntry: return "Harness Entries";
                case TObjectId.eHarnessConnectorType: return "Harness Connector Types";
                case TObjectId.eSignalHarness: return "Signal Harnesses";
                case TObjectId.eOpenBusPort: return "OpenBus Ports";
                case TObjectId.eHighLevelCodeSymbol: return "Code Symbols";
                case TObjectId.eHighLevelCodeEntry: return "Code Entries";
                case TObjectId.eOpenBusPinGroup: return "OpenBus Pin Groups";
                case TObjectId.eBlanket: return "Blankets";
                case TObjectId.eRTFLink: return "RTF Document Links";
                case TObjectId.eFSMState: return "FSM States";
                case TObjectId.eFSMTransition: return "FSM Transitions";
                case TObjectId.eCommentThread: return "Comment Threads";
                case TObjectId.eCommentThreadNote: return "Comment Thread Notes";
                case TObjectId.eFSMNote: return "FSM Notes";
                // Unmapped kinds give String.Empty rather than null, so the result can be used
                // directly, but a missing mapping cannot be told apart from an empty label.
                default:
                    return String.Empty;
            }
        }
    }

    public static class VaultItemRevisionStatusUtils
    {
        /// <summary>
        /// Extension on VaultItemRevisionStatus. Unapplicable is shown as "Not applicable", and any
        /// unlisted value gives String.Empty.
        /// </summary>
        public static string RevisionStatusToString(this VaultItemRevisionStatus vaultItemRevisionStatus)
        {
            switch (vaultItemRevisionStatus)
            {
                case VaultItemRevisionStatus.UpToDate:
                    return "Up to date";
                case VaultItemRevisionStatus.OutOfDate:
                    return "Out of date";
                case VaultItemRevisionStatus.Unknown:
                    return "Unknown";
                case VaultItemRevisionStatus.Unapplicable:
                    return "Not applicable";
                default:
                    return String.Empty;
            }
        }
    }
}
