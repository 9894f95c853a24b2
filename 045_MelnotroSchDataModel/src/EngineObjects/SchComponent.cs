/*
 * Implements the engine-side schematic component: a wrapper around a SchDataComponent that owns
 * the designator, comment and sheet-file-name field objects and passes most state getters and
 * setters through to the data object. Part and display-mode counts live on the data object, where
 * part id 0 is never a selectable part and objects tagged with part 0 survive part filtering, and
 * child primitives carry an owner part and mode so that adding, deleting, purging and copying can
 * renumber or filter them. Implementations, parameters and pins are found by iterating direct
 * children, while library, database and vault links drive updating from the library, replacement
 * through component search and variant components. Import and export hooks convert between the 1.0
 * and 2.0 file layouts and the in-memory one, and the release region prepares vault items and
 * revisions for a symbol kept in a schematic library.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Melnotro.DotNetSupport;
using Melnotro.Dxp.Classes.ClientServerTypes;
using Melnotro.Dxp.Interfaces;
using Melnotro.Edp.Classes.Utils;
using Melnotro.Edp.Interfaces;
using Melnotro.GenericComponents.Contracts.Filters;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.EngineObjects.VirtualParameters;
using Melnotro.Sch.DataModel.Extensions;
using Melnotro.Sch.DataModel.Iterator;
using Melnotro.Sch.DataModel.Iterator.Filters;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Objects.Extensions;
using Melnotro.Sch.DataModel.Preferences;
using Melnotro.Sch.DataModel.Utils;
using Basic;
using EDMS_BatchRelease;
using RT_ClientServerInterface;
using RT_ComponentSearch;
using RT_Library;
using RT_SafeInterfaceList;
using RT_SchDataModel;
using rt_basic;
using Rt_EDesignData;
using Rt_EDMS;
using RT_IntegratedLibrary;
using RT_LibraryInterface;
using Rt_Schematic;
using RT_SchLib;
using RT_SupplierManager;
using RT_Workspace;
using SCHInterfaces;
using SCHInterfaces.EventData.Helpers;
using ClientUtils = Melnotro.Sch.Base.Utils.ClientUtils;
using Consts = RT_Workspace.Consts;
using BoundingRectangle = Melnotro.Sch.DataModel.EngineObjects.Utils.BoundingRectangle;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public partial class SchComponent : SchParametrizedGroup, ISch_Component, ISch_ParametrizedGroup, ISch_GraphicalObject, ISch_BasicContainer, ISchComponent, IParametrizedGroup, IGraphicalObject, IBasicContainer, IReleasable, ISch_Voltage,
        ISchVirtualParametersContainer
    {
        /// <summary>
        /// Returned and changed only through GetEnabledForRelease and SetEnabledForRelease; a new
        /// component starts out enabled.
        /// </summary>
        private bool enabledForRelease = true;

        /// <summary>
        /// Carries the sheet part file name through format 1.0 files: written from DataObject
        /// before a 1.0 export and read back into the data object after a 1.0 import.
        /// </summary>
        private readonly ISchParameter sheetFileNameParameter;
        /// <summary>
        /// Engine wrapper of the data object's designator; the constructor reuses an existing owner
        /// so one data object never gets two wrappers.
        /// </summary>
        private readonly SchDesignator designator;
        private readonly SchComponentComment comment;
        /// <summary>
        /// Scratch list refilled by every GetStatePinsFor_Count call; GetState_Pins_Pin and
        /// GetState_NewPinDesignator read whatever the most recent count call left here, so a count
        /// call must come first.
        /// </summary>
        private readonly List<ISchPin> tmpPinList;
        /// <summary>
        /// Becomes true once GetShowHiddenPins has seen a container that is not a schematic
        /// library, after which the library lookup is skipped for good.
        /// </summary>
        private bool checkedInLibAndNot;
        /// <summary>
        /// True only when variantComponent is a private copy made from the global template;
        /// ReleaseVariantComponent destroys such copies, while shared components found in the
        /// project variants library are merely dropped.
        /// </summary>
        private bool variantComponentReplicated;
        /// <summary>
        /// Set to true by DeleteInactivePartPrimitives once the primitives of other parts have been
        /// removed.
        /// </summary>
        private bool partIdLocked;
        /// <summary>
        /// Exists only while ChooseFromVault runs; ChooseFromEnterpriseVault pauses it around the
        /// selection dialog so the reported replace time covers the work done before and after the
        /// user's choice.
        /// </summary>
        private Stopwatch vaultAnalyticsStopwatch;
        /// <summary>
        /// Indexed by component type in GetParameterizedNameForParameter to find the search-filter
        /// names for a generic component.
        /// </summary>
        private GenericComponentParametersProvider genericParametersProvider;

        /// <summary>
        /// Cast of the base data object; the whole class assumes it is a SchDataComponent, as the
        /// constructor dereferences it at once.
        /// </summary>
        public SchDataComponent DataObject
        {
            get { return GetDataObject() as SchDataComponent; }
        }

        /// <summary>
        /// Holds the virtual parameters added for pins and other children; every virtual-parameter
        /// method at the end of the class goes through this collection.
        /// </summary>
        private readonly BaseObjects.VirtualParameters virtualParameters = new BaseObjects.VirtualParameters();


        /// <summary>
        /// Default separator for joining database key field values, used when
        /// GetState_DatabaseLibraryKeys gets a null or empty delimiter and by
        /// ConvertLibraryData_OldToNew.
        /// </summary>
        private const String DatabaseKeyFieldDelimiter = "[[/\\]]";

        /// <summary>
        /// Each of the three field objects is taken from the engine object that already owns the
        /// data child, if there is one, otherwise a new wrapper is created around that child, so
        /// loading an existing data object keeps its field wrappers.
        /// </summary>
        protected SchComponent(SchDataComponent dataObject)
            : base(dataObject)
        {
            designator = DataObject.GetDesignator().GetOwner() as SchDesignator ?? SchDesignator.Create((SchDataDesignator)DataObject.GetDesignator());
            comment = DataObject.GetComment().GetOwner() as SchComponentComment ?? SchComponentComment.Create((SchDataParameter)DataObject.GetComment());
            sheetFileNameParameter = DataObject.GetSheetFileNameParameter().GetOwner() as ISchParameter ?? SchParameter.Create((SchDataParameter)DataObject.GetSheetFileNameParameter());
            tmpPinList = new List<ISchPin>();
            genericParametersProvider = new GenericComponentParametersProvider();
        }

        /// <summary>
        /// Construction and initialisation are split so the virtual Init runs on a fully
        /// constructed object rather than from inside the constructor.
        /// </summary>
        public static SchComponent Create(SchDataComponent dataObject)
        {
            var component = new SchComponent(dataObject);
            component.Init();
            return component;
        }

        /// <summary>
        /// For a component created from scratch the stored all-pin count is zeroed, which makes
        /// UpdateAllPinCount compute it from the pins on first use; components built from a data
        /// object keep the count they already have.
        /// </summary>
        protected override void Init()
        {
			base.Init();

            
            if (!CreatedByDataObject)
            {
                DataObject.SetAllPinCount(0);
            }
            

			// Defaults are applied in the unit system from the preferences, and the byDataObject
			// flag tells SetState_Default to leave the field objects of a loaded component
			// untouched.
			SetState_Default(SchDataPreferences.Instance.GetDefaultUnitSystem(), true, CreatedByDataObject);
		}

        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.eComponent;
        }

        /// <summary>
        /// Resets the comment counter used by SetCommentForLoad and the smart-update flag; only for
        /// components not backed by loaded data are the designator and comment reset, the comment
        /// named, owner containers wired and parameter positions laid out.
        /// </summary>
        public override void SetState_Default(TUnitSystem unit, bool isNewObject, bool byDataObject)
        {
			base.SetState_Default(unit, isNewObject, byDataObject);
        	commentsCountForLoad = 0;
            smartUpdateParams = false;

			if (!byDataObject)
			{
                GetState_Designator().SetState_Default(unit, false, false);
				GetState_Comment().SetState_Default(unit, false, false);
				GetState_Comment().SetState_Name("Comment");
                SetOwnerContainerForFieldObjects();
                ResetAllSchParametersPosition();
			}
		}

		/// <summary>
		/// Maps keys of an ASCII-style parameter dictionary onto component state; result is the OR
		/// of what every Process call returns, so it is true if any single key was handled.
		/// </summary>
		protected override bool SetFromParameters(Dictionary<string, string> parameters)
		{
			bool result = base.SetFromParameters(parameters);

		    result |= parameters.Process("CompDisplayMode", (int v) => DataObject.SetDisplayMode((Byte) v));
			result |= parameters.Process("AreaColor", SetState_AreaColor);
			result |= parameters.Process("PinColor", SetState_PinColor);
			// Overloads given a getter as well as a setter are used for boolean flags;
			// ShowHiddenFields and ShowHiddenPins both feed the same ShowHiddenPins setter.
			result |= parameters.Process("FOverideColors", SetState_OverideColors, GetState_OverideColors);
            result |= parameters.Process("IsMirrored", SetState_IsMirrored, GetState_IsMirrored);
            result |= parameters.Process("Orientation", (int v)=>SetState_Orientation((TRotationBy90)v));
			result |= parameters.Process("PartId", DataObject.SetCurrentPartID);
			result |= parameters.Process("ShowHiddenFields",SetState_ShowHiddenPins,GetState_ShowHiddenPins);
			result |= parameters.Process("PinsMoveable", SetState_PinsMoveable, GetState_PinsMoveable);
			result |= parameters.Process("ShowHiddenPins",SetState_ShowHiddenPins,GetState_ShowHiddenPins);
			result |= parameters.Process("LibReference", DataObject.SetLibReference);
			result |= parameters.Process("SourceLibraryName", DataObject.SetSourceLibraryName);
			result |= parameters.Process("FLibraryPath", DataObject.SetLibraryPath);
			// A footprint name becomes a PCBLIB implementation whose model name and description
			// are both the footprint; it is only added when no implementation with that model name
			// exists yet, so repeated loads do not duplicate it.
			result |= parameters.Process("FootPrint", (string v) =>
			                                          	{
			                                          		if(GetState_ImplementationByModelName(v) == null)
			                                          		{
			                                          			this.AddImplementation(v, "PCBLIB", v);
			                                          		}
			                                          	});

			result |= parameters.Process("Designator", DataObject.GetDesignator().SetText);
			// PartType and Comment both write the comment text; when both keys are present,
			// Comment is processed later and its value wins.
			result |= parameters.Process("PartType", DataObject.GetComment().SetText);
			result |= parameters.Process("Comment", DataObject.GetComment().SetText);

			result |= parameters.Process("SheetPartFileName", DataObject.SetSheetPartFileName);
			result |= parameters.Process("Configuration", DataObject.SetTargetFileName);
			result |= parameters.Process("DisplayFieldNames", DataObject.SetDisplayFieldNames, DataObject.GetDisplayFieldNames);
			result |= parameters.Process("ComponentKind", (int v)=>DataObject.SetComponentKind((TComponentKind)v));
			result |= parameters.Process("VaultGUID", DataObject.SetVaultGUID);
			result |= parameters.Process("ItemGUID", DataObject.SetItemGUID);
			result |= parameters.Process("RevisionGUID", DataObject.SetRevisionGUID);
			result |= parameters.Process("SymbolVaultGUID", DataObject.SetSymbolVaultGUID);
			result |= parameters.Process("SymbolItemGUID", DataObject.SetSymbolItemGUID);
			result |= parameters.Process("SymbolRevisionGUID", DataObject.SetSymbolRevisionGUID);

			// Description1 to Description16 each become an untyped parameter of the same name,
			// e.g. a key Description3 with value 10k adds a parameter Description3 = 10k.
			for (int i = 1; i <= 16; i++)
                result |= parameters.Process(string.Format("Description{0}", i), (string v) => AddParameter( TParameterType.eParameter_NoType, string.Format("Description{0}", i), v));

			return result;
		}
        
		/// <summary>
		/// Delegates the property dialog to the data model helper and returns its result.
		/// </summary>
		public override bool Import_FromUser()
		{
            return SchDataModel.Instance.Helper.Component_Import_FromUser(this);
		}

		/// <summary>
		/// Runs the component variation form only when the current view is a schematic graphical
		/// view and the focused project implements IProjectProperties; the ComWrapperExt blocks
		/// scope the COM references taken from the client and workspace.
		/// </summary>
		public override bool Import_FromUserInPhysicalDocument()
		{
			var client = DXP.GlobalVars.Client;
			using (var serverDocView = new ComWrapperExt<IServerDocumentView>(client.GetCurrentView(), client, false))
			{                
				if (serverDocView.Value is ISCH_GraphicalViewInterface)
				{
                    var workspace = IoCProvider.Resolve<IWorkspace>();
                    using (var project = new ComWrapperExt<IProject>(workspace.DM_FocusedProject(), workspace, false))
                    {
                        var projectProperties = project.Value as IProjectProperties;
                        if (projectProperties != null)
                        {
                            string curPhysicalSheetName = ((ISCH_GraphicalViewInterface)serverDocView.Value).GetState_PhysicalSheetName();
                            // The form is run for the physical sheet shown in the current view; on
                            // success the designator is redrawn because its displayed text can
                            // differ per physical sheet.
                            if (projectProperties.DM_RunComponentVariationForm(this, curPhysicalSheetName))
                            {
                                designator.GraphicallyInvalidate();
                                return true;
                            }
                        }
                    }
				}
			}

			return false;
		}

		/// <summary>
		/// Snapshots taken by PreProcess_Import_FromUser so later steps can compare against the
		/// values the component had before the user edited it.
		/// </summary>
		private String saveDesignItemID = String.Empty;
		private String saveVaultGuid = String.Empty;
		private String saveItemGuid = String.Empty;


		/// <summary>
		/// Must run before the edit so that PostProcess_Import_FromUser can tell whether the design
		/// item id changed; the saved vault and item GUIDs are exposed through
		/// GetState_SaveVaultGUID and GetState_SaveItemGUID.
		/// </summary>
		public override void PreProcess_Import_FromUser()
		{
			base.PreProcess_Import_FromUser();
			saveDesignItemID = DataObject.GetDesignItemId();
			saveVaultGuid = DataObject.GetVaultGUID();
			saveItemGuid = DataObject.GetItemGUID();          
		}

		/// <summary>
		/// Uses the design item id captured by PreProcess_Import_FromUser; calling it without that
		/// step compares against an empty string.
		/// </summary>
		public override void PostProcess_Import_FromUser()
		{
			UpdateFromLibraryIfNecessary(saveDesignItemID);
		}

	    /// <summary>
	    /// Re-pulls the component from its library only when the design item id changed (ignoring
	    /// case) and the component sits on a sheet, keeping parameter locations and visibility; the
	    /// lookup gets the saved id so a failed update can restore it.
	    /// </summary>
	    private void UpdateFromLibraryIfNecessary(String designItemId)
	    {
	        if (!String.Equals(designItemId, DataObject.GetDesignItemId(), StringComparison.OrdinalIgnoreCase) &&
	            InSheet())
	        {
	            var updateParameterOptions = IoCProvider.Resolve<IUpdateParameterOptions>();
	            if (updateParameterOptions != null)
	            {
	                updateParameterOptions.SetPreserveParameterLocations(true);
	                updateParameterOptions.SetPreserveParameterVisibility(true);
	            }
	            // Make sure that we will force a lookup done in the library.
	            // This should be valid in all the cases, since either the component comes from a library or
	            // from a database library, or was custom defined in which case should have referenced something anyway.
	            UpdateComponentFromLibrary(saveDesignItemID, false, updateParameterOptions);
	        }

	        // The comment follows the design item id when it was showing the old id: old id R1K
	        // and comment R1K with new id R2K gives comment R2K, while a comment of 1k stays as it
	        // is.
	        if (String.Equals(comment.GetState_Text(), designItemId, StringComparison.OrdinalIgnoreCase))
	        {
	            comment.SetState_Text(DataObject.GetDesignItemId());
	        }
	    }

		/// <summary>
		/// Copies component-only state on top of the base copy; a replicated variant component gets
		/// its own replica so each component later destroys only its own copy, whereas a shared
		/// variant reference is copied as is.
		/// </summary>
		protected override void CopyFieldsTo(SchBasicContainer container)
		{
			base.CopyFieldsTo(container);
            var component = container as SchComponent;
            if (component != null)
			{
                component.commentsCountForLoad = commentsCountForLoad;
				component.variantOption = variantOption;
				component.variantComponentReplicated = variantComponentReplicated;
				if (variantComponent != null)
				{
					component.variantComponent = variantComponentReplicated ? variantComponent.I_Replicate_ForgetOriginal() as ISchComponent : variantComponent;
				}
				else
				{
					// With no variant component on the source, the target's variant state is
					// released so it does not keep a stale one.
					component.ReleaseVariantComponent();
				}
				component.hasVariantComponent = hasVariantComponent;
            }
		}

		/// <summary>
		/// The designator and the comment are the only field objects, and HasFieldObjects reports
		/// that they are always present.
		/// </summary>
		protected override void GetFieldObjects(ICollection<SchBasicContainer> list)
		{
            list.Add(designator);
            list.Add(comment);
		}

		/// <summary>
		/// Implementations are moved out of the component into a temporary implementation list, the
		/// rest of the component is written, and then the list is written with its owner index set
		/// to where the component's entries start, so models are saved as a separate list after the
		/// component.
		/// </summary>
		public override void AddAllToListForSave(ISafeInterfaceList oldObjectsList, ISafeInterfaceList newObjectsList)
		{
			SchImplementationList list = SchImplementationList.Create(null);
			foreach (var implementation in GetAllImplementations())
			{
				list.AddImplementation(implementation);
				RemoveContainedObject(implementation);
			}
			// The count is taken before the base call adds anything, so it is the index of the
			// component's own entry in oldObjectsList.
			int startIndex = oldObjectsList.GetCount_ISafeInterfaceList();
			base.AddAllToListForSave(oldObjectsList, newObjectsList);
			list.SetOwnerIndexForSave(startIndex);
			list.AddAllForSave(oldObjectsList, newObjectsList);
			// After saving, every implementation is moved back from the temporary list into the
			// component, restoring the children as they were before the call.
			foreach (SCHInterfaces.IImplementation implementation in SchIterator.GetObjects<IImplementation>(((SchContainedObject)list).DataObject, TLookupDepth.eThisObject, TObjectId.eBaseImplementation))
			{
				list.RemoveImplementation(implementation);
				AddContainedObject(implementation);
			}
		}

		protected override bool HasFieldObjects()
		{
			return true;
		}

		/// <summary>
		/// A component's centre is taken to be its anchor location rather than the middle of its
		/// graphics.
		/// </summary>
		public override TLocation GetState_CenterLocation()
		{
			return GetState_Location();
		}

		/// <summary>
		/// The component has no rectangle of its own; its extent comes from its children.
		/// </summary>
		public override bool HasOwnBoundingRectangle()
		{
			return false;
		}

		/// <summary>
		/// A component's text is its designator text, and SetState_Text writes the designator in
		/// the same way.
		/// </summary>
		public override String GetState_Text()
		{
			return designator.GetState_Text();
		}

        /// <summary>
        /// Appends the library reference after a dot to the base topic name, giving a per-symbol
        /// help topic.
        /// </summary>
        public override string GetState_ContextHelpTopicName()
        {
            return string.Format("{0}.{1}", base.GetState_ContextHelpTopicName(), GetState_LibReference());
        }

        public override void SetState_Text(String value)
		{
			designator.SetState_Text(value);
		}

		/// <summary>
		/// The identifier shown in lists and popups is the designator's display string, which may
		/// differ from its raw text.
		/// </summary>
		public override String GetState_IdentifierString()
		{       
			return designator.GetState_DisplayString();
		}

		/// <summary>
		/// Sizes of the designator and comment are recomputed along with the component's own.
		/// </summary>
		public override void SetState_xSizeySize()
		{
			base.SetState_xSizeySize();
			designator.SetState_xSizeySize();
			comment.SetState_xSizeySize();
		}

        /// <summary>
        /// The mirrored flag is toggled before the base class mirrors the children, so the flag
        /// reflects the new state while they move.
        /// </summary>
        public override void Mirror(TLocation axisLocation)
        {
            DataObject.SetIsMirrored(!DataObject.GetIsMirrored());
            base.Mirror(axisLocation);
        }

		/// <summary>
		/// After the base reset, an autopositioned designator is put back at the top-left corner of
		/// the component's extent (ignoring parameters, hyperlinks and hidden objects) with
		/// rotation 0, and the default layout then places the remaining parameters.
		/// </summary>
		public override void ResetAllSchParametersPosition()
		{
			base.ResetAllSchParametersPosition();

			// In case it was moved by a GPU
			if (designator.GetState_Autoposition() == true)
			{
				var positionCalculator = new BoundingRectangle.BrExcludeObjectSetAndHiddenObjects(this, new TObjectSet(TObjectId.eParameter, TObjectId.eHyperlink));
				Basic.TCoordRect componentBoundingRect = positionCalculator.Calculate();
				designator.MoveToXY(componentBoundingRect.Left, componentBoundingRect.Top);
				designator.SetState_Orientation(TRotationBy90.eRotate0);
				designator.UpDateFontFromOrientation();
			}

			OffsetParameters_Default();
		}

        /// <summary>
        /// Looks only inside the current SIM implementation, comparing names without case; it
        /// returns null when there is no current SIM implementation or no such parameter.
        /// </summary>
        private ISchParameter GetSimulationParameterByName(string name)
        {
            var simulationImplementation = GetState_ImplementationCurrentByModelType("SIM");
            if (simulationImplementation == null)
            {
                return null;
            }
            var parameters = new SchIterator(simulationImplementation.GetSchDataContainer(), TLookupDepth.eThisObject, TObjectId.eParameter);
            return parameters.GetObjects<ISchParameter>().FirstOrDefault(p => p.GetState_Name().Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// A component counts as a voltage component when its SubKind names one of the listed
        /// source kinds; a Generic Editor source also counts when its Spice Prefix is V or I. A
        /// missing or empty SubKind gives false.
        /// </summary>
        public bool GetState_IsVoltageComponent()
        {
            var signalType = GetSimulationParameterByName("SubKind")?.GetState_Text();
            if (string.IsNullOrEmpty(signalType))
            {
                return false;
            }
            var spicePrefix = GetSimulationParameterByName("Spice Prefix")?.GetState_Text() ?? string.Empty;
            // We can differentiate between voltage and current generators by their "Spice Prefix" which is set to V or I in each case
            return signalType.Equals("DC Source", StringComparison.OrdinalIgnoreCase) ||
                signalType.Equals("Exponential", StringComparison.OrdinalIgnoreCase) ||
                signalType.Equals("Piecewise Linear", StringComparison.OrdinalIgnoreCase) ||
                signalType.Equals("Pulse", StringComparison.OrdinalIgnoreCase) ||
                signalType.Equals("Single-Frequency FM", StringComparison.OrdinalIgnoreCase) ||
                signalType.Equals("Sinusoidal", StringComparison.OrdinalIgnoreCase) ||
                (signalType.Equals("Generic Editor", StringComparison.OrdinalIgnoreCase) &&
                 new[] {"V", "I"}.Contains(spicePrefix, StringComparer.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Reads SubKind from the current SIM implementation; null when there is none.
        /// </summary>
        public string GetState_SignalType()
        {
            return GetSimulationParameterByName("SubKind")?.GetState_Text();
        }

        /// <summary>
        /// Does nothing when the component has no current SIM implementation or no SubKind
        /// parameter.
        /// </summary>
        public void SetState_SignalType(string value)
        {
            GetSimulationParameterByName("SubKind")?.SetState_Text(value);
        }

		/// <summary>
		/// PartCount includes part 0, so real parts run from 1 to PartCount-1. While another part
		/// remains the part id advances; otherwise it returns to 1 and the designator is
		/// incremented with incStringA. With PartCount 4 (parts 1 to 3): part 1 goes to 2 and 2 to
		/// 3, but part 3 goes back to 1 with a new designator.
		/// </summary>
		public override void IncrementString(string incStringA, string incStringB, Boolean removeLeadingZero)
		{
			if (DataObject.GetPartCount() > 2 && DataObject.GetCurrentPartID() <= DataObject.GetPartCount() - 2)
			{
				DataObject.SetCurrentPartID(DataObject.GetCurrentPartID() + 1);
			}
			else
			{
				DataObject.SetCurrentPartID(1);
                // Single-part components (PartCount 2 or less) always take this branch, so only
                // the designator changes.
                String str = designator.GetState_Text();
			    RtUtilEx.GeneralStringInc(ref str, incStringA, removeLeadingZero);
                designator.SetState_Text(str);
            }            
		}

		public override bool IsEditableInPhysicalDocument()
		{
			return true;
		}

		public override bool CanDragWires()
		{
			return true;
		}

		/// <summary>
		/// Builds lines of object kind plus identifier, then the library reference, then optional
		/// mask and error notes; the superscript is added in brackets only when it is non-empty,
		/// differs from the display string and the component is not masked.
		/// </summary>
		public override String GetState_PopupString()
		{
			var popupString = new StringBuilder(string.Format("{0} {1}", RtSchematicExt.GetStateStringObjectId[(int)GetState_ObjectId()], GetState_IdentifierString()));
		    var superscriptString = designator.GetState_SuperscriptString();
            if(superscriptString.Length != 0 && !String.Equals(superscriptString, designator.GetState_DisplayString()) && !GetState_CompilationMasked())
            {
                popupString.Append($" ({GetState_Designator().GetState_SuperscriptString()})");                
            }
			popupString.Append("\n").Append(DataObject.GetLibReference());

			if (GetState_CompilationMasked())
			{
				popupString.Append("\nRemoved by Compilation Mask");
			}

			if ((GetState_ErrorKind() != TErrorKind.eHasNoError)
			    && GetState_DisplayError()
			    && GetState_ErrorString().Length != 0)
			{
                popupString.Append($"\n{GetState_ErrorString()}");     
			}

            return popupString.ToString();
		}

		/// <summary>
		/// The dummy parameter exists only to pad the 1.0 parameter list during export, so it is
		/// dropped again once export finishes.
		/// </summary>
		public override void HandleAfterExportEvent(TFileFormatVersion version)
		{
			base.HandleAfterExportEvent(version);

            if (version == TFileFormatVersion.eFileFormatVersion_1_0)
            {
                DataObject.SetDummyParameter(null);
            }
        }

		/// <summary>
		/// After reading a 1.0 file the display mode is mirrored into LongGeneralField2, the old
		/// footprint field becomes a PCBLIB implementation, and the sheet part file name is taken
		/// from the dedicated parameter filled by the reader.
		/// </summary>
		public override void HandleAfterImportEvent(TFileFormatVersion fileFormatVersion)
		{
			base.HandleAfterImportEvent(fileFormatVersion);

		    if (fileFormatVersion == TFileFormatVersion.eFileFormatVersion_1_0)
			{
			    SetState_LongGeneralField2(DataObject.GetDisplayMode());
		        AddImplementation(DataObject.GetFootprint(), "PCBLIB", DataObject.GetFootprint());
			    SetState_SheetPartFileName(sheetFileNameParameter.GetState_Text());
            }
			else if (fileFormatVersion == TFileFormatVersion.eFileFormatVersion_2_0)
            {
                SetState_PartCount_NoCheck(DataObject.GetPartCount());
                SetState_DisplayModeCount_NoCheck(DataObject.GetDisplayModeCount());
            }
        }


		/// <summary>
		/// Keeps the component's direct parameters whose names contain neither Text Field nor
		/// Comment, ignoring case.
		/// </summary>
		private List<ISchParameter> GetState_AllParametersWithoutCommentOrTextFields(ISchComponent component)
		{
			List<ISchParameter> allParam = new List<ISchParameter>();
			foreach (ISchParameter param in SchIterator.GetObjects<ISchParameter>(component.GetSchDataContainer(), TLookupDepth.eThisObject, TObjectId.eParameter))
			{
				if (!param.GetState_Name().Contains("Text Field", StringComparison.OrdinalIgnoreCase) &&
					!param.GetState_Name().Contains("Comment", StringComparison.OrdinalIgnoreCase))
				{
					allParam.Add(param);
				}
			}
			return allParam;
		}

		/// <summary>
		/// Builds the list for the eight 1.0 part field slots: slot i uses the parameter named Part
		/// Field i+1 when present, otherwise it takes the first remaining other parameter and
		/// removes it so it is not reused. With only Part Field 1 and Value present, the list holds
		/// Part Field 1 then Value and stops at two entries.
		/// </summary>
		private List<ISchParameter> GetState_AllPartFieldParametersV10(ISchComponent component)
		{
			List<ISchParameter> partFieldParam = new List<ISchParameter>();
			List<ISchParameter> allParam = GetState_AllParametersWithoutCommentOrTextFields(component);
			for (int i = 0; i < 8; ++i)
			{
				var param = component.GetState_ParameterByName(string.Format("Part Field {0}", i + 1));
				if(param != null)
				{
					partFieldParam.Add(param);
					continue;
				}
				for(int j = 0; j < allParam.Count; ++j)
				{
					if (!allParam[j].GetState_Name().Contains("Part Field", StringComparison.OrdinalIgnoreCase))
					{
						partFieldParam.Add(allParam[j]);
						allParam.RemoveAt(j);
						break;
					}
				}
			}
			return partFieldParam;
		}

	    /// <summary>
	    /// Before a 1.0 export the component is reshaped into the old layout: a footprint string, a
	    /// fixed list of part fields and the sheet part file name parameter; before a 2.0 export
	    /// only the all-pin count is made sure of.
	    /// </summary>
	    public override void HandleBeforeExportEvent(TFileFormatVersion fileFormatVersion)
		{
			base.HandleBeforeExportEvent(fileFormatVersion);

		    if (fileFormatVersion == TFileFormatVersion.eFileFormatVersion_1_0)
			{
				// Footprint - Write it in the old way also 
				DataObject.SetFootprint(String.Empty);
				// Only the current PCBLIB implementation is written; with none, the footprint
				// stays empty.
				IImplementation imp = GetState_ImplementationCurrentByModelType("PCBLIB");
				if (imp != null)
				{
				    DataObject.SetFootprint(imp.GetState_ModelName());
				}

		        // Part Field - write the list 
		        DataObject.GetParameterList().Clear();
		        // At most eight parameters go into the list; the count also bounds the dummy
		        // padding decision below.
		        List<ISchParameter> partFieldParam = GetState_AllPartFieldParametersV10(this);
		        int count = Math.Min(8, partFieldParam.Count);
		        ISchDataObjectList dataObjectList = DataObject.GetParameterList();
		        for (int i = 0; i < count; i++)
		        {
		        	dataObjectList.Add(partFieldParam[i].GetSchDataContainer());
		        }
                
				// Simply fill the array with a dummy parameter, because there is no padding in this format
				if (count < 8)
				{
					// The dummy parameter sits hidden at the component location and is removed
					// again in HandleAfterExportEvent.
					var dummyParamter = SchParameter.Create();
					DataObject.SetDummyParameter(dummyParamter.DataObject);
					dummyParamter.SetState_Location(GetState_Location());
					dummyParamter.SetState_IsHidden(true);
				}
                
                // Sheet Part file Name - fill the dummy field with it 
                var sheetPartFilename = GetState_SheetPartFileName();
                // The parameter is hidden when the name is empty or the wildcard *, so only a real
                // file name shows on the sheet.
                this.sheetFileNameParameter.SetState_Text(sheetPartFilename);
                this.sheetFileNameParameter.SetState_IsHidden(string.IsNullOrEmpty(sheetPartFilename) || sheetPartFilename.Equals("*", StringComparison.Ordinal));
                this.sheetFileNameParameter.SetState_Location(GetState_Location());
            }
            else if (fileFormatVersion == TFileFormatVersion.eFileFormatVersion_2_0)
			{
                // Pin Count - Recompute This value iif it is not read from the file 
			    UpdateAllPinCount();
            }
		}

        /// <summary>
        /// Strips the component down to its current part: pins are counted first so the stored
        /// count still covers all parts, then every spatial child of another part is removed while
        /// children of part 0 stay.
        /// </summary>
        public void DeleteInactivePartPrimitives()
        {
            // Count all pins before filters are applied
            UpdateAllPinCount();

            foreach(IGraphicalObject obj in SchIterator.GetObjects<IGraphicalObject>(DataObject, TLookupDepth.eThisObject, SchDataConsts.SpatialObjectSet))
            {
                if(obj.GetState_OwnerPartId() > 0 && obj.GetState_OwnerPartId() != DataObject.GetCurrentPartID())
                RemoveContainedObject(obj);
            }
            hasOnlyCurrentPartInfo = true;
            partIdLocked = true;
        }

		/// <summary>
		/// Before a 1.0 import, eight empty parameters named Part Field 1 to 8 with general field
		/// values 101 to 108 are created and listed so the reader has slots to fill.
		/// </summary>
		public override void HandleBeforeImportEvent(TFileFormatVersion fileFormatVersion)
		{
			base.HandleBeforeImportEvent(fileFormatVersion);
            if (fileFormatVersion == TFileFormatVersion.eFileFormatVersion_1_0)
			{
				DataObject.GetParameterList().Clear();
				for(int i = 0; i < 8; ++i)
				{
				    SchParameter partField = ObjectsFactory.Instance.CreateObjectById(TObjectId.eParameter,0) as SchParameter;
					DataObject.GetParameterList().Add(partField.DataObject);
					partField.SetState_ParamType( TParameterType.eParameter_NoType);
					partField.SetState_Name(string.Format("Part Field {0}", i + 1));
					partField.SetState_GeneralField((UInt16)(100 + i + 1));
					AddContainedObject(partField);
				}
			}
		}

        /// <summary>
        /// Goes through the data object's checked setter rather than writing the mode directly.
        /// </summary>
        public void SetState_DisplayMode(byte value)
        {
            DataObject.SetDisplayModeWithCheck(value);
        }

        /// <summary>
        /// The count is only set when the current display mode is below the new value, so a count
        /// that would leave the current mode outside the range is ignored; e.g. with mode 2 a value
        /// of 2 is rejected and 3 accepted.
        /// </summary>
        public void SetState_DisplayModeCount_Check(int value)
		{
		    if (DataObject.GetDisplayMode() < value)
            {
            	DataObject.SetDisplayModeCount(value);
            }
        }

        public void SetState_ShowHiddenPins(bool value)
        {
            DataObject.SetShowHiddenPins(value);
        }

        public void SetState_DisplayFieldNames(bool value)
        {
            DataObject.SetDisplayFieldNames(value);
        }

        /// <summary>
        /// Only ids from 1 to PartCount-1 are accepted, since part 0 is not a selectable part; with
        /// PartCount 3, ids 1 and 2 are taken and 0 or 3 are ignored.
        /// </summary>
        public void SetState_CurrentPartID(int value)
        {
            if ((1 <= value) & (value < DataObject.GetPartCount()))
            {
                DataObject.SetCurrentPartID(value);
            }
        }

		/// <summary>
		/// The new count is applied only when the current part id stays below it, i.e. remains a
		/// valid id; with current part 3, a count of 3 is refused and 4 accepted.
		/// </summary>
		public void SetState_PartCount_CheckValidity(int value)
		{			
			// Make sur that after removing one part, we will still be in a valid state
			if (DataObject.GetCurrentPartID() < value)
			{
				DataObject.SetPartCount(value);
			}
		}

        /// <summary>
        /// Takes the number of real parts and adds part 0, e.g. 4 parts sets PartCount 5.
        /// </summary>
        public void SetState_PartCountNoPart0(int value)
        {
            SetState_PartCount_CheckValidity(value + 1);
        }

		/// <summary>
		/// Turns the target orientation into a rotation relative to the current one through
		/// RotateRight; for mirrored components that rotation is mirrored because DoRotateBy90
		/// turns the stored orientation the other way when mirrored. Children rotate around the
		/// anchor location.
		/// </summary>
		public void SetState_Orientation(TRotationBy90 value)
		{
			TRotationBy90 rotate = value.RotateRight(DataObject.GetOrientation());
			TRotationBy90 rotateAbs = DataObject.GetIsMirrored() ? rotate.Mirror() : rotate;
			RotateBy90(GetState_Location(), rotateAbs);
		}

        public void SetState_DesignatorLocked(bool value)
        {
           DataObject.SetDesignatorLocked(value);
        }

        public void SetState_PartIdLocked(bool value)
        {
            DataObject.SetPartIdLocked(value);
        }

        /// <summary>
        /// Changing whether pins can be moved refreshes the accessibility of the primitives
        /// straight away.
        /// </summary>
        public void SetState_PinsMoveable(bool value)
        {
            DataObject.SetPinsMoveable(value);
            UpdatePrimitivesAccessibility();
        }

        public void SetState_PinColor(uint value)
        {
            DataObject.SetPinColor(value);
        }

        public void SetState_OverideColors(bool value)
        {
            DataObject.SetOverideColors(value);
        }

        public void SetState_IsMirrored(bool value)
        {
            DataObject.SetIsMirrored(value);
        }

        public void SetState_ShowHiddenFields(bool value)
        {
            DataObject.SetShowHiddenPins(value);
        }

		public void SetState_ComponentKind(TComponentKind value)
		{
			DataObject.SetComponentKind(value);
		}

		public void SetState_LibraryPath(String value)
		{
			DataObject.SetLibraryPath(value);
		}

		public void SetState_SourceLibraryName(String value)
		{
			DataObject.SetSourceLibraryName(value);
		}

		public void SetState_LibReference(String value)
		{
			DataObject.SetLibReference(value);
		}
		
		public void SetState_SheetPartFileName(String value)
		{
			DataObject.SetSheetPartFileName(value);
		}

		public void SetState_TargetFileName(String value)
		{
			DataObject.SetTargetFileName(value);
		}

		public void SetState_ComponentDescription(String value)
		{
			DataObject.SetComponentDescription(value);
		}

		/// <summary>
		/// Replaces the whole alias list from comma-separated text.
		/// </summary>
		public void SetState_AliasAsText(String value)
		{
			DataObject.GetAliasList().SetCommaText(value);
		}

		public void SetState_AliasAt(Int32 idx, String value)
		{
			DataObject.GetAliasList().SetValue(idx, value);
		}

		public void SetState_FilePosition(Int32 value)
		{
			DataObject.SetFilePosition(value);
		}

		/// <summary>
		/// Applies a database parameter string: table name, description and design item id when
		/// present, then models, display modes and user parameters in that order.
		/// </summary>
		public void SetState_FromDatabaseParameters(String parametersString)
		{
			Dictionary<string, string> parameters = ParameterUtils.ParseParametersStateString(parametersString);
            if (parameters.TryGetValue("DatabaseTableName", out var value))
            {
                DataObject.SetDatabaseTableName(value);
            }
            if (parameters.TryGetValue("Description", out value))
            {
                DataObject.SetComponentDescription(value);
            }
            if (parameters.TryGetValue("DesignItemId", out value))
            {
                DataObject.SetDesignItemId(value);
            }
			SetState_FromModelParameters(parameters);
			SetState_FromDisplayModeParameters(parameters);
			SetState_FromUserParameters(parameters);            
		}

        /// <summary>
        /// Copies the library parameter onto the sheet parameter while keeping, when asked, the
        /// sheet's placement (location, orientation, justification, autoposition, read-only state)
        /// and visibility (show name, hidden); those values are read before the copy because the
        /// copy overwrites them.
        /// </summary>
        private void UpdateParamBetweenSheetAndLibrary(bool preserveParameterLocations, ISchParameter sheetParam,bool preserveParameterVisibility, ISchParameter libParam)
        {
			TLocation location = new TLocation();
			TRotationBy90 orientation = TRotationBy90.eRotate0;
			TTextJustification justification = TTextJustification.eBottomCenter;
			bool autoPosition = false;
			TParameter_ReadOnlyState readonlyState = TParameter_ReadOnlyState.eReadOnlyOnRight;
			if (preserveParameterLocations)
			{
				location = sheetParam.GetState_Location();
				orientation = sheetParam.GetState_Orientation();
				justification = sheetParam.GetState_Justification();
				autoPosition = sheetParam.GetState_Autoposition();
				readonlyState = sheetParam.GetState_ReadOnlyState();
			}
			bool showName = false;
			bool isHidden = false;
			if (preserveParameterVisibility)
			{
				showName = sheetParam.GetState_ShowName();
				isHidden = sheetParam.GetState_IsHidden();
			}
			libParam.I_CopyTo_KeepOriginal(sheetParam);
			if (preserveParameterLocations)
			{
				sheetParam.SetState_Location(location);
				sheetParam.SetState_Orientation(orientation);
				sheetParam.SetState_Justification(justification);
				sheetParam.SetState_Autoposition(autoPosition);
				sheetParam.SetState_ReadOnlyState(readonlyState);
			}
			if (preserveParameterVisibility)
			{
				sheetParam.SetState_ShowName(showName);
				sheetParam.SetState_IsHidden(isHidden);
			}
        }


        /// <summary>
        /// Walks ModelType0, ModelType1 and so on until an index is missing; entries without a
        /// matching ModelName are skipped but the index still moves on. New models are added as
        /// current and locked, then given the database, design library and GUID settings for their
        /// index; models already present are only locked.
        /// </summary>
        private void SetState_FromModelParameters(Dictionary<string, string> parameters)
		{
			ISafeInterfaceList implementations = new SafeInterfaceList();
            bool implementationAdded = false;
            int modelIndex = 0;
            string modelType;
            while (parameters.TryGetValue(string.Format("ModelType{0}", modelIndex), out modelType))
            {
                if (parameters.TryGetValue(string.Format("ModelName{0}", modelIndex), out var modelName))
                {
                    GetState_ImplementationsByModelNameAndType(implementations, modelName, modelType);
                    if (implementations.GetCount_ISafeInterfaceList() == 0)
                    {
                        // An implementation is added only when none with the same name and type
                        // exists, so repeated calls with the same string do not duplicate models.
                        IImplementation implementation = AddImplementation(modelName, modelType, string.Empty);
                        implementation.SetState_IsCurrent(true);
                        implementationAdded = true;

                        // Lock the implementation by default. It will be updated if the component is added from the database.
                        // This is done because we don't know the connection string here.
                        implementation.LockDatabaseImplementation();
                        // The whole dictionary is joined back into one string because the
                        // implementation setters parse the full parameter string themselves and
                        // pick their own indexed keys.
                        string parametersText = ParameterUtils.JoinParametersIntoString(parameters);
                        implementation.SetState_FromDatabaseParameters(this, parametersText);
                        implementation.SetState_FromDesignLibraryParameters(this, parametersText, modelIndex);
                        implementation.SetState_FromGUIDParameters(this, parametersText, modelIndex);
                    }
                    else
                    {
                        foreach (IImplementation existingImplementation in implementations.GetItems<IImplementation>())
                        {
                            existingImplementation.LockDatabaseImplementation();
                        }
                    }
                }
                modelIndex++;
            }
            // The current implementation list is rebuilt once after all additions rather than
            // after each one.
            if (implementationAdded)
            {
                RebuildCurrentImplementationsList();
            }
		}

        /// <summary>
        /// For each DisplayModeLibRef/DisplayModeLibName pair the symbol is loaded from that
        /// library and its display modes are appended; pairs whose library name is missing or whose
        /// symbol fails to load are skipped.
        /// </summary>
        private void SetState_FromDisplayModeParameters(Dictionary<string, string> parameters)
		{
			byte displayMode = DataObject.GetDisplayMode();

			int displayModeIndex = 0;
			string libRef;
			while (parameters.TryGetValue(string.Format("DisplayModeLibRef{0}", displayModeIndex), out libRef))
			{
				String libName;
				if (parameters.TryGetValue(string.Format("DisplayModeLibName{0}", displayModeIndex), out libName))
				{
					ISchComponent component = SchLibQuickReader.CreateAndLoadComponentFromLibrary(libRef, libName);
					if (component != null)
					{
						AddDisplayModesFromReference_Symbol(component);
					}
				}
				displayModeIndex++;
			}
			// The display mode captured at the start is written back so the component keeps
			// showing the same mode after modes are appended.
			DataObject.SetDisplayMode(displayMode);
		}

        /// <summary>
        /// Walks ParameterName0, ParameterName1 and so on until an index is missing; a parameter is
        /// treated as visible only when its ParameterVisible entry exists and reads true.
        /// </summary>
        private void SetState_FromUserParameters(Dictionary<string, string> parameters)
		{            
			int paramIndex = 0;			
            string paramName;
            while (parameters.TryGetValue(string.Format("ParameterName{0}", paramIndex), out paramName))
            {
                string paramValue;
                if (parameters.TryGetValue(string.Format("ParameterValue{0}", paramIndex), out paramValue))
                {		
                    string paramVisible;
                    var isParamVisible = parameters.TryGetValue(string.Format("ParameterVisible{0}", paramIndex), out paramVisible) && DelphiUtils.StrToBool(paramVisible);
                    var param = GetState_ParameterByName(paramName);
                    // New parameters are added hidden unless marked visible, whereas existing ones
                    // other than Comment only get new text and keep their visibility.
                    if (param == null)
                    {
                        param = AddParameter(TParameterType.eParameter_NoType, paramName, paramValue);
                        param.SetState_IsHidden(!isParamVisible);
                    }
                    else if (paramName.Equals("Comment", StringComparison.OrdinalIgnoreCase))
                    {
                        // An existing Comment is updated through the comment field object, taking
                        // both text and visibility from the string.
                        var comment = GetState_Comment();
                        comment.SetState_IsHidden(!isParamVisible);
                        comment.SetState_Text(paramValue);
                    }
                    else
                    {
                        param.SetState_Text(paramValue);
                    }
                }
                paramIndex++;
            }
		}


		/// <summary>
		/// Set the parameters to those returned by the database.
		/// </summary>
		/// <param name="parametersString">The paramers string</param>
		public void SetState_FromDesignLibraryParameters(String parametersString)
		{
			// Like SetState_FromDatabaseParameters but taking the symbol name as library
			// reference, the vault and symbol GUIDs and the generic template GUID; display modes
			// are not read here.
			Dictionary<string, string> parameters = ParameterUtils.ParseParametersStateString(parametersString);
			string value;
			if (parameters.TryGetValue("DesignItemId", out value))
			{
				DataObject.SetDesignItemId(value);
			}
			if (parameters.TryGetValue("SymbolName", out value))
			{
				DataObject.SetLibReference(value);
			}
			if (parameters.TryGetValue("Description", out value))
			{
				DataObject.SetComponentDescription(value);
			}
			if (parameters.TryGetValue("VaultGUID", out value))
			{
				DataObject.SetVaultGUID(value);
			}
			if (parameters.TryGetValue("ItemGUID", out value))
			{
				DataObject.SetItemGUID(value);
			}
			if (parameters.TryGetValue("RevisionGUID", out value))
			{
				DataObject.SetRevisionGUID(value);
			}
			if (parameters.TryGetValue("SymbolVaultGUID", out value))
			{
				DataObject.SetSymbolVaultGUID(value);
			}
			if (parameters.TryGetValue("SymbolItemGUID", out value))
			{
				DataObject.SetSymbolItemGUID(value);
			}
			if (parameters.TryGetValue("SymbolRevisionGUID", out value))
			{
				DataObject.SetSymbolRevisionGUID(value);
			}
            if (parameters.TryGetValue("GenericComponentTemplateGuid", out value))
            {
                DataObject.SetGenericComponentTemplateGuid(value);
            }

			SetState_FromModelParameters(parameters);
            SetState_FromUserParameters(parameters);
        }

        /// <summary>
        /// Writes the table name only; UseDBTableName is a separate flag.
        /// </summary>
        public void SetState_DatabaseTableName(String value)
		{
			DataObject.SetDatabaseTableName(value);
		}
        /// <summary>
        /// Number of comments seen by SetCommentForLoad since the last SetState_Default.
        /// </summary>
        private int commentsCountForLoad;

        /// <summary>
        /// The first comment met while loading becomes the component's comment; later ones get the
        /// counter appended to their name and are kept as ordinary parameters, e.g. a second
        /// Comment becomes Comment_1 and a third Comment_2.
        /// </summary>
        public void SetCommentForLoad(ISchParameter comment)
        {
            // There are ways of adding more than 1 comments. The first comment will be the next one. 
            if (this.commentsCountForLoad==0)
            {
                DataObject.SetComment(comment.GetSchDataContainer() as ISchDataParameter);
            }
            else
            {
                // use Unique ID instead 
                comment.SetState_Name(string.Format("{0}_{1}", comment.GetState_Name(),this.commentsCountForLoad));
                AddContainedObject(comment);
            }       
            ++commentsCountForLoad;
        }

        /// <summary>
        /// Toggles the mirrored flag, mirrors the anchor across the axis and mirrors every spatial
        /// child except autopositioned parameters, which stay where they are and can be laid out
        /// again afterwards.
        /// </summary>
        public void MirrorDontMoveAutoposParams(TLocation axis)
        {
            DataObject.SetIsMirrored(!DataObject.GetIsMirrored());
            TLocation locationAbs = GeometryUtils.MirrorCoords(axis, GetState_Location());
            SetState_Location(locationAbs);
            foreach (IGraphicalObject child in SchIterator.GetObjects<IGraphicalObject>(DataObject, TLookupDepth.eThisObject, SchDataConsts.SpatialObjectSet))
            {
                var param = child as ISchParameter;
                if (param == null || !param.GetState_Autoposition())
                {
                    child.Mirror(axis);
                }
            }
        }

		/// <summary>
		/// Used by CopyTo_ParametersOnlyForLibUpdate as the default for keeping parameter location
		/// and visibility when no update options are passed; SetState_Default resets it to false.
		/// </summary>
		public bool GetState_SmartUpdateParams()
		{
			return smartUpdateParams;
		}

		public void SetState_SmartUpdateParams(bool value)
		{
			smartUpdateParams = value;
		}

        public byte GetState_DisplayMode()
        {
            return DataObject.GetDisplayMode();
        }

        public int GetState_DisplayModeCount()
        {
            return DataObject.GetDisplayModeCount();
        }

        public bool GetState_ShowHiddenPins()
        {
            return DataObject.GetShowHiddenPins();
        }

        public bool GetState_DisplayFieldNames()
        {
            return DataObject.GetDisplayFieldNames();
        }

        public bool GetState_OverideColors()
        {
            return DataObject.GetOverideColors();
        }

        public int GetState_CurrentPartID()
        {
            return DataObject.GetCurrentPartID();
        }

        public int GetState_PartCount()
        {
            return DataObject.GetPartCount();
        }

        /// <summary>
        /// PartCount counts part 0, so a stored count of 3 means two real parts.
        /// </summary>
        public int GetState_PartCountNoPart0()
        {
            return DataObject.GetPartCount() - 1;
        }

        public TRotationBy90 GetState_Orientation()
        {
            return DataObject.GetOrientation();
        }

		public bool GetState_DesignatorLocked()
        {
        	return DataObject.GetDesignatorLocked();
        }

        public bool GetState_PartIdLocked()
        {
            return DataObject.GetPartIdLocked();
        }

        public bool GetState_PinsMoveable()
        {
            return DataObject.GetPinsMoveable();
        }

        public uint GetState_PinColor()
        {
            return DataObject.GetPinColor();
        }

        public bool GetState_IsMirrored()
        {
            return DataObject.GetIsMirrored();
        }

        public bool GetState_ShowHiddenFields()
        {
            return DataObject.GetShowHiddenFields();
        }

        public TComponentKind GetState_ComponentKind()
        {
            return DataObject.GetComponentKind();
        }

        public String GetState_LibraryPath()
        {
            return DataObject.GetLibraryPath();
        }

        public String GetState_SourceLibraryName()
        {
            return DataObject.GetSourceLibraryName();
        }

        public String GetState_LibReference()
        {
            return DataObject.GetLibReference();
        }

        public String GetState_SheetPartFileName()
        {
            return DataObject.GetSheetPartFileName();
        }

        public String GetState_TargetFileName()
        {
            return DataObject.GetTargetFileName();
        }

        public String GetState_ComponentDescription()
        {
            return DataObject.GetComponentDescription();
        }

        public String GetState_AliasAsText()
        {
            return DataObject.GetAliasList().GetCommaText();
        }

        public Int32 GetState_AliasCount()
        {
            return DataObject.GetAliasList().GetCount();
        }

        public String GetState_AliasAt(Int32 i)
        {
            return DataObject.GetAliasList().GetValue(i);
        }

        public Int32 GetState_FilePosition()
        {
            return DataObject.GetFilePosition();
        }

        /// <summary>
        /// Reads the configurator system parameter; an absent parameter gives an empty string.
        /// </summary>
        public String GetState_ConfiguratorName()
        {
			return GetState_ParameterByName(Consts.cSystemParameterNames[TSystemParameterKind.eSystemParameter_Configurator])?.GetState_Text() ?? String.Empty;
        }

		public ISch_Designator GetState_SchDesignator()
		{
			return designator;
		}

        public ISch_Parameter GetState_SchComment()
        {
            return comment;
        }

		/// <summary>
		/// The database library name is stored as the source library name.
		/// </summary>
		public string GetState_DatabaseLibraryName()
		{
			return DataObject.GetSourceLibraryName();
		}

		public string GetState_DatabaseTableName()
		{
			return DataObject.GetDatabaseTableName();
		}

        public bool GetState_HasOnlyCurrentPartInfo()
        {
            return DataObject.GetHasOnlyCurrentPartInfo();
        }

		/// <summary>
		/// Returns the item GUID captured by PreProcess_Import_FromUser, not the current one.
		/// </summary>
		public String GetState_SaveItemGUID()
		{
			return saveItemGuid;
		}

		public String GetState_SaveVaultGUID()
		{
			return saveVaultGuid;
		}

        private Boolean smartUpdateParams;

        public void Alias_Add(String s)
		{
			DataObject.GetAliasList().Add(s);
		}

		public void Alias_Remove(String s)
		{
			DataObject.GetAliasList().Remove(s);
		}

		public void Alias_Delete(Int32 i)
		{
			DataObject.GetAliasList().Delete(i);
		}

		public void Alias_Clear()
		{
			DataObject.GetAliasList().Clear();
		}

		/// <summary>
		/// A count of 1 jumps straight to 3 so a second real part is created next to part 1;
		/// otherwise one part is added. The new last part (PartCount-1) becomes current, e.g. 3
		/// becomes 4 and part 3 is selected.
		/// </summary>
		public void AddPart()
		{
			if (DataObject.GetPartCount() == 1)
			{
				DataObject.SetPartCount(3);
			}
			else
			{
				DataObject.SetPartCount(DataObject.GetPartCount() + 1);
			}
			DataObject.SetCurrentPartID(DataObject.GetPartCount() - 1);
		}

		public void AddDisplayMode()
		{
			DataObject.AddDisplayMode();
		}

		/// <summary>
		/// Removes the primitives of partId and shifts those of higher parts down by one, so ids
		/// stay contiguous; part-0 primitives are untouched for any partId from 1 up. The current
		/// part id then moves down by one unless it is already 1, and PartCount shrinks by one.
		/// </summary>
		public void DeletePart(Int32 partId)
		{
			foreach (IGraphicalObject child in SchIterator.GetObjects<IGraphicalObject>(DataObject, TLookupDepth.eThisObject, SchDataConsts.SpatialObjectSet))
			{
				int objectPartId = child.GetState_OwnerPartId();
				if (objectPartId == partId)
				{
					RemoveContainedObject(child);
				}
				else if (objectPartId > partId)
				{
					child.SetState_OwnerPartId(objectPartId - 1);
				}
			}

			if (DataObject.GetCurrentPartID() > 1)
			{
				DataObject.SetCurrentPartID(DataObject.GetCurrentPartID() - 1);
			}
			DataObject.SetPartCount(DataObject.GetPartCount() - 1);

		}

		/// <summary>
		/// Removes the primitives of the given mode and moves those of higher modes down by one;
		/// parameters and hyperlinks are excluded because they are not tied to a display mode. The
		/// current mode moves down by one unless it is 0.
		/// </summary>
		public void DeleteDisplayMode(Byte mode)
		{
			var iterator = new SchIterator(DataObject, TLookupDepth.eThisObject);
			iterator.AddObjectIdFilter(IteratorHelper.SpatialObjectsExcept(TObjectId.eHyperlink, TObjectId.eParameter));
			foreach (IGraphicalObject child in iterator.GetObjects<IGraphicalObject>())
			{
				var objectMode = child.GetState_OwnerPartDisplayMode();
				if (objectMode == mode)
				{
					RemoveContainedObject(child);
				}
				else if (objectMode > mode)
				{
					child.SetState_OwnerPartDisplayMode((byte)(objectMode - 1));
				}
			}

			if (DataObject.GetDisplayMode() > 0)
			{
				DataObject.SetDisplayMode((byte)(DataObject.GetDisplayMode() - 1));
			}


			DataObject.SetDisplayModeCount(DataObject.GetDisplayModeCount() - 1);
		}
        
		/// <summary>
		/// Deletes every display mode with no graphical object while more than one mode remains.
		/// When bits is given it is sized to the original mode count, all set, and cleared for each
		/// deleted mode by its original index.
		/// </summary>
		public void PurgeUnusedDisplayModes(IBits bits)
		{
			int bitIndex = 0;
			if (bits != null)
			{
				int modesCount = DataObject.GetDisplayModeCount();
				bits.SetSize(modesCount);
				if (modesCount > 0)
				{
					for (bitIndex = 0; bitIndex < modesCount; ++bitIndex)
					{
						bits.SetBit(bitIndex, true);
					}
				}
			}
									 
			SchIterator iterator = GetSpatialIterator(TLookupDepth.eThisObject);
			byte i = 0;
			// After a deletion i stays put because the next mode has shifted down into it, while
			// bitIndex always advances so it keeps tracking original indices. With modes 0,1,2 and
			// mode 1 empty: 0 is kept, 1 deleted (bit 1 cleared), old mode 2 becomes 1 and is kept
			// with bit 2 left set.
			while( DataObject.GetDisplayModeCount() > 1 &&  (i <= DataObject.GetDisplayModeCount()-1))
			{
				int counter = 0;
                // The same iterator is enumerated afresh on every pass, and the loop stops at the
                // first object found in mode i.
                foreach(var item in iterator)
				{
                	var obj = item as IGraphicalObject;
                	IGraphicalObject graphObj = obj;
					if (obj != null && graphObj.GetState_OwnerPartDisplayMode() == i)
					{
						++counter;
						break;
					}
				}
				if (counter == 0)
				{
					DeleteDisplayMode(i);
					if (bits != null)
					{
						bits.SetBit(bitIndex, false);
					}
				}
				else
				{
					++i;
				}
				++bitIndex;
			}
		}

		/// <summary>
		/// Combines the designator with the part suffix for partId, see CalculatePartDesignator.
		/// </summary>
		public String FullPartDesignator(Int32 partId)
		{
            return CalculatePartDesignator(designator, partId);
		}

		public void SetState_CurrentPartID_NoCheck(Int32 value)
		{
			DataObject.SetCurrentPartID(value);
		}

		/// <summary>
		/// The count is clamped to at least 2, i.e. part 0 plus one real part, so a file with a
		/// lower count still leaves a usable part 1.
		/// </summary>
		public void SetState_PartCount_NoCheck(int partCount)
		{
		    DataObject.SetPartCount(partCount);
		    if (DataObject.GetPartCount() < 2)
		    {
                // Case 428115: To avoid crash if not enough parts are defined
		        DataObject.SetPartCount(2);
		    }
		}

		/// <summary>
		/// The count is clamped to at least 1 so a component always has one display mode.
		/// </summary>
		public void SetState_DisplayModeCount_NoCheck(int count)
        {
            DataObject.SetDisplayModeCount(count);
            if (DataObject.GetDisplayModeCount() < 1)
            {
                DataObject.SetDisplayModeCount(1);
            }
        }

		/// <summary>
		/// Appends as many display modes as the symbol has and adds a replica of each of its
		/// graphical children, shifting each child's mode by the old count. With 2 modes here and a
		/// 1-mode symbol, the count becomes 3 and the symbol's mode-0 objects land in mode 2.
		/// </summary>
		public void AddDisplayModesFromReference_Symbol(ISchComponent component)
		{
			int displayModeCount = DataObject.GetDisplayModeCount();
			while (DataObject.GetDisplayModeCount() < displayModeCount + component.GetState_DisplayModeCount())
			{
				AddDisplayMode();
			}
        	foreach(var item in new SchIterator(component.GetSchDataContainer(), TLookupDepth.eThisObject))
			{				
				var obj = item.I_Replicate_ForgetOriginal() as IGraphicalObject;
				if (obj != null)
				{
					obj.SetState_OwnerPartDisplayMode((byte)(obj.GetState_OwnerPartDisplayMode() + displayModeCount));
					AddContainedObject(obj);
				}
			}
		}


		/// <summary>
		/// Counts the component's direct pins that pass the predicate, leaving them in tmpPinList
		/// for later reads by index.
		/// </summary>
		private int GetStatePinsFor_Count(Func<ISchPin, bool> predicate)
		{
			tmpPinList.Clear();
			foreach (ISchPin pin in SchIterator.GetObjects<ISchPin>(DataObject, TLookupDepth.eThisObject, new TObjectSet(TObjectId.ePin)))
			{
				if (predicate(pin))
				{
					tmpPinList.Add(pin);
				}
			}
			return tmpPinList.Count;
		}

		/// <summary>
		/// Pins of every part whose owner mode equals the current display mode.
		/// </summary>
		public int GetState_PinsForAllParts_ForCurrentMode_Count()
		{
			return GetStatePinsFor_Count(pin => pin.GetState_OwnerPartDisplayMode() == DataObject.GetDisplayMode());
		}

		public int GetState_PinsForPart_ForCurrentMode_Count(Int32 partId)
		{
			return GetStatePinsFor_Count(pin => (pin.GetState_OwnerPartDisplayMode() == DataObject.GetDisplayMode())
				&& (pin.GetState_OwnerPartId() == partId));
		}

        public int GetState_PinsForPartId_ForMode_Count(Int32 partId, Byte mode)
        {
            return GetStatePinsFor_Count(pin => (pin.GetState_OwnerPartDisplayMode() == mode)
            	&& (pin.GetState_OwnerPartId() == partId));
        }

		/// <summary>
		/// Matches designators without case and across all parts and modes, so a pin repeated in
		/// several modes is counted once per mode.
		/// </summary>
		public int GetState_PinsByDesignator_ForAllModes_Count(String pinDesignator)
		{
			return GetStatePinsFor_Count(pin => string.Equals(pin.GetState_Designator(), pinDesignator, StringComparison.OrdinalIgnoreCase));
		}

		public int GetState_PinsForAllParts_ForMode_Count(Byte mode)
		{
			return GetStatePinsFor_Count(pin => pin.GetState_OwnerPartDisplayMode() == mode);
		}

		/// <summary>
		/// Indexes the list left by the last pin-count call; the index must be below that count.
		/// </summary>
		public ISchPin GetState_Pins_Pin(Int32 index)
		{
			return tmpPinList[index];
		}

		/// <summary>
		/// Lookup is by exact designator through a dictionary keyed with the default comparer, so
		/// it is case-sensitive unlike the count by designator; null when not found.
		/// </summary>
		public ISchPin GetState_PinByDesignator_ForCurrentMode(String pinDesignator)
		{
			ISchPin result;
			GetState_PinsForAllParts_ForCurrentMode().TryGetValue(pinDesignator, out result);
			return result;
		}


		/// <summary>
		/// Builds a designator-to-pin map; when several matching pins share a designator, the last
		/// one iterated replaces the earlier ones.
		/// </summary>
		private Dictionary<String, ISchPin> GetState_PinsForAllParts(Func<ISchPin, bool> predicate)
		{
			var results = new Dictionary<String, ISchPin>(); 
			foreach (ISchPin pin in SchIterator.GetObjects<ISchPin>(DataObject, TLookupDepth.eThisObject, new TObjectSet(TObjectId.ePin)))
			{
				if (predicate(pin))
				{
					results[pin.GetState_Designator()] = pin;
				}
			}
			return results;
		}

		private Dictionary<String, ISchPin> GetState_PinsForAllParts_ForCurrentMode()
		{
			return GetState_PinsForAllParts(pin => pin.GetState_OwnerPartDisplayMode() == DataObject.GetDisplayMode());
		}

        public void SetHiddenNetForHiddenPins()
        {
            DataObject.SetHiddenNetForHiddenPins();
        }
		
		/// <summary>
		/// Returns the lowest non-negative number not used as a designator by pins in the current
		/// mode: with pins 0, 1 and 3 the result is 2. The count call fills tmpPinList for the set.
		/// </summary>
		public String GetState_NewPinDesignator()
		{
			GetState_PinsForAllParts_ForCurrentMode_Count();
			var set = new HashSet<String>(from p in tmpPinList select p.GetState_Designator());
			int i = 0;
			while (set.Contains(i.ToString()))
			{
				++i;
			}
			return i.ToString();
		}

		/// <summary>
		/// Inside a schematic library the library's own show-hidden-pins setting wins; once the
		/// container is known not to be a library, the result is cached through checkedInLibAndNot.
		/// With no container yet, the component's own flag is returned and nothing is cached.
		/// </summary>
		public Boolean GetShowHiddenPins()
		{
			bool value = GetState_ShowHiddenPins();
			if (!checkedInLibAndNot && GetState_Container() != null)
			{
				if (GetState_Container().GetState_ObjectId() != TObjectId.eSchLib)
				{
					checkedInLibAndNot = true;
				}
				else
				{
					var lib = GetState_Container() as ISchLib;
					if (lib != null)
					{
						value = lib.GetState_ShowHiddenPins();
					}
				}
			}
			return value;
		}

		/// <summary>
		/// Counts by enumerating the implementation children each time.
		/// </summary>
		public Int32 ImplementationCount()
		{
			return GetAllImplementations().Count();
		}

		/// <summary>
		/// Creates an empty base implementation, adds it as a child and rebuilds the
		/// current-implementation list so the new model takes part in it.
		/// </summary>
		private IImplementation DoAddImplementation()
		{
			var implementation = SchImplementation.Create(new SchDataImplementation(null, TObjectId.eBaseImplementation));
			AddContainedObject(implementation);
			RebuildCurrentImplementationsList();
			return implementation;
		}

		public IImplementation AddImplementation()
		{
			return DoAddImplementation();
		}

		/// <summary>
		/// Name, type and description are filled in after the current list was rebuilt by
		/// DoAddImplementation.
		/// </summary>
		public IImplementation AddImplementation(String modelName, String modelType, String description)
		{
			IImplementation implementation = DoAddImplementation();
			implementation.SetState_ModelName(modelName);
			implementation.SetState_ModelType(modelType);
			implementation.SetState_Description(description);
			return implementation;
		}

		/// <summary>
		/// Removes every implementation child and rebuilds the current list once at the end.
		/// </summary>
		public void RemoveAllImplementations()
		{
			foreach (IImplementation implementation in GetAllImplementations())
			{
				RemoveContainedObject(implementation);				
			}
			RebuildCurrentImplementationsList();
		}

		private void DoRemoveImplementation(IImplementation implementation)
		{
			RemoveContainedObject(implementation);
			RebuildCurrentImplementationsList();
		}

		public void RemoveImplementation(IImplementation implementation)
		{
			DoRemoveImplementation(implementation);
		}

		public ISch_Implementation AddSchImplementation()
		{
			return DoAddImplementation() as ISch_Implementation;
		}

		/// <summary>
		/// Only implementations that also expose IImplementation are removed; anything else is
		/// ignored.
		/// </summary>
		public void RemoveSchImplementation(ISch_Implementation implementation)
		{
			IImplementation scHImplementation = implementation as IImplementation;
			if (scHImplementation != null)
			{
				DoRemoveImplementation(scHImplementation);
			}
		}

		/// <summary>
		/// A component counts as integrated when the document kind derived from its source library
		/// name is IntLibrary, ignoring case.
		/// </summary>
		public bool IsIntegratedComponent()
		{
			return string.Equals("IntLibrary", ClientUtils.Instance.GetDocumentKindFromDocumentPath(DataObject.GetSourceLibraryName()), StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// More than two counts because part 0 is included: PartCount 3 means two real parts.
		/// </summary>
		public bool IsMultiPartComponent()
		{
			return DataObject.GetPartCount() > 2;
		}

		/// <summary>
		/// Decided by the kind of the owning document; a component without an owner document is
		/// neither in a sheet nor in a library.
		/// </summary>
		public bool InSheet()
		{
		    var ownerDocument = GetOwnerDocumentExt();
		    return ownerDocument != null && ownerDocument.GetState_ObjectId() == TObjectId.eSheet;
		}

        public bool InLibrary()
		{
		    var ownerDocument = GetOwnerDocumentExt();
            return ownerDocument != null && ownerDocument.GetState_ObjectId() == TObjectId.eSchLib;
        }

        /// <summary>
        /// Toggles the mirrored flag and mirrors the anchor and every spatial child except
        /// parameters and hyperlinks, which keep their positions.
        /// </summary>
        public void MirrorDontMoveParams(TLocation axis)
		{
			DataObject.SetIsMirrored(!DataObject.GetIsMirrored());
			var locationAbs = GeometryUtils.MirrorCoords(axis, GetState_Location());
            SetState_Location(locationAbs);
            var iter = new SchIterator(DataObject, TLookupDepth.eThisObject);
            iter.AddObjectIdFilter(IteratorHelper.SpatialObjectsExcept( TObjectId.eParameter, TObjectId.eHyperlink));
			foreach (SchBasicContainer container in iter)
			{
				var graphicalObject = container as SCHInterfaces.IGraphicalObject;
				if (graphicalObject != null)
				{
					graphicalObject.Mirror(axis);
				}
			}
		}


		public void UpdatePrimitivesAccessibility()
		{
			DataObject.UpdatePrimitivesAccessibility();
		}

		/// <summary>
		/// Builds the database key string for this component: it finds the library through the
		/// integrated library manager, opens it as a database library if needed, and joins the
		/// values of the parameters named by the table's key fields. Any missing piece, including a
		/// key field with no matching parameter, gives an empty string.
		/// </summary>
		public string GetState_DatabaseLibraryKeys(string delimiter)
		{
			if (string.IsNullOrEmpty(DataObject.GetDatabaseTableName()))
			{
				return string.Empty;
			}
			var kind = GetState_DatabaseLibraryName().GetLibIdentifierKindFromIdentifier();
			string libraryIdentifier = kind.CalculateLibraryIdentifier(GetState_DatabaseLibraryName(), DataObject.GetDatabaseTableName());
			IIntegratedLibraryManager integratedLibraryManager = EDP.Utils.LoadIntegratedLibraryManager();
			if (integratedLibraryManager == null)
			{
				return string.Empty;
			}
			string libraryPath;
			string tableName;
			if (!integratedLibraryManager.FindLibraryInformation(kind, libraryIdentifier, string.Empty, out libraryPath, out tableName))
			{
				return string.Empty;
			}
			string documentKindFromDocumentPath = ClientUtils.Instance.GetDocumentKindFromDocumentPath(libraryPath);
			// Only database and SVN database library documents are accepted.
			if (!"DATABASELIB".Equals(documentKindFromDocumentPath, StringComparison.OrdinalIgnoreCase) && !"SVNDATABASELIB".Equals(documentKindFromDocumentPath, StringComparison.OrdinalIgnoreCase))
			{
				return string.Empty;
			}
			if (DXP.GlobalVars.Client.GetDocumentByPath(libraryPath) == null)
			{
				DXP.GlobalVars.Client.OpenDocument("DATABASELIB", libraryPath);
			}
			var databaseLibDocument = DXP.GlobalVars.Client.GetDocumentByPath(libraryPath) as IDatabaseLibDocument;
			if (databaseLibDocument == null)
			{
				return string.Empty;
			}
			var index = databaseLibDocument.GetTableIndex(GetState_DatabaseTableName());
			if (index == -1)
			{
				return string.Empty;
			}

			if (string.IsNullOrEmpty(delimiter))
				delimiter = DatabaseKeyFieldDelimiter;

			StringBuilder ret = new StringBuilder();

			int keyFieldCount = databaseLibDocument.GetKeyFieldCount(index);
			for (int k = 0; k < keyFieldCount; k++)
			{
				var field = databaseLibDocument.GetKeyField(true, index, k);
				var param = GetState_ParameterByName(field);
				if (param == null)
				{
					return string.Empty;
				}
				// Each value is prefixed by the delimiter and the leading one is removed
				// afterwards: keys Part Number and Value with 123 and 10k and delimiter | give
				// 123|10k.
				ret.Append(delimiter + param.GetState_Text());
			}
			if (ret.Length > 0)
			{
				ret.Remove(0, delimiter.Length);
			}
			
			return ret.ToString();
		}

        public ISchParameter GetState_Comment()
        {
            return comment;     
        }
        
        private IVariantOption variantOption;
		public IVariantOption GetState_VariantOption()
		{
			return variantOption;
		}

		public void SetState_VariantOption(IVariantOption value)
		{
			variantOption = value;
		}
        public Boolean GetState_UseLibraryName()
		{
			return DataObject.GetUseLibraryName();
		}

        public Boolean GetState_UseDBTableName()
        {
            return DataObject.GetUseDBTableName();
        }

        /// <summary>
        /// No identifier when the library name is not used or the source library name is empty;
        /// otherwise the kind is derived from the name.
        /// </summary>
        public TLibIdentifierKind GetState_LibIdentifierKind()
        {
            if (!DataObject.GetUseLibraryName() || string.IsNullOrEmpty(DataObject.GetSourceLibraryName()) || string.IsNullOrEmpty(DataObject.GetSourceLibraryName()))
            {
                return TLibIdentifierKind.No_Identifier;
            }
            return DataObject.GetSourceLibraryName().GetLibIdentifierKindFromIdentifier();
        }

        /// <summary>
        /// The table name takes part in the identifier only while UseDBTableName is set.
        /// </summary>
        public string GetState_LibraryIdentifier()
        {
            if (DataObject.GetUseDBTableName())
            {
                return GetState_LibIdentifierKind().CalculateLibraryIdentifier( DataObject.GetSourceLibraryName(), DataObject.GetDatabaseTableName());
            }
            return GetState_LibIdentifierKind().CalculateLibraryIdentifier(DataObject.GetSourceLibraryName(), string.Empty);
        }

        public string GetState_DesignItemId()
        {
            return DataObject.GetDesignItemId();
        }

        public string GetState_SymbolReference()
        {
            return DataObject.GetLibReference();
        }

		public void SetState_UseLibraryName(Boolean value)
		{
			DataObject.SetUseLibraryName(value);
		}

        public void SetState_UseDBTableName(Boolean value)
        {
            DataObject.SetUseDBTableName(value);
        }

        public void SetState_DesignItemId(string value)
        {
            DataObject.SetDesignItemId(value);
        }

        public void SetState_SymbolReference(string value)
        {
            DataObject.SetLibReference(value);
        }

		/// <summary>
		/// Fills the design item id: from the database key values when a table name is set,
		/// otherwise from the library reference.
		/// </summary>
		public void ConvertLibraryData_OldToNew()
		{
            if (!string.IsNullOrEmpty(DataObject.GetDatabaseTableName()))
            {
                DataObject.SetDesignItemId(GetState_DatabaseLibraryKeys(DatabaseKeyFieldDelimiter));
            }
            else
            {
                DataObject.SetDesignItemId(DataObject.GetLibReference());
            }
        }

		/// <summary>
		/// Stores the orientation without rotating any children, unlike SetState_Orientation.
		/// </summary>
		public void SetState_OrientationWithoutRotating(TRotationBy90 value)
		{
			DataObject.SetOrientation(value);
		}

		public ISch_Parameter AddSchParameter()
		{
			return AddParameter() as ISch_Parameter;
		}

        /// <summary>
        /// Tries the supplier manager's suggested keyword parameters in order and returns the first
        /// non-empty value: Comment maps to the comment display string, Description to the
        /// component description, Name to the library reference, any other to the parameter of that
        /// name.
        /// </summary>
        public String SuggestedSearchKeywords()
        {
            var supplierManager = EDP.Utils.GetSupplierManager();
            var suggestedKeywordsCount = supplierManager.GetSuggestedKeywordParameterCount();

            var result = String.Empty;

            for (int i = 0; i < suggestedKeywordsCount; i++)
            {
                var suggestedKeyword = supplierManager.GetSuggestedKeywordParameter(i);

                if ("Comment".Equals(suggestedKeyword, StringComparison.OrdinalIgnoreCase) && GetState_Comment() != null)
                    result = GetState_Comment().GetState_DisplayString();
                else if ("Description".Equals(suggestedKeyword, StringComparison.OrdinalIgnoreCase))
                    result = DataObject.GetComponentDescription();
                else if ("Name".Equals(suggestedKeyword, StringComparison.OrdinalIgnoreCase))
                    result = DataObject.GetLibReference();
                else
                {
                    var param = GetState_ParameterByName(suggestedKeyword);
                    if (param != null)
                        result = param.GetState_Text();
                }

                if (!string.IsNullOrEmpty(result))
                    break;
            }

            return result;
        }

		/// <summary>
		/// The flag is kept inverted in a hidden, fully read-only system parameter placed at the
		/// component location and created on first use: true stores False and false stores True.
		/// </summary>
		public void SetState_IsUserConfigurable(bool value)
		{
			var name = Consts.cSystemParameterNames[TSystemParameterKind.eSystemParameter_IsNotConfigurable];
			var param = GetState_ParameterByName(name);
			if (param == null)
			{
				param = DoAddParameter();
				param.SetState_Name(name);
				param.SetState_Location(GetState_Location());
				param.SetState_ReadOnlyState(TParameter_ReadOnlyState.eReadOnlyCompletely);
				param.SetState_IsHidden(true);
			}
			param.SetState_Text(value ? "False" : "True");
		}

        /// <summary>
        /// A missing parameter reads as not configurable; otherwise the stored text is inverted.
        /// </summary>
        public bool GetState_IsUserConfigurable()
        {
			var name = Consts.cSystemParameterNames[TSystemParameterKind.eSystemParameter_IsNotConfigurable];
			var param = GetState_ParameterByName(name);
			return param != null && !DelphiUtils.StrToBool(param.GetState_Text());
		}

		/// <summary>
		/// Only direct children of the base implementation kind are returned.
		/// </summary>
		private IEnumerable<IImplementation> GetAllImplementations()
		{
			return SchIterator.GetObjects<IImplementation>(DataObject, TLookupDepth.eThisObject, TObjectId.eBaseImplementation);
		}

		/// <summary>
		/// Filters lazily, so the predicate runs while the caller enumerates.
		/// </summary>
		private IEnumerable<IImplementation> GetAllImplementations(Predicate<IImplementation> predicate)
		{
			foreach (IImplementation implementation in GetAllImplementations())
			{
				if (predicate(implementation))
				{
					yield return implementation;
				}
			}
			yield break;
		}

		/// <summary>
		/// First implementation whose model name matches without case, or null.
		/// </summary>
		public IImplementation GetState_ImplementationByModelName(String modelName)
		{
			return GetAllImplementations(implementation => string.Equals(modelName, implementation.GetState_ModelName(), StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
		}

		public IImplementation GetState_ImplementationByModelNameAndType(String modelName, String modelType)
		{
			return GetAllImplementations(implementation => string.Equals(modelName, implementation.GetState_ModelName(), StringComparison.OrdinalIgnoreCase)
				&& string.Equals(modelType, implementation.GetState_ModelType(), StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
		}

		/// <summary>
		/// First implementation that is current and has the given model type, ignoring case; used
		/// for footprints with PCBLIB and for simulation with SIM.
		/// </summary>
		public IImplementation GetState_ImplementationCurrentByModelType(String modelType)
		{
			return GetAllImplementations(implementation => implementation.GetState_IsCurrent() &&
                string.Equals(modelType, implementation.GetState_ModelType(), StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
		}

		public IDesignator GetState_Designator()
		{
			return designator;
		}

		/// <summary>
		/// Command status display is switched off during the save and switched back on in finally
		/// even when saving throws.
		/// </summary>
		public void SaveToFile(String vfsAddress)
		{
            try
            {
                SchDataModel.Instance.Helper.SetCommandShowStatus(false);
                SchLibQuickWriter.SaveComponentToLibrary(this, vfsAddress);
            }
            finally
            {
                SchDataModel.Instance.Helper.SetCommandShowStatus(true);
            }
		}
        
        public String GetState_ConfigurationParameters()
        {
			var param = GetState_ParameterByName(Consts.cSystemParameterNames[TSystemParameterKind.eSystemParameter_ConfigurationParameters]);
			if (param != null)
			{
				return param.GetState_Text();
			}
			return String.Empty;
        }

        /// <summary>
        /// Only updates an existing configuration parameter; nothing is created when it is missing.
        /// </summary>
        public void SetState_ConfigurationParameters(String value)
        {
			ISchParameter param = GetState_ParameterByName(Consts.cSystemParameterNames[TSystemParameterKind.eSystemParameter_ConfigurationParameters]);
			if (param != null)
			{
				param.SetState_Text(value);
			}
        }

		/// <summary>
		/// Returns the text before the first digit or ?, or the whole string if neither appears:
		/// U12 gives U, R?1 gives R.
		/// </summary>
		private String GetPartPrefix(String designator)
		{
			for (int i = 0; i < designator.Length; i++)
			{
				if (char.IsDigit(designator[i]) || designator[i] == '?')
					return designator.Substring(0, i);
			}

			return designator;
		}

		/// <summary>
		/// Turns a designator such as U12 into U?.
		/// </summary>
		public void ResetDesignator()
		{
			designator?.SetState_Text(GetPartPrefix(designator.GetState_Text()) + "?");
		}

        /// <summary>
        /// Variant component for this placement; either a shared component from the project
        /// variants library or a private copy, as recorded in variantComponentReplicated.
        /// </summary>
        private ISchComponent variantComponent;

        /// <summary>
        /// True once a valid library link was given, even if no variant component could be found.
        /// </summary>
        private bool hasVariantComponent;

        public ISchComponent GetState_VariantComponent()
        {
            return variantComponent;
        }

        /// <summary>
        /// Scans the variants library for the first component that matches the link: vault-linked
        /// links match on vault, item and revision GUIDs, others on design item id, source library
        /// name and table name; nulls count as empty and case is ignored.
        /// </summary>
        private ISchComponent GetSchComponent(ISchLib variantSchLibrary, IComponentLibraryLink libraryLink)
        {
            string vaultGUID = libraryLink.DM_VaultGUID() ?? string.Empty;
            string itemGUID = libraryLink.DM_ItemGUID() ?? string.Empty;
            string revisionGUID = libraryLink.DM_RevisionGUID() ?? string.Empty;
            string designItemID = libraryLink.DM_DesignItemID() ?? string.Empty;
            string sourceLibraryName = libraryLink.DM_SourceLibraryName() ?? string.Empty;
            string databaseTableName = libraryLink.DM_DatabaseTableName() ?? string.Empty;
            bool isLinkedToVault = libraryLink.DM_IsLinkedToVault();

            SchDataLibraryIterator variantComponentIterator = new SchDataLibraryIterator(variantSchLibrary.GetSchDataContainer() as ISchDataLibrary);
            variantComponentIterator.AddObjectIdFilter(new TObjectSet(TObjectId.eComponent));
            foreach (ISchDataObject variantComponentDataObject in variantComponentIterator)
            {
                ISchComponent variantComponent = variantComponentDataObject.GetOwner() as ISchComponent;
                if (variantComponent != null &&
                    (isLinkedToVault
                        ? string.Equals(vaultGUID, variantComponent.GetState_VaultGUID() ?? string.Empty, StringComparison.OrdinalIgnoreCase) &&
                          string.Equals(itemGUID, variantComponent.GetState_ItemGUID() ?? string.Empty, StringComparison.OrdinalIgnoreCase) &&
                          string.Equals(revisionGUID, variantComponent.GetState_RevisionGUID() ?? string.Empty, StringComparison.OrdinalIgnoreCase)
                        : string.Equals(designItemID, variantComponent.GetState_DesignItemId() ?? string.Empty, StringComparison.OrdinalIgnoreCase) &&
                          string.Equals(sourceLibraryName, variantComponent.GetState_SourceLibraryName() ?? string.Empty, StringComparison.OrdinalIgnoreCase) &&
                          string.Equals(databaseTableName, variantComponent.GetState_DatabaseTableName() ?? string.Empty, StringComparison.OrdinalIgnoreCase)
                    )
                )
                {
                    return variantComponent;
                }
            }
            return null;
        }

        /// <summary>
        /// The variants library is looked up by the focused project's full path with Variants
        /// appended; null when there is no real project or that path does not give a schematic
        /// library document.
        /// </summary>
        private ISchComponent LoadComponentFromProjectVariantsLibrary(IComponentLibraryLink libraryLink)
        {
            IWorkspace workspace = DXP.GlobalVars.DXPWorkSpace as IWorkspace;
            using (var project = new ComWrapperExt<IProject>(workspace?.DM_FocusedProject(), workspace, false))
            {
                if (project.Value == null || project.Value.DM_ObjectKind() == TWorkspaceObjectId.eWS_ObjKind_Other)
                {
                    return null;
                }
                IClient client = DXP.GlobalVars.Client;
                string variantsLibPath = project.Value.DM_ProjectFullPath() + "Variants";
                using (var variantsDocument = new ComWrapperExt<IServerDocument>(client.GetDocumentByPath(variantsLibPath), client, false))
                {
                    if (variantsDocument.Value == null || !(variantsDocument.Value is ISCHLibrary_DocumentInterface variantSchLibraryDocument))
                    {
                        return null;
                    }
                    ISchLib variantSchLibrary = variantSchLibraryDocument.GetISchLibrary();
                    if (variantSchLibrary != null)
                    {
                        return GetSchComponent(variantSchLibrary, libraryLink);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the variant component for a library link: first in the project variants library as
        /// a shared reference, otherwise as a private copy of the global component template filled
        /// with the link's identity and updated quietly from the library. If that update fails, the
        /// copy is released and both flags are cleared.
        /// </summary>
        public void SetVariantComponentFromLibLink(IComponentLibraryLink libraryLink)
        {
            // Any previous variant component is released first, so an invalid link leaves the
            // component with none.
            ReleaseVariantComponent();
            if (libraryLink == null || !libraryLink.DM_IsValid())
            {
                return;
            }

            hasVariantComponent = true;
            variantComponentReplicated = false;
            variantComponent = LoadComponentFromProjectVariantsLibrary(libraryLink);
            if (variantComponent != null)
            {
                return;
            }


            // For example, the component symbol references in the database library can be changed on database library save, etc.
            // So we need to create our own copy of the variant SchComponent. All changes will only affect this copy.
            variantComponentReplicated = true;
            variantComponent = ObjectsFactory.Instance.GetGlobalCopy<ISchComponent>(TObjectId.eComponent, GetOwnerDocumentExt().GetState_UnitSystem());
            if (variantComponent == null)
            {
                return;
            }
            variantComponent.SetState_SymbolReference(libraryLink.DM_SymbolReference());
            variantComponent.SetState_DesignItemId(libraryLink.DM_DesignItemID());
            variantComponent.SetState_UseLibraryName(libraryLink.DM_UseLibraryName());
            variantComponent.SetState_SourceLibraryName(libraryLink.DM_SourceLibraryName());
            variantComponent.SetState_UseDBTableName(libraryLink.DM_UseDBTableName());
            variantComponent.SetState_DatabaseTableName(libraryLink.DM_DatabaseTableName());
            variantComponent.SetState_VaultGUID(libraryLink.DM_VaultGUID());
            variantComponent.SetState_ItemGUID(libraryLink.DM_ItemGUID());
            variantComponent.SetState_RevisionGUID(libraryLink.DM_RevisionGUID());
            if (!((SchComponent)variantComponent).DoUpdateComponentFromLibrary(variantComponent.GetState_DesignItemId(), true, null))
            {
                ReleaseVariantComponent();
                hasVariantComponent = false;
                variantComponentReplicated = false;
            }
        }

        public bool GetState_HasVariantComponent()
        {
            return hasVariantComponent;
        }

		public String GetState_VaultGUID()
		{
			return DataObject.GetVaultGUID();
		}

		public String GetState_ItemGUID()
		{
			return DataObject.GetItemGUID();
		}

		public String GetState_RevisionGUID()
		{
			return DataObject.GetRevisionGUID();
		}

		public String GetState_SymbolVaultGUID()
		{
			return DataObject.GetSymbolVaultGUID();
		}

		public String GetState_SymbolItemGUID()
		{
			return DataObject.GetSymbolItemGUID();
		}

		public String GetState_SymbolRevisionGUID()
		{
			return DataObject.GetSymbolRevisionGUID();
		}

		/// <summary>
		/// Custom display mode names are stored per mode index on the data object.
		/// </summary>
		public String GetState_CustomDisplayModeName(Byte displayMode)
		{
			return DataObject.GetCustomDisplayModeName(displayMode);
		}

        public void SetState_CustomDisplayModeName(Byte displayMode, String value)
		{
			DataObject.SetCustomDisplayModeName(displayMode, value);
		}

        public void SetState_VaultGUID(String value)
		{
			DataObject.SetVaultGUID(value);
		}

        public void SetState_ItemGUID(String value)
		{
			DataObject.SetItemGUID(value);
		}

        public void SetState_RevisionGUID(String value)
		{
			DataObject.SetRevisionGUID(value);
		}

        public void SetState_SymbolVaultGUID(String value)
		{
			DataObject.SetSymbolVaultGUID(value);
		}

        public void SetState_SymbolItemGUID(String value)
		{
			DataObject.SetSymbolItemGUID(value);
		}

        public void SetState_SymbolRevisionGUID(String value)
		{
			DataObject.SetSymbolRevisionGUID(value);
		}

        /// <summary>
        /// Pairs with UpdatePart_PostProcess: the component is redrawn and, when a robot manager is
        /// registered, a start message is broadcast; the post step broadcasts the end message and
        /// redraws.
        /// </summary>
        public void UpdatePart_PreProcess()
        {
            GraphicallyInvalidate();
            IoCProvider.ResolveOptional<IRobotManager>()?.SendMessage(this, Rt_Schematic.Consts.c_BroadCast, (UInt16)IRobotTypes.RobotMessageID.PartUpdateProcessStart, Rt_Schematic.Consts.c_NoEventData);
        }

        public void UpdatePart_PostProcess()
        {
            IoCProvider.ResolveOptional<IRobotManager>()?.SendMessage(this, Rt_Schematic.Consts.c_BroadCast, (UInt16)IRobotTypes.RobotMessageID.PartUpdateProcessEnd, Rt_Schematic.Consts.c_NoEventData);
            GraphicallyInvalidate();
        }

        private bool selectedInLibrary;

        public bool GetState_SelectedInLibrary()
        {
            return selectedInLibrary;
        }

        public void SetState_SelectedInLibrary(bool value)
        {
            selectedInLibrary = value;
        }

		/// <summary>
		/// Walks ParameterName0, ParameterName1 and so on until an index is missing and reports
		/// whether any name equals parameterValue, ignoring case; values are not looked at.
		/// </summary>
		public bool UserParameterExists(string parameters, string parameterValue)
		{
			var parametersDictionary = ParameterUtils.ParseParametersStateString(parameters);
            int paramIndex = 0;            
            while (parametersDictionary.TryGetValue(string.Format("ParameterName{0}", paramIndex), out string paramName))
            {
                if (string.Equals(paramName, parameterValue, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
                paramIndex++;
            }
            return false;
		}

        /// <summary>
        /// Set to true by DeleteInactivePartPrimitives.
        /// </summary>
        private bool hasOnlyCurrentPartInfo;

        public void ValidateImplementationsCurrentState()
        {
            DataObject.ValidateImplementationsCurrentState();
        }

		/// <summary>
		/// The list is cleared before filling, so callers can reuse it.
		/// </summary>
		public void GetState_AllImplementations(ISafeInterfaceList list)
		{
			list.Clear_ISafeInterfaceList();
			foreach (IImplementation implementation in GetAllImplementations())
			{
				list.Add_ISafeInterfaceList(implementation);
			}
		}

		public void GetState_ImplementationsByModelType(ISafeInterfaceList list, string modelType)
		{
			list.Clear_ISafeInterfaceList();
			foreach(IImplementation implementation in GetAllImplementations(implementation => string.Equals(modelType, implementation.GetState_ModelType(), StringComparison.OrdinalIgnoreCase)))
			{				
				list.Add_ISafeInterfaceList(implementation);
			}
		}

		public void GetState_ImplementationsByModelNameAndType(ISafeInterfaceList list, String modelName, String modelType)
		{
			list.Clear_ISafeInterfaceList();
			foreach (IImplementation implementation in GetAllImplementations(implementation => string.Equals(modelName, implementation.GetState_ModelName(), StringComparison.OrdinalIgnoreCase)
				&& string.Equals(modelType, implementation.GetState_ModelType(), StringComparison.OrdinalIgnoreCase)))
			{
				list.Add_ISafeInterfaceList(implementation);
			}
		}

		public void RemoveAndFreeDefinerFromAllImplementations(String designatorInterface)
		{
			foreach (IImplementation implementation in GetAllImplementations())
			{
				implementation.RemoveAndFreeDefiner(designatorInterface);
			}
		}

		/// <summary>
		/// Must follow any change to implementation children so the data object's current list
		/// matches them.
		/// </summary>
		public void RebuildCurrentImplementationsList()
		{
			DataObject.RebuildCurrentImplementationList();
		}

		/// <summary>
		/// Locks every implementation only for components from an integrated library.
		/// </summary>
		public void LockImplementationsIfIntegrated()
		{
			if (!IsIntegratedComponent())
			{
				return;
			}
			foreach (IImplementation implementation in GetAllImplementations())
			{
				implementation.LockImplementation();
			}
		}

		/// <summary>
		/// Clears both the normal and the database lock on every implementation.
		/// </summary>
		public void UnlockAllImplementations()
		{
			foreach (IImplementation implementation in GetAllImplementations())
			{
				implementation.UnLockImplementation();
                implementation.UnLockDatabaseImplementation();
			}
		}

		/// <summary>
		/// The stored orientation is updated before the base class rotates the children.
		/// </summary>
		public override void RotateBy90(TLocation center, TRotationBy90 rotateBy)
		{
            DoRotateBy90(center, rotateBy);
            base.RotateBy90(center, rotateBy);
        }

        /// <summary>
        /// Orientation is an index 0 to 3 in quarter turns; the rotation is added when not mirrored
        /// and subtracted when mirrored, wrapping at 4. Orientation 3 rotated by 2 gives 1
        /// unmirrored, and orientation 1 rotated by 2 gives 3 when mirrored.
        /// </summary>
        private void DoRotateBy90(TLocation center, TRotationBy90 rotation)
        {
            var orientation = (int)DataObject.GetOrientation();
            
            if (DataObject.GetIsMirrored())
            {
                orientation -= (int)rotation;

                if (orientation < 0)
                {
                    orientation += 4;
                }
            }
            else
            {
                orientation += (int)rotation;

                if (orientation > 3)
                {
                    orientation -= 4;
                }
            }

			DataObject.SetOrientation((TRotationBy90)orientation);
        }

		/// <summary>
		/// Updates the stored orientation and rotates every spatial child except parameters and
		/// hyperlinks, which keep their positions.
		/// </summary>
		public void RotateBy90DontMoveParams(TLocation center, TRotationBy90 rotation)
		{
		    DoRotateBy90(center, rotation);

            var iter = new SchIterator(DataObject, TLookupDepth.eThisObject);
            iter.AddObjectIdFilter(IteratorHelper.SpatialObjectsExcept(TObjectId.eParameter, TObjectId.eHyperlink));
			foreach (SchBasicContainer container in iter)
			{
				var graphicalObject = container as SCHInterfaces.IGraphicalObject;
				if (graphicalObject != null)
				{
					graphicalObject.RotateBy90(center, rotation);
				}
			}

		}

        /// <summary>
        /// Like RotateBy90DontMoveParams, but only autopositioned parameters are left in place;
        /// fixed parameters rotate with the body.
        /// </summary>
        public void RotateBy90DontMoveAutoposParams(TLocation center, TRotationBy90 rotation)
        {
            DoRotateBy90(center, rotation);

            var iter = new SchIterator(DataObject, TLookupDepth.eThisObject);
            iter.AddObjectIdFilter(RtSchematicExt.SpatialObjectsSet);
            foreach (SchBasicContainer container in iter)
            {
                var graphicalObject = container as IGraphicalObject;
                if (graphicalObject != null)
                {
					var param = container as ISchParameter;
					if (param == null || !param.GetState_Autoposition())
					{
						graphicalObject.RotateBy90(center, rotation);
					}
                }
            }

        }

        /// <summary>
        /// Create a hash of the symbol graphical content
        /// </summary>
        /// <returns>The MD5 of the string containing all the symbol graphical content.</returns>
        public string GetGraphicalHash()
        {
            // Collects the per-object hashes of the listed primitive kinds, skips empty ones and
            // sorts them so child order does not change the result, then takes the MD5 digest of
            // the hashes joined with |.
            var objHashList = new List<String>();

            var iter = new SchIterator(DataObject, TLookupDepth.eThisObject);                       
            iter.AddObjectIdFilter(new TObjectSet(TObjectId.ePolyline,
                TObjectId.ePolygon,
                TObjectId.eEllipse,
                TObjectId.eEllipticalArc,
                TObjectId.eArc,
                TObjectId.eRoundRectangle,
                TObjectId.eRectangle,
                TObjectId.eLine,
                TObjectId.eBezier,
                TObjectId.eParabolicArc,
                TObjectId.eNetLabel,
                TObjectId.ePowerObject,
                TObjectId.ePort,
                TObjectId.eSymbol,
                TObjectId.ePin,
                TObjectId.eHarnessConnector));
            foreach (SchBasicContainer container in iter)
            {
                var graphicalObject = container as IGraphicalObject;
                if (graphicalObject != null)
                {
                    var hash = graphicalObject.GetHash();

                    if (hash.Length > 0)
                        objHashList.Add(hash);
                }
            }

            objHashList.Sort();

            var objHash = RtMD5Ex.FullStringMD5Digest(string.Join("|", objHashList));
            return objHash;
        }

		/// <summary>
		/// Adds the designator without ? marks, and optionally the name and description, to the
		/// graphical hash; entries are sorted before hashing. R? and R therefore give the same
		/// hash.
		/// </summary>
		public String GetFullHash(Boolean includeName, Boolean includeDescription)
		{
            var list = new List<string> {"GraphicalHash=" + GetGraphicalHash()};

            if (designator != null)
            {
                var designatorString = designator.GetState_Text().Replace("?", "");
                list.Add("Designator=" + designatorString);
            }

            if (includeName)
            {
                list.Add("Name=" + GetState_LibReference());
            }

            if (includeDescription)
            {
                list.Add("Description=" + GetState_ComponentDescription());
            }

            list.Sort();
            return RtMD5Ex.FullStringMD5Digest(string.Join("|", list));
		}

		/// <summary>
		/// Sets every autopositioned parameter and hyperlink to bottom-left justification before
		/// OffsetParameters_Default moves them by location.
		/// </summary>
		private void ResetAllTextJustification()
		{
			foreach (ISchParameter param in SchIterator.GetObjects<ISchParameter>(DataObject, TLookupDepth.eThisObject, new TObjectSet(TObjectId.eParameter, TObjectId.eHyperlink)))
			{
				if (param.GetState_Autoposition())
				{
					param.SetState_Justification(TTextJustification.eBottomLeft);
				}
			}
		}

		/// <summary>
		/// Picks the first direct or nested parameter of the current part that is neither
		/// configurable nor hidden; the designator is the fallback when none exists.
		/// </summary>
		private ISchParameter GetFirstAutoPositionedVisibleParameter()
		{
			var iterator = new SchIterator(DataObject, TLookupDepth.eAllChildren, TObjectId.eParameter);
			iterator.AddFilter_CurrentPartPrimitives();
            iterator.AddFilter(new SchDataIteratorFilterOrdinal(TObjectAttribute.eIsConfigurable, SchDataIteratorFilterAbstract.BoolToInt(false)));
			iterator.AddFilter(new SchDataIteratorFilterOrdinal(TObjectAttribute.eIsHidden, SchDataIteratorFilterAbstract.BoolToInt(false)));
			if (iterator.Any())
				return iterator.First() as ISchParameter;
			return GetState_Designator();
		}

        /// <summary>
        /// Reports which sides have pins in the current part: orientation 0 counts as right, 90 as
        /// top, 180 as left and 270 as bottom. Hidden pins only count when hidden pins are shown,
        /// and the scan stops once all four sides are seen.
        /// </summary>
        private void GetState_PinsPosition(out Boolean anyTopPins, out Boolean anyBottomPins, out Boolean anyLeftPins, out Boolean anyRightPins)
		{
			anyTopPins = false;
			anyBottomPins = false;
			anyLeftPins = false;
			anyRightPins = false;
			var iterator = new SchIterator(DataObject, TLookupDepth.eAllChildren);
            var objectSet = new TObjectSet(TObjectId.ePin);
			iterator.AddFilter_ObjectSet(ref objectSet);
			iterator.AddFilter_CurrentPartPrimitives();
			foreach (var pin in iterator.GetObjects<ISchPin>())
			{
				if (!pin.GetState_IsHidden() || DataObject.GetShowHiddenPins())
				{
					switch (pin.GetState_Orientation())
					{
						case TRotationBy90.eRotate0:
						anyRightPins = true;
						break;
						case TRotationBy90.eRotate90:
						anyTopPins = true;
						break;
						case TRotationBy90.eRotate180:
						anyLeftPins = true;
						break;
						case TRotationBy90.eRotate270:
						anyBottomPins = true;
						break;
					}
					if (anyRightPins & anyTopPins & anyLeftPins & anyBottomPins)
					{
						break;
					}
				}
			}
		}
        
		/// <summary>
		/// Lays out the designator and the main parameter around the body according to the sides
		/// that carry pins, then stacks the other visible autopositioned parameters below the main
		/// one. Only autopositioned objects move.
		/// </summary>
		public override void OffsetParameters_Default()
		{
			// The first rectangle covers the body only, leaving out parameters, pins and
			// hyperlinks; the second also includes pins but leaves out no-ERC markers and net
			// labels.
			var curPositionCalculator = new BoundingRectangle.BrExcludeObjectSetAndHiddenObjects(
				this, new TObjectSet(TObjectId.eParameter, TObjectId.ePin, TObjectId.eHyperlink));
			Basic.TCoordRect curComponentBoundingRect = curPositionCalculator.Calculate();
			var positionCalculator = new BoundingRectangle.BrExcludeObjectSetAndHiddenObjects(
				this, new TObjectSet(TObjectId.eNoObjectId, TObjectId.eParameter, TObjectId.eHyperlink, TObjectId.eNoERCMarker, TObjectId.eNetLabel));
			Basic.TCoordRect componentBoundingRect = positionCalculator.Calculate();
			// If the component is placed in one mode or has no pins the first calculation gives the wrong result.
			if (GeometryUtils.RectangleEqualRectangle(curComponentBoundingRect, RtSchematicExt.DefaultMaxMinRect))
			{
				curComponentBoundingRect = componentBoundingRect;
			}			

			ResetAllTextJustification();

			// The comment is the main parameter when it is visible and autopositioned; otherwise
			// the first visible non-configurable parameter of the current part is used.
			ISchParameter mainDesignator = (comment == null || comment.GetState_IsHidden() || !comment.GetState_Autoposition()) ? GetFirstAutoPositionedVisibleParameter() : comment;
			Int32 mainDesignatorHeight = mainDesignator == null ? 0 : mainDesignator.GetState_YSize();
			GetState_PinsPosition(out Boolean anyTopPins, out Boolean anyBottomPins, out Boolean anyLeftPins, out Boolean anyRightPins);
			// With no top or bottom pins, and likewise with only bottom pins, the designator goes
			// to the body's left at the full top and the main parameter sits at the full bottom
			// minus its height.
			if (!anyTopPins && !anyBottomPins)
			{
				if (designator.GetState_Autoposition())
				{
					designator.MoveToXY(curComponentBoundingRect.Left, componentBoundingRect.Top);
				}
				if ((mainDesignator != null) && mainDesignator.GetState_Autoposition())
				{
					mainDesignator.MoveToXY(curComponentBoundingRect.Left, componentBoundingRect.Bottom - mainDesignatorHeight);
				}
			}
			else if (!anyTopPins)
			{
				if (designator.GetState_Autoposition())
				{
					designator.MoveToXY(curComponentBoundingRect.Left, componentBoundingRect.Top);
				}
				if ((mainDesignator != null) && mainDesignator.GetState_Autoposition())
				{
					mainDesignator.MoveToXY(curComponentBoundingRect.Left, componentBoundingRect.Bottom - mainDesignatorHeight);
				}
			}
			else if (!anyBottomPins)
			{
				if (designator.GetState_Autoposition())
				{
					this.designator.MoveToXY(curComponentBoundingRect.Left, componentBoundingRect.Bottom - designator.GetState_YSize());
				}
				if ((mainDesignator != null) && mainDesignator.GetState_Autoposition())
				{
					mainDesignator.MoveToXY(curComponentBoundingRect.Left, componentBoundingRect.Bottom - mainDesignatorHeight - designator.GetState_YSize());
				}
			}
			else
			{
				// With pins on both top and bottom the pair moves to the right edge of the full
				// rectangle, shifted down by the designator height when there are no right pins.
				if (!anyRightPins)
				{
					if (designator.GetState_Autoposition())
					{
						designator.MoveToXY(componentBoundingRect.Right, curComponentBoundingRect.Top - designator.GetState_YSize());
					}
					if ((mainDesignator != null) && mainDesignator.GetState_Autoposition())
					{
						mainDesignator.MoveToXY(componentBoundingRect.Right, curComponentBoundingRect.Top - mainDesignatorHeight - designator.GetState_YSize());
					}
				}
				else
				{
					if (designator.GetState_Autoposition())
					{
						designator.MoveToXY(componentBoundingRect.Right, curComponentBoundingRect.Top);
					}
					if ((mainDesignator != null) && mainDesignator.GetState_Autoposition())
					{
						mainDesignator.MoveToXY(componentBoundingRect.Right, curComponentBoundingRect.Top - mainDesignatorHeight);
					}
				}
			}
			// Each further parameter goes one own height lower than the previous one at the main
			// parameter's x: main at y 1000 with heights of 100 gives 900, then 800.
			Int32 x = mainDesignator.GetState_Location().X;
			Int32 y = mainDesignator.GetState_Location().Y;
            foreach (var item in SchIterator.GetObjects<ISchParameter>(DataObject, TLookupDepth.eThisObject, new TObjectSet(TObjectId.eParameter)))
			{
                if (mainDesignator != item)
				{
					if (!item.GetState_IsHidden() || DataObject.GetShowHiddenFields())
					{
						if (item.GetState_Autoposition())
						{
							y = y - item.GetState_YSize();
							item.MoveToXY(x, y);
						}
					}
				}
			}
		}

		/// <summary>
		/// Opens the pin editor with no preselected pins.
		/// </summary>
		public bool EditPins()
		{
			return EditPinsWithSelection(null);
		}

		/// <summary>
		/// Needs both the vault and the revision GUID; database components, which only carry a
		/// design item id, get the not-found message instead.
		/// </summary>
		public void ShowInVaultExplorer()
		{
			// For database symbols, GUIDS are empty, only designItemId is available
			if (!String.IsNullOrEmpty(DataObject.GetVaultGUID())
				&& !String.IsNullOrEmpty(DataObject.GetRevisionGUID()))
			{
				var client = DXP.GlobalVars.Client;
				using (var serverModule = new ComWrapperExt<IEDesignDataInterface>(client.GetServerModuleByName("EDesignData") as IEDesignDataInterface, client, false))
				{
					IEDesignDataInterface designData = serverModule.Value;
					if (designData == null) return;

					IEDesignData_ReleaseManager releaseManager = designData.GetState_ReleaseManager();
					if (releaseManager == null) return;

					releaseManager.ShowInVaultExplorer(DataObject.GetVaultGUID(), string.Empty, DataObject.GetItemGUID(), DataObject.GetRevisionGUID());
				}
			}
			else
			{
				DXP.Utils.ShowInfo("Component not found in libraries", "");
			}
		}

		/// <summary>
		/// Components without a vault GUID are searched through the library interface by identifier
		/// and design item id; vault components are looked up in their installed vault by design
		/// item id first and item GUID second. The outcome is shown as an info message.
		/// </summary>
		public void ValidateLink()
		{
			if (String.IsNullOrEmpty(GetState_VaultGUID()))
			{
				string text = string.Empty;
				var libraryInterface = EDP.Utils.GetLibraryInterface();
				if (null != libraryInterface)
				{
					text = libraryInterface.FindComponentDisplayPath(GetState_LibIdentifierKind(), GetState_LibraryIdentifier(), DataObject.GetDesignItemId());
				}
				if (String.IsNullOrEmpty(text))
				{
					DXP.Utils.ShowInfo("Component not found in libraries", "");
				}
				else
				{
					DXP.Utils.ShowInfo("Component found in: " + text, "");
				}
			}
			else
			{
				var vaultManager = IoCProvider.Resolve<IEDMS_VaultManager>();
				using (var vaultWrapper = new ComWrapperExt<IEDMS_Vault>(vaultManager.GetInstalledVaultByGUID(DataObject.GetVaultGUID()), vaultManager, false))
				{
					IEDMS_Vault vault = vaultWrapper.Value;
					if (vault == null)
					{
						DXP.Utils.ShowInfo("Vault not found", "");
					}
					else
					{
						IULB_Item item = vault.ItemByHRID(DataObject.GetDesignItemId());
						item = item ?? vault.ItemByGUID(DataObject.GetItemGUID());
						if (item == null)
						{
							DXP.Utils.ShowInfo("Component not found", "");
						}
						else
						{
							DXP.Utils.ShowInfo("Component found", "");
						}
					}
				}
			}
		}

		/// <summary>
		/// Replace component with a component found in the library configured in the options 
		/// </summary>
		/// <returns></returns>
		public TReplaceComponentResult ChooseFromLibrary()
		{
			// Runs the library replace dialog between the update pre and post steps. Post steps
			// sit in finally, so they also run on the early returns; the chosen footprint is made
			// current only after PostProcess_Import_FromUser has re-pulled the component from the
			// library.
			var replacedFootprint = String.Empty;
			TReplaceComponentResult result = new TReplaceComponentResult();
			result.Replace = false;

			UpdatePart_PreProcess();
			PreProcess_Import_FromUser();
			try
			{
				var libraryInterface = EDP.Utils.GetLibraryInterface();
				if(libraryInterface == null)
					return result;

				// When the current library cannot be resolved, empty names are used, so the search
				// starts without a library context.
				if (!libraryInterface.FindLibraryInformation(GetState_LibIdentifierKind(), GetState_LibraryIdentifier(),
					GetState_DesignItemId(), out string libName, out string tableName))
				{
					libName = String.Empty;
					tableName = String.Empty;
				}

                var componentSearch = EDP.Utils.GetComponentSearch();
                if (componentSearch == null)
                    return result;

                var libraryComponentIdentifier = new LibraryComponentIdentifier()
				{
                    LibraryIdentifier = TLibIdentifierKind.eLibraryName.CalculateLibraryIdentifier(libName, tableName),
					DesignItemID = DataObject.GetDesignItemId()
				};
                TComponentSearchResult destComponent;
                if (componentSearch.TrySelectLibraryComponentToReplace(libraryComponentIdentifier, out destComponent))
				{
					replacedFootprint = ApplyChosenComponentInternal(destComponent);
                    result.Replace = true;
                    result.ComponentSearchResult = destComponent;
                }
            }
            finally
			{
				PostProcess_Import_FromUser();

				if (!string.IsNullOrEmpty(replacedFootprint))
				{
					TrySetCurrentFootprint(replacedFootprint);
				}

				UpdatePart_PostProcess();
			}

			return result;
		}

		/// <summary>
		/// Replace component with a component found in the enterprise vault 
		/// </summary>
		/// <returns></returns>
		private TReplaceComponentResult ChooseFromEnterpriseVault(string srcVaultGUID, string srcItemGUID, string srcRevisionGUID, out string footprintName)
		{
			// Shows the vault replace dialog for the given vault, item and revision GUIDs and
			// applies the chosen component; the footprint name is returned for the caller to make
			// current after the post steps.
			footprintName = string.Empty;

			var result = new TReplaceComponentResult
			{
				Replace = false,
			};

		    var componentSearch = EDP.Utils.GetComponentSearch();
		    if (componentSearch == null)
		        return result;

            TComponentSearchResult destComponent;
            var managedComponentIdentifier = new ManagedComponentIdentifier
		    {
		        VaultGUID   = srcVaultGUID,
		        ItemGUID    = srcItemGUID,
		        RevisionGUID = srcRevisionGUID,
		    };

		    // Timing is paused while the user chooses and resumed only when a component was
		    // picked; the loading progress started here is stopped in ChooseFromVault's finally
		    // block.
		    vaultAnalyticsStopwatch?.Stop();

            if (componentSearch.TrySelectComponentToReplace(managedComponentIdentifier, out destComponent))
	    	{
                vaultAnalyticsStopwatch?.Start();
                IoCProvider.Resolve<IDotNetTools>().StartLoadingProgress("Replacing component",
	    			"Please wait...");

	    		footprintName = ApplyChosenComponentInternal(destComponent);
	    		result.Replace = true;
                result.ComponentSearchResult = destComponent;
            }

			return result;
		}

        /// <summary>
        /// Fills the search info with the existing parameter values, used as filters by the component search.
        /// </summary>
        private void FillGenericComponentSearchInfo(ref TGenericComponentSearchInfo searchInfo)
	    {
            // Builds the search context from the component's own parameters: a Component Type
            // parameter sets the component type, and every other parameter becomes a name=value
            // filter joined with |, with = removed from both parts and | removed from each pair.
            // Type Resistor and Resistance 10k give type Resistor and filter Resistance=10k, or
            // the provider's full filter name.
            var parameters = SchIterator.GetObjects<ISchParameter>(DataObject, TLookupDepth.eThisObject, TObjectId.eParameter);
            var appliedFilters = new StringBuilder();

            //Here the search filters are saved
            //They will be shown into the Component Search panel
            var componentTypeParameter = parameters.FirstOrDefault(p => string.Equals(p.GetState_Name(), "Component Type", StringComparison.InvariantCultureIgnoreCase));
            if (componentTypeParameter != null)
            {
                searchInfo.ComponentType = componentTypeParameter.GetState_Text();
            }

            foreach (var parameter in parameters)
            {
                if (parameter != componentTypeParameter)
                {
                    var processedParameterName = parameter.GetState_Name().Replace("=", string.Empty);
                    processedParameterName = GetParameterizedNameForParameter(processedParameterName, searchInfo.ComponentType);
                    var processedParameterValue = parameter.GetState_Text().Replace("=", string.Empty);
                    if (appliedFilters.Length > 0)
                    {
                        appliedFilters.Append("|");
                    }

                    appliedFilters.Append((processedParameterName + "=" + processedParameterValue).Replace("|", string.Empty));
                }
            }

            searchInfo.AppliedFilters = appliedFilters.ToString();
        }

	    /// <summary>
	    /// Replaces a plain parameter name with the provider's filter name for the component type
	    /// when the filter's name without its trailing bracketed suffix matches, ignoring case;
	    /// otherwise the name is returned unchanged.
	    /// </summary>
	    private string GetParameterizedNameForParameter(string parameterName, string componentType)
	    {
	        if (!string.IsNullOrEmpty(componentType))
	        {
                Filter matchingFilter = genericParametersProvider[componentType].FirstOrDefault(p => string.Equals(StripURIRelatedSignature(p.Name), parameterName, StringComparison.InvariantCultureIgnoreCase));
	            if (matchingFilter != null)
	            {
	                return matchingFilter.Name;
	            }
	        }

	        return parameterName;
	    }
        /// <summary>
        /// Removes a trailing bracketed suffix: Capacitance (F) gives Capacitance. Only when the
        /// first ) is the last character and comes after the first ( is anything cut, so A (b) c
        /// and A (b)(c) stay unchanged.
        /// </summary>
        internal static string StripURIRelatedSignature(string name)
        {
            int start = name.IndexOf('(');
            int end = name.IndexOf(')');

            bool atEnd = end == name.Length -1;
            if(start > -1 && end > -1 && end > start && atEnd)
            {
                return name.Remove(start).Trim();
            }

            return name;
        }

        /// <summary>
        /// Opens the generic component search prefilled from this component's parameters; on a
        /// choice the generic template GUID is cleared and the result applied. The footprint name
        /// is returned only for managed results.
        /// </summary>
        private TReplaceComponentResult ReplaceGenericComponent(out string footprintName)
        {
            var componentSearch = EDP.Utils.GetComponentSearch();
            footprintName = string.Empty;
            if (componentSearch == null)
                return new TReplaceComponentResult
                {
                    Replace = false,
                };


            var genericComponentSearchInfo = new TGenericComponentSearchInfo
            {
                Keyword = string.Empty
            };
            FillGenericComponentSearchInfo(ref genericComponentSearchInfo);
            if (componentSearch.TrySelectGenericComponentToReplace(genericComponentSearchInfo, out TComponentSearchResult destComponent))
            {
                AnalyticsMonitorUtils.AnalyticsTrackFeature("GenericComponent", "Action.Replacement.IPP");

                SetState_GenericComponentTemplateGuid(string.Empty);
                ApplyChosenComponent(destComponent);

                if (destComponent.IsManaged)
                {
                    footprintName = destComponent.ManagedComponent.FootprintName;
                }

                return new TReplaceComponentResult
                {
                    Replace = true,
                    ComponentSearchResult = destComponent
                };
            }

            return new TReplaceComponentResult
            {
                Replace = false,
            };
        }

        /// <summary>
        /// Picks the replace path: generic components use the generic search, content vault
        /// components the content vault chooser, everything else the enterprise vault dialog. The
        /// pre and post update steps surround the choice, and the elapsed time is reported only
        /// when a replacement happened.
        /// </summary>
        public TReplaceComponentResult ChooseFromVault()
		{
			var replacedFootprint = String.Empty;
			var _result = new TReplaceComponentResult
			{
				Replace = false,
			};

			vaultAnalyticsStopwatch = new Stopwatch();
            vaultAnalyticsStopwatch.Start();

			UpdatePart_PreProcess();
			PreProcess_Import_FromUser();

			try
			{
			    if (IsGenericComponent())
			    {
			        _result = ReplaceGenericComponent(out replacedFootprint);
			    }
                else if (Melnotro.Edp.Classes.Vault.VaultUtils.IsContentVault(GetState_VaultGUID()))
				{
                    _result = ChooseFromContentVault(this.GetState_VaultGUID(), this.GetState_ItemGUID(), this.GetState_RevisionGUID());
				}
				else
				{
                    _result = ChooseFromEnterpriseVault(this.GetState_VaultGUID(), this.GetState_ItemGUID(), this.GetState_RevisionGUID(), out replacedFootprint);
				}
			}
			finally
			{
				PostProcess_Import_FromUser();

				if(!String.IsNullOrEmpty(replacedFootprint))
				{
					TrySetCurrentFootprint(replacedFootprint);
				}

				UpdatePart_PostProcess();
				// The loading progress is stopped on every path, including those that never
				// started it.
				IoCProvider.Resolve<IDotNetTools>().StopLoadingProgress();
			}

		    if (_result.Replace)
		    {
		        vaultAnalyticsStopwatch.Stop();
		        PerformanceAnalyticsUtils.TrackFeatureValuePerformance("SCH.Component.Replace", (int) vaultAnalyticsStopwatch.ElapsedMilliseconds);
		    }

		    vaultAnalyticsStopwatch = null;

            return _result;
		}

		/// <summary>
		/// Writes the chosen component's identity into the data object and returns its footprint
		/// name. Managed components take vault, item and revision GUIDs, their revision's HRID as
		/// both design item id and library reference, and the revision name as comment; library
		/// components clear the GUIDs, keep only the file name of the library path and empty the
		/// comment.
		/// </summary>
		private string ApplyChosenComponentInternal(TComponentSearchResult destComponent)
		{
		    if (destComponent.IsManaged)
			{
				var component = destComponent.ManagedComponent;

				// A managed result without an item revision is rejected with an exception instead
				// of being partly applied.
				if (component.ItemRevision == null)
					throw new ArgumentNullException(nameof(destComponent), "ItemRevision is not assigned");

				DataObject.SetVaultGUID(component.VaultGUID);
				DataObject.SetItemGUID(component.ItemRevision.GetItemGUID());
				DataObject.SetRevisionGUID(component.ItemRevision.GetGUID());
				DataObject.SetDesignItemId(component.ItemRevision.GetHRID());
				DataObject.SetLibReference(component.ItemRevision.GetHRID());
				DataObject.SetSourceLibraryName(component.VaultHRID);
				DataObject.SetUseLibraryName(true);
				DataObject.GetComment().SetText(component.ItemRevision.GetName());
				return component.FootprintName;
			}
			else
			{
				var libraryInterface = EDP.Utils.GetLibraryInterface();
				if(libraryInterface == null)
					throw new Exception("Cannot get LibraryInterface");

				var libraryComponent = destComponent.LibraryComponent;
				if (libraryInterface.FindLibraryInformation(TLibIdentifierKind.eLibraryName, libraryComponent.LibraryIdentifier,
					libraryComponent.DesignItemID, out string libraryPath, out string tableName))
				{
					DataObject.SetVaultGUID(String.Empty);
					DataObject.SetItemGUID(String.Empty);
					DataObject.SetRevisionGUID(String.Empty);
					DataObject.SetDesignItemId(libraryComponent.DesignItemID);
					DataObject.SetSourceLibraryName(System.IO.Path.GetFileName(libraryPath));
					DataObject.SetDatabaseTableName(tableName);
					DataObject.GetComment().SetText(String.Empty);
					return libraryComponent.FootprintName;
				}
			}
            // Reached when a library component's library cannot be resolved; nothing is changed
            // and no footprint is returned.
            return String.Empty;
		}

        /// <summary>
        /// The footprint is made current only when the applied component named one.
        /// </summary>
        public void ApplyChosenComponent(TComponentSearchResult destComponent)
        {
            String fp = ApplyChosenComponentInternal(destComponent);
            if (fp.Length > 0)
            {
                TrySetCurrentFootprint(fp);
            }
        }

		/// <summary>
		/// Resolves the vault by the component's vault GUID; Unavailable when the vault manager or
		/// vault is missing.
		/// </summary>
		public String GetState_VaultHRID()
		{
			var vaultManager = IoCProvider.Resolve<IEDMS_VaultManager>();
			using (var vaultWrapper = new ComWrapperExt<IEDMS_Vault>(vaultManager?.GetInstalledVaultByGUID(DataObject.GetVaultGUID()), vaultManager, false))
			{
				IEDMS_Vault vault = vaultWrapper.Value;
				return (vault == null) ? "Unavailable" : vault.GetHRID();
			}
		}

	    /// <summary>
	    /// Unavailable when the vault or the revision cannot be found.
	    /// </summary>
	    public string GetState_RevisionHRID()
	    {
            var vaultManager = IoCProvider.Resolve<IEDMS_VaultManager>();
            using (var vaultWrapper = new ComWrapperExt<IEDMS_Vault>(vaultManager?.GetInstalledVaultByGUID(DataObject.GetVaultGUID()), vaultManager, false))
            {
                var vault = vaultWrapper.Value;
                var itemRevision = vault?.ItemRevisionByGUID(DataObject.GetRevisionGUID());
                return (itemRevision == null) ? "Unavailable" : itemRevision.GetHRID();
            }
        }

	    /// <summary>
	    /// Name and description of the revision joined by a dash, or empty when the revision cannot
	    /// be found.
	    /// </summary>
	    public String GetState_RevisionDetails()
	    {
            var vaultManager = IoCProvider.Resolve<IEDMS_VaultManager>();
            using (var vaultWrapper = new ComWrapperExt<IEDMS_Vault>(vaultManager?.GetInstalledVaultByGUID(DataObject.GetVaultGUID()), vaultManager, false))
            {
                var vault = vaultWrapper.Value;
                var itemRevision = vault?.ItemRevisionByGUID(DataObject.GetRevisionGUID());
                return (itemRevision == null) ? String.Empty : itemRevision.GetName() + " - " + itemRevision.GetDescription();
            }
        }

	    /// <summary>
	    /// HRID of the revision's lifecycle state, or Unknown when the revision or state cannot be
	    /// found.
	    /// </summary>
	    public String GetState_RevisionState()
	    {
            var vaultManager = IoCProvider.Resolve<IEDMS_VaultManager>();
            using (var vaultWrapper = new ComWrapperExt<IEDMS_Vault>(vaultManager?.GetInstalledVaultByGUID(DataObject.GetVaultGUID()), vaultManager, false))
            {
                var vault = vaultWrapper.Value;
                var itemRevision = vault?.ItemRevisionByGUID(DataObject.GetRevisionGUID());

                if (itemRevision == null)
                    return "Unknown";

                IULB_LifeCycleState lifeCycleState = vault.LifeCycleStateByGUID(itemRevision.GetLifeCycleStateGUID());
                return (lifeCycleState == null) ? "Unknown" : lifeCycleState.GetHRID();
            }
        }

		public string GetState_RevisionStatus()
		{
            if (DataObject.GetVaultGUID().Length == 0 || DataObject.GetRevisionGUID().Length == 0)
            {
                return string.Empty;
            }
            return "";
		}

        /// <summary>
        /// The count is computed lazily and then stored on the data object.
        /// </summary>
        public int GetAllPinCount()
        {
            UpdateAllPinCount();
            return DataObject.GetAllPinCount();
        }       

        /// <summary>
        /// A stored count above 0 is trusted; otherwise it is recomputed as the number of distinct
        /// pin designators in the current mode across all parts, so a pin repeated in several parts
        /// counts once, and a component with no pins is recounted on every call.
        /// </summary>
        private void UpdateAllPinCount()
        {
            if (DataObject.GetAllPinCount() > 0)
            {
                return;
            }

            int allPinsCount = GetState_PinsForAllParts_ForCurrentMode().Count;
            DataObject.SetAllPinCount(allPinsCount);
        }

        /// <summary>
        /// Among PCBLIB implementations the first whose model name matches, ignoring case, becomes
        /// current and every other PCBLIB one stops being current. With no match nothing changes
        /// and false is returned.
        /// </summary>
        private bool TrySetCurrentFootprint(string footprintName)
        {
            var footprintImpls = new SafeInterfaceList();
            GetState_ImplementationsByModelType(footprintImpls, "PCBLIB");
            var implCount = footprintImpls.GetCount_ISafeInterfaceList();
            var foundImpl = -1;
            for (int i = 0; i < implCount; i++)
            {
                if (string.Equals(footprintName, (footprintImpls.Get_ISafeInterfaceList(i) as IImplementation)?.GetState_ModelName(), StringComparison.OrdinalIgnoreCase))
                {
                    foundImpl = i;
                    break;
                }
            }
            if (foundImpl != -1)
            {
                for (int i = 0; i < implCount; i++)
                {
                    if (i != foundImpl)
                        (footprintImpls.Get_ISafeInterfaceList(i) as IImplementation)?.SetState_IsCurrent(false);
                }

                (footprintImpls.Get_ISafeInterfaceList(foundImpl) as IImplementation)?.SetState_IsCurrent(true);
                return true;
            }

            return false;
        }

        public override void ExportToDebug()
        {
            OutputDebug($"{GetState_ObjectIdString()} {GetState_IdentifierString()} {DataObject.GetLibReference()} objectscount: {ObjectsCount()}");
        }

        /// <summary>
        /// Uses the CurFootPrint entry of a parameter string; false when the key is missing or no
        /// PCBLIB implementation has that name.
        /// </summary>
        public bool TrySetCurrentFootprintFromParameters(string parametersString)
        {
            var parameters = ParameterUtils.ParseParametersStateString(parametersString);

            return parameters.TryGetValue("CurFootPrint", out var curFootprint) && TrySetCurrentFootprint(curFootprint);
        }

        /// <summary>
        /// Clears the component before it is filled from a design library string: all
        /// implementations are freed, hidden parameters removed and visible parameters emptied,
        /// then the string is applied.
        /// </summary>
        public void PrepareForPlacingFromDesignLibrary(string parameters)
        {
			var implementationSet = new TObjectSet(TObjectId.eBaseImplementation);
            RemoveAndFreeChildObjects(ref implementationSet);

			void ResetParameters()
			{
				foreach (ISchParameter param in SchIterator.GetObjects<ISchParameter>(DataObject, TLookupDepth.eThisObject, TObjectId.eParameter))
				{
					if (param.GetState_IsHidden())
					{
						RemoveParameter(param);
					}
					else
					{
						param.SetState_Text(String.Empty);
					}
				}
			}
			ResetParameters();
            SetState_FromDesignLibraryParameters(parameters);
        }

        /// <summary>
        /// Compares with another component in stages: parameter and implementation counts, then the
        /// exported state of both components, then every nested hyperlink, implementation, port
        /// map, definer and parameter pairwise in iteration order. Exports ignore OwnerIndex and
        /// IndexInSheet and compare without case, so the same children in another order count as
        /// different.
        /// </summary>
        public bool IsDifferentFrom(ISchComponent originalComponent)
        {
            string ExportToString(IBasicContainer basicContainer)
            {
                var obj = basicContainer as ISch_BasicContainer;
                if (obj == null)
                {
                    return string.Empty;
                }
                var hs = ParameterUtils.ParseParametersStateString(obj.ExportToParameters());
                hs.Remove("OwnerIndex");
                hs.Remove("IndexInSheet");
                return ParameterUtils.JoinParametersIntoString(hs);
            }

            if (GetState_ParameterCount() != originalComponent.GetState_ParameterCount()
                || ImplementationCount() != originalComponent.ImplementationCount()
                || !ExportToString(this).Equals(ExportToString(originalComponent), StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            var objectSet = new TObjectSet(TObjectId.eHyperlink, TObjectId.eBaseImplementation, TObjectId.eImplementation, TObjectId.ePortMap, TObjectId.eBaseDefiner, TObjectId.eParameter, TObjectId.eComponentParameters);

            var iterator = SchIterator.GetObjects<IBasicContainer>(DataObject, TLookupDepth.eAllChildren, objectSet).ToList();
            var originalIterator = SchIterator.GetObjects<IBasicContainer>(originalComponent.GetSchDataContainer(), TLookupDepth.eAllChildren, objectSet).ToList();
            if(iterator.Count != originalIterator.Count)
            {
                return true;
            }
            for(int i = 0; i < iterator.Count; ++i)
            {
                var txt = ExportToString(iterator[i]);
                var txtOrig = ExportToString(originalIterator[i]);
                if (!string.Equals(txt, txtOrig, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Reports whether any implementation maps a pin to a different designator, e.g. pin 1
        /// defined as implementation pin A1; identical mappings do not count.
        /// </summary>
        public bool HasConfiguredPinMapping()
        {
            var iterator = GetAllImplementations();

            var pins = SchIterator.GetObjects<ISchPin>(DataObject, TLookupDepth.eThisObject, TObjectId.ePin).ToList();

            foreach (var implementation in iterator)
            {
                foreach (var schPin in pins)
                {
                    var mapDefiner = implementation.GetState_DefinerByInterfaceDesignator(schPin.GetState_Designator());
                    if(mapDefiner != null)
                    {
                        if (!mapDefiner.GetState_Designator_Interface().Equals(mapDefiner.GetState_Designators_Implementation_AsString(),
                            StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

		/// <summary>
		/// Any naming method other than 0 gives the plain part number; method 0 is delegated to
		/// SchDataUtils.
		/// </summary>
		private string BuildPartName(int partNumber, int namingMethod)
		{
			if (namingMethod != 0)
			{
				return partNumber.ToString();
			}
			return SchDataUtils.BuildPartName(partNumber, namingMethod);
		}

        /// <summary>
        /// Single-part components (PartCount 2 or less) have no part suffix.
        /// </summary>
        public String PartIdString(Int32 partId)
        {
            if (DataObject.GetPartCount() > 2)
            {
                return BuildPartName(partId, SchDataPreferences.Instance.MultiPartNamingMethod);
            }

            return String.Empty;
        }

        /// <summary>
        /// Replaces the target's implementations with replicas of this component's, then lets the
        /// target re-check which of them are current.
        /// </summary>
        public void CopyTo_ImplementationsOnly(ISchComponent component)
        {
            component.RemoveAllImplementations();
            foreach(IImplementation imp in GetAllImplementations())
            {
                component.AddContainedObject(imp.I_Replicate_ForgetOriginal());
            }
            component.ValidateImplementationsCurrentState();
        }

        /// <summary>
        /// Replaces the target's primitives with replicas of this component's, either for one
        /// display mode or for all; parameters and hyperlinks are excluded. Part and mode counts
        /// are copied afterwards and the target's current part and mode are reset when they fall
        /// outside the new range.
        /// </summary>
        private void CopyTo_PrimitivesOnly(ISchComponent component, int displayMode, bool allModes)
        {
            var target = ((SchComponent)component).DataObject;
            var primitivesWithoutParams = IteratorHelper.SpatialObjectsExcept(TObjectId.eParameter, TObjectId.eHyperlink);

            var deleteIterator = new SchIterator(target, TLookupDepth.eThisObject);
            deleteIterator.AddObjectIdFilter(primitivesWithoutParams);

            foreach (SchBasicContainer item in deleteIterator)
            {
                var obj = item as IGraphicalObject;
                if (obj != null)
                {
                    if (allModes || obj.GetState_OwnerPartDisplayMode() == displayMode)
                    {
                        component.RemoveContainedObject(obj);
                    }
                }
            }

            var iterator = new SchIterator(DataObject, TLookupDepth.eThisObject);
            iterator.AddObjectIdFilter(primitivesWithoutParams);
            foreach (SchBasicContainer item in iterator)
            {
                var obj = item as IGraphicalObject;
                if (obj != null)
                {
                    if (allModes || obj.GetState_OwnerPartDisplayMode() == displayMode)
                    {
                        component.AddContainedObject(obj.I_Replicate_ForgetOriginal());
                    }
                }
            }

			// The copied primitives are brought to the front of the target's object order.
			target.MoveObjectsOfTypesToFront(primitivesWithoutParams);

            component.SetState_PartCount_NoCheck(this.DataObject.GetPartCount());
            // With a source PartCount of 3 (parts 1 and 2) a target showing part 3 is moved back
            // to part 1.
            if (component.GetState_CurrentPartID() > component.GetState_PartCount() - 1)
            {
                component.SetState_CurrentPartID(1);
            }

            component.SetState_DisplayModeCount_NoCheck(this.DataObject.GetDisplayModeCount());
            if (component.GetState_DisplayMode() > component.GetState_DisplayModeCount() - 1)
            {
                component.SetState_DisplayMode(0);
            }
        }

        /// <summary>
        /// Copies the primitives of all display modes; the mode argument is then ignored.
        /// </summary>
        public void CopyTo_PrimitivesOnly(ISchComponent component)
        {
            CopyTo_PrimitivesOnly(component, 0, true);
        }

        /// <summary>
        /// A library parameter is added to the sheet only when it is not Designator or Comment, is
        /// listed in the update options, is missing on the sheet and allows library
        /// synchronisation; the add option, or the remove option with a non-empty name, then
        /// decides.
        /// </summary>
        private bool NeedAddParameterInLibrary(ISchParameter param, List<ISchParameter> sheetParameters,
            IUpdateParameterOptions updateParameterOptions, bool parameterOptionAdd, bool parameterOptionRemove)
        {
            if (param == null)
            {
                return false;
            }
            string paramName = param.GetState_Name();
            if (string.Equals(paramName, "Designator", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(paramName, "Comment", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            if (!updateParameterOptions.IsParameterExist(paramName)
                || GetParameterByName(paramName, sheetParameters) != null 
                || !param.GetState_AllowLibrarySynchronize())
            {
                return false;
            }
            return parameterOptionAdd || (parameterOptionRemove && !string.IsNullOrEmpty(paramName));
        }

        /// <summary>
        /// Pushes this library-side component's parameters onto the sheet component. With
        /// update-parameter mode the options decide per parameter what is added, updated or
        /// removed; otherwise every library parameter is copied and sheet-only parameters are
        /// cleaned up.
        /// </summary>
        public void CopyTo_ParametersOnlyForLibUpdate(ISchComponent component, IUpdateParameterOptions updateParameterOptions)
        {
			bool isComponentFromVault = !String.IsNullOrEmpty(GetState_VaultGUID());

			// Without options, smartUpdateParams decides whether locations and visibility are
			// kept; with options, the options override it.
			bool preserveParameterLocation = this.smartUpdateParams;
			bool preserveParameterVisibility = this.smartUpdateParams;
		    bool preserveAllParameters = false;
		    bool updateParameterMode = false;
		    
            if (updateParameterOptions != null)
			{			
				preserveParameterLocation = updateParameterOptions.GetPreserveParameterLocations();
				preserveParameterVisibility = updateParameterOptions.GetPreserveParameterVisibility();
				preserveAllParameters = updateParameterOptions.GetPreserveAllParameters();
				updateParameterMode = updateParameterOptions.GetUpdateParameterMode();
            }

            var sheetParams = new List<ISchParameter>();
            var libParams = new List<ISchParameter>();
            // Library parameters include hyperlinks; LoadParameters drops Comment and configurable
            // parameters unless hyperlinks are requested.
            this.LoadParameters(this, new[] { TObjectId.eParameter, TObjectId.eHyperlink }, libParams);

            if (updateParameterMode)
            {                
                LoadParameters(component, new[] { TObjectId.eHyperlink, TObjectId.eParameter }, sheetParams);
                var parameterOptionAdd = updateParameterOptions.GetAddParameters() == TAddRemoveParameterOption.eAdd;
                var parameterOptionRemove = updateParameterOptions.GetRemoveParameters() == TAddRemoveParameterOption.eRemove;

                // First, library parameters missing on the sheet are added as replicas.
                foreach(var param in libParams.Where(p => NeedAddParameterInLibrary(p, sheetParams, updateParameterOptions, parameterOptionAdd, parameterOptionRemove)))
                {
                    component.AddContainedObject(param.I_Replicate_ForgetOriginal());
                }

                // Then every synchronisable sheet parameter named in the options, other than
                // Designator, is either updated from its library counterpart or, when the library
                // lacks it, removed if the remove option is set and it is not Comment.
                foreach (var param in sheetParams.Where(p => p != null &&
                    !string.Equals(p.GetState_Name(), "Designator", StringComparison.OrdinalIgnoreCase) && p.GetState_AllowLibrarySynchronize()
                    && updateParameterOptions.IsParameterExist(p.GetState_Name())
                ))
                {
                    var paramName = param.GetState_Name();
                    var libParam = this.GetParameterByName(paramName, libParams);
                    if (libParam == null)
                    {
                        if (!string.Equals(paramName, "Comment", StringComparison.OrdinalIgnoreCase) 
                            && (parameterOptionRemove || (parameterOptionRemove && string.IsNullOrEmpty(paramName))))
                        {
                            component.RemoveContainedObject(param);
                        }
                    }
                    else
                    {
                        UpdateParamBetweenSheetAndLibrary(preserveParameterLocation, param, preserveParameterVisibility, libParam);
                    }
                }
            }
            else
            {
                // Legacy mode loads only plain parameters from the sheet, so sheet hyperlinks are
                // never removed by the cleanup below.
                LoadParameters(component, new[] { TObjectId.eParameter }, sheetParams);

                foreach (var param in libParams.Where(p => p != null))
                {
                    CopyParameter(param, component, sheetParams, isComponentFromVault, preserveParameterLocation, preserveParameterVisibility); 
                }

                // Cleanup - remove parameters in the destination component which do not exist in the library                
                if (!preserveAllParameters)
                {
                    foreach (var param in sheetParams.Where(p => p != null && (p.GetState_AllowLibrarySynchronize() | isComponentFromVault)))
                    {
                        component.RemoveContainedObject(param);
                    }
                }
            }
        }

        /// <summary>
        /// Copies one library parameter onto the sheet component, with Designator matched to the
        /// designator field. Synchronisable parameters are added when missing or overwritten when
        /// the condition below holds; each sheet parameter handled here, or not synchronisable, is
        /// taken out of sheetParams so the cleanup keeps it.
        /// </summary>
        private void CopyParameter(ISchParameter param, ISchComponent component, List<ISchParameter> sheetParams, bool isComponentFromVault, bool preserveParameterLocation, bool preserveParameterVisibility)
        {
            string paramName = param.GetState_Name();
            ISchParameter destParam = string.Equals(paramName, "Designator", StringComparison.OrdinalIgnoreCase) ?
                component.GetState_Designator() : component.GetState_ParameterByName(paramName);

            if (param.GetState_AllowLibrarySynchronize() | isComponentFromVault)
            {
                if (destParam == null)
                {
                    // A new parameter gets fresh unique ids so it does not share the library
                    // parameter's ids.
                    IBasicContainer containerClone = param.I_Replicate_ForgetOriginal();
                    containerClone.ResetUniqueIds();
                    component.AddContainedObject(containerClone);

                }
                else if ((destParam.GetState_AllowLibrarySynchronize() || isComponentFromVault)
                    && (!(string.Equals(param.GetState_Name(), "Comment", StringComparison.OrdinalIgnoreCase)
                            || string.Equals(param.GetState_Name(), "Designator", StringComparison.OrdinalIgnoreCase))
                        || string.IsNullOrEmpty(destParam.GetState_Text())
                        || "*".Equals(destParam.GetState_Text(), StringComparison.OrdinalIgnoreCase)
                        || (string.Equals(param.GetState_Name(), "Comment", StringComparison.OrdinalIgnoreCase) && !string.Equals(param.GetState_Text(), DataObject.GetLibReference(), StringComparison.OrdinalIgnoreCase))
                        || (!param.GetState_Autoposition() || param.GetState_Autoposition() != destParam.GetState_Autoposition()))) /* Autoposition condition - Case 344281*/
                {
                    // Placement, read-only state and unique id are read before the copy and
                    // restored afterwards, and the designator keeps its sheet text, so a library
                    // U? does not replace U5.
                    if (preserveParameterLocation)
                    {
                        TLocation location = destParam.GetState_Location();
                        TRotationBy90 orientation = destParam.GetState_Orientation();
                        bool mirror = destParam.GetState_IsMirrored();
                        TTextJustification justification = destParam.GetState_Justification();
                        var showName = false;
                        var isHidden = false;
                        if (preserveParameterVisibility)
                        {
                            showName = destParam.GetState_ShowName();
                            isHidden = destParam.GetState_IsHidden();
                        }
                        String destText = destParam.GetState_Text();
                        bool autoPosition = destParam.GetState_Autoposition();
                        string destUniqueId = destParam.GetState_UniqueId();
                        TParameter_ReadOnlyState readonlyState = destParam.GetState_ReadOnlyState();
                        param.I_CopyTo_KeepOriginal(destParam);
                        destParam.SetState_Location(location);
                        destParam.SetState_Orientation(orientation);
                        destParam.SetState_IsMirrored(mirror);
                        destParam.SetState_Justification(justification);
                        destParam.SetState_ReadOnlyState(readonlyState);
                        destParam.SetState_UniqueId(destUniqueId);
                        if (preserveParameterVisibility)
                        {
                            destParam.SetState_ShowName(showName);
                            destParam.SetState_IsHidden(isHidden);
                        }
                        if (String.Equals(param.GetState_Name(), "Designator", StringComparison.OrdinalIgnoreCase))
                            destParam.SetState_Text(destText);
                        // Autoposition is restored and the font justification recomputed from the
                        // orientation so an autopositioned parameter keeps a matching
                        // justification.
                        destParam.SetState_Autoposition(autoPosition);

                        //set correct justification if autoposition was set by GPU
                        destParam.UpDateFontFromOrientation();
                    }
                    else if (preserveParameterVisibility)
                    {
                        // Keeps visibility, unique id and designator text but takes the library
                        // placement.
                        bool showName = destParam.GetState_ShowName();
                        bool isHidden = destParam.GetState_IsHidden();
                        string destUniqueId = destParam.GetState_UniqueId();
                        string destText = destParam.GetState_Text();
                        param.I_CopyTo_KeepOriginal(destParam);
                        destParam.SetState_ShowName(showName);
                        destParam.SetState_IsHidden(isHidden);
                        destParam.SetState_UniqueId(destUniqueId);
                        if (String.Equals(param.GetState_Name(), "Designator", StringComparison.OrdinalIgnoreCase))
                            destParam.SetState_Text(destText);
                    }
                    else
                    {
                        // Even without preserving anything, the unique id and the designator text
                        // survive the copy.
                        if (String.Equals(param.GetState_Name(), "Designator"))
                        {
                            string destUniqueId = destParam.GetState_UniqueId();
                            string destText = destParam.GetState_Text();
                            param.I_CopyTo_KeepOriginal(destParam);
                            destParam.SetState_UniqueId(destUniqueId);
                            destParam.SetState_Text(destText);
                        }
                        else
                        {
                            string destUniqueId = destParam.GetState_UniqueId();
                            param.I_CopyTo_KeepOriginal(destParam);
                            destParam.SetState_UniqueId(destUniqueId);
                        }
                    }

                    sheetParams.Remove(destParam);
                }
            }
            else
            {
                if (destParam != null)
                    sheetParams.Remove(destParam);
            }
        }

        /// <summary>
        /// Linear search without case; first match or null.
        /// </summary>
        private ISchParameter GetParameterByName(string paramName, List<ISchParameter> paramList)
        {
            foreach(var it in paramList)
            {
                if(string.Equals(paramName, it.GetState_Name(), StringComparison.OrdinalIgnoreCase))
                {
                    return it;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds the component's direct parameters of the given kinds to paramList; unless
        /// hyperlinks are requested, Comment and configurable parameters are left out.
        /// </summary>
        private void LoadParameters(ISchComponent component, TObjectId[] objectIds, List<ISchParameter> paramList)
        {
            var iterator = new SchIterator(component.GetSchDataContainer(), TLookupDepth.eThisObject);
            var objectSet = new TObjectSet(objectIds);
            iterator.AddFilter_ObjectSet(ref objectSet);
            foreach (SchParameter schParameter in iterator.GetObjects<SchParameter>())
            {
                if (objectIds.Contains(TObjectId.eHyperlink) ||
                    (!string.Equals(schParameter.GetState_Name(), "Comment", StringComparison.OrdinalIgnoreCase) &&
                    !schParameter.GetState_IsConfigurable()
                ))
                {
                    paramList.Add(schParameter);
                }
            }
        }

		/// <summary>
		/// When the current implementation has model vault and item GUIDs, the new component's
		/// implementations with the same GUID pair become current and all others stop being
		/// current; non-vault models leave the new component unchanged.
		/// </summary>
		private void KeepCurrentImplementationIfPossible(ISchComponent newComponent)
		{
			if (newComponent == null)
			{
				return;
			}
			var currentImplementation = GetAllImplementations()
                .FirstOrDefault(i => i.GetState_IsCurrent());
			if(currentImplementation == null)
			{
				return;
			}
			var currentModelGuids = currentImplementation.GetState_ModelVaultGUID() + currentImplementation.GetState_ModelItemGUID();
            if(string.IsNullOrEmpty(currentModelGuids))
            {
                return;
            }
			var implementations = ((SchComponent)newComponent).GetAllImplementations();
			foreach(var implementation in implementations)
			{
				implementation.SetState_IsCurrent(currentModelGuids.Equals(implementation.GetState_ModelVaultGUID() + implementation.GetState_ModelItemGUID()));
			}
		}

        /// <summary>
        /// Tells UpdatePartFromReference_Full how to treat the comment;
        /// DoUpdateComponentFromLibrary only chooses CopyLibraryReference or RemainUnchanged.
        /// </summary>
        public enum UpdateComment
        {
            CopyNewComment,
            CopyLibraryReference,
            RemainUnchanged,
        };

	    /// <summary>
		/// Replace by the component that has the actual reference.
		/// </summary>
        private bool DoUpdateComponentFromLibrary(string saveDesignItemId, bool quiet, IUpdateParameterOptions updateParameterOptions)
		{
            // Vault components with vault and revision GUIDs are loaded by vault path and always
            // take the library reference as comment; others are loaded by library identifier and
            // design item id, and their comment follows the reference only when it currently
            // equals the library reference exactly.
            UpdateComment updateCommentParam;
            ISchComponent destinationComponent;

            if (!String.IsNullOrEmpty(DataObject.GetVaultGUID()) && !String.IsNullOrEmpty(DataObject.GetRevisionGUID()))
            {
                updateCommentParam = UpdateComment.CopyLibraryReference;
                destinationComponent = SchLibQuickReader.CreateAndLoadComponent(TLibIdentifierKind.eVaultGUIDPath, DataObject.GetVaultGUID(), DataObject.GetRevisionGUID(), DataObject.GetDesignItemId());
            }
            else
            {
                updateCommentParam = string.Equals(GetState_Comment().GetState_Text(), DataObject.GetLibReference()) ? UpdateComment.CopyLibraryReference : UpdateComment.RemainUnchanged;
                destinationComponent = SchLibQuickReader.CreateAndLoadComponent(GetState_LibIdentifierKind(), GetState_LibraryIdentifier(), DataObject.GetDesignItemId(), "");
            }

			KeepCurrentImplementationIfPossible(destinationComponent);

			// When nothing is found a warning is queued unless quiet, the design item id is set
			// back to the saved one and false is returned.
			if (destinationComponent == null)
            {
                if(!quiet)
                    (IoCProvider.Resolve<IServerModule>().GetProcessControl() as IProcessControlEx).AddPostProcessMessage(TMessageKind.eMessageKind_Warning, "Could not find component in available libraries.", true);

                DataObject.SetDesignItemId(saveDesignItemId);                
            }
            else
            {
                ComponentUtils.UpdatePartFromReference_Full(this, destinationComponent as SchComponent, updateParameterOptions, updateCommentParam);
            }

		    return destinationComponent != null;
		}

        /// <summary>
        /// Adds one sheet entry for a pin to the sheet symbol: named by the transform or the pin
        /// name, with its IO type taken from the pin's electrical type and its side and arrow style
        /// from the pin orientation. The distance is measured from the symbol location along Y for
        /// left and right entries and along X for top and bottom ones.
        /// </summary>
        private void CallMethod(SchPin pin, ISchDocument ownerDocument ,ITransformPinNameToPortName transformPinNameToPortName, ISchSheetSymbol sheetSymbol )
        {
            var pinElectrical2PortIoMap = new Dictionary<TPinElectrical, TPortIO>
            {
                { TPinElectrical.eInputPin, TPortIO.eInput },
                { TPinElectrical.eInputOutputPin, TPortIO.eBidirectional },
                { TPinElectrical.eOutputPin, TPortIO.eOutput },
                { TPinElectrical.eOpenCollectorPin, TPortIO.eUnspecified },
                { TPinElectrical.eHiZPin, TPortIO.eUnspecified },
                { TPinElectrical.eOpenEmitterPin, TPortIO.eUnspecified },
                { TPinElectrical.ePassivePin, TPortIO.eUnspecified },
                { TPinElectrical.ePowerPin, TPortIO.eUnspecified }
            };

            if (ownerDocument == null)
            {
                return;
            }
           
            // add Port
            ISchSheetEntry port = ObjectsFactory.Instance.GetGlobalCopy<ISchSheetEntry>(TObjectId.eSheetEntry, ownerDocument.GetState_UnitSystem());
            if (port == null)
            {
                return;
            }

            port.SetState_Name(transformPinNameToPortName == null ? pin.GetState_Name() : transformPinNameToPortName.GetPortNameForPin(pin));
            port.SetState_IOType(pinElectrical2PortIoMap[pin.GetState_Electrical()]);
            
            switch (pin.GetState_Orientation())
            {
                case TRotationBy90.eRotate0:
                    port.SetState_Style(TPortArrowStyle.eNoArrow_Right);
                    port.SetState_Side(TLeftRightSide.eRight);
                    port.SetState_DistanceFromTop(Math.Abs(pin.GetState_Location().Y - sheetSymbol.GetState_Location().Y));
                    break;

                case TRotationBy90.eRotate90:
                    port.SetState_Style(TPortArrowStyle.eArrow_Left);
                    port.SetState_Side(TLeftRightSide.eTop);
                    port.SetState_DistanceFromTop(Math.Abs(pin.GetState_Location().X - sheetSymbol.GetState_Location().X));
                    break;

                case TRotationBy90.eRotate180:
                    port.SetState_Style(TPortArrowStyle.eArrow_Right);
                    port.SetState_Side(TLeftRightSide.eLeft);
                    port.SetState_DistanceFromTop(Math.Abs(pin.GetState_Location().Y - sheetSymbol.GetState_Location().Y));
                    break;

                case TRotationBy90.eRotate270:
                    port.SetState_Style(TPortArrowStyle.eArrow_Bottom);
                    port.SetState_Side(TLeftRightSide.eBottom);
                    port.SetState_DistanceFromTop(Math.Abs(pin.GetState_Location().X - sheetSymbol.GetState_Location().X));
                    break;
            }

            sheetSymbol.AddContainedObject(port);           
        }

        /// <summary>
        /// Fills a sheet symbol from this component: size and top-left location from the rectangle,
        /// sheet name from the designator, file name from the sheet part file name unless it is
        /// empty or *, then the comment's calculated value, and one entry per pin of the current
        /// part.
        /// </summary>
        private void UpdateSheetSymbol(ISchSheetSymbol sheetSymbol,  Basic.TCoordRect boundingRect, ITransformPinNameToPortName transformPinNameToPortName)
        {
            var ownerDocument = GetOwnerDocumentExt();
            // add Borders
            sheetSymbol.SetState_XSize(Math.Abs(boundingRect.x2 - boundingRect.x1));
            sheetSymbol.SetState_YSize(Math.Abs(boundingRect.y2 - boundingRect.y1));
            TLocation sheetSymbolLocation = new TLocation
            {
                X = boundingRect.x1,
                Y = boundingRect.y2
            };
            sheetSymbol.SetState_Location(sheetSymbolLocation);

            // add Name
            ISheetName sheetName = sheetSymbol.GetState_SheetName();
            sheetName.SetState_Text(this.designator.GetState_Text());
            sheetName.SetState_Location(sheetSymbolLocation);
            
            // add filename
            ISheetFileName sheetFileName = sheetSymbol.GetState_SheetFileName();
            string sheetPartFileName = DataObject.GetSheetPartFileName();
            sheetFileName.SetState_Text(!string.IsNullOrEmpty(sheetPartFileName) && !sheetPartFileName.Equals("*") ? sheetPartFileName : this.comment.GetState_CalculatedValueString());

            // The file name is placed below the rectangle by the default offset for the document's
            // unit system, or for mils when the component has no owner document.
            sheetSymbolLocation.Y = ownerDocument == null
                                        ? boundingRect.y1 - Rt_Schematic.Consts.cDefaultSheetFileNamePosition[TUnitSystem.eUnitSystem_mils]
                                        : boundingRect.y1 - Rt_Schematic.Consts.cDefaultSheetFileNamePosition[ownerDocument.GetState_UnitSystem()];

            sheetFileName.SetState_Location(sheetSymbolLocation);

            // add pins
            var iterator = new SchIterator(DataObject, TLookupDepth.eAllChildren);
            iterator.AddObjectIdFilter(new TObjectSet(TObjectId.ePin));
            iterator.AddFilter_CurrentPartPrimitives();
            foreach (var item in iterator)
            {
                var pin = item as SchPin;
                if (pin != null)
                {
                    CallMethod(pin, ownerDocument,transformPinNameToPortName,sheetSymbol);
                }
            }

            sheetSymbol.SetState_xSizeySize();
        }

		/// <summary>
		/// Public wrapper that discards whether the library lookup succeeded.
		/// </summary>
		public void UpdateComponentFromLibrary(String saveDesignItemID, Boolean quiet, IUpdateParameterOptions updateParameterOptions)
		{
		    DoUpdateComponentFromLibrary(saveDesignItemID, quiet, updateParameterOptions);
		}

        /// <summary>
        /// Builds a sheet symbol covering the component's visible children snapped to the document
        /// grid; null without an owner document or template.
        /// </summary>
        public ISchSheetSymbol CopyAsSheetSymbol()
        {
            var ownerDocument = GetOwnerDocumentExt();
            if (ownerDocument == null)
            {
                return null;
            }
            // add SheetSymbol    
            ISchSheetSymbol sheetSymbol = ObjectsFactory.Instance.GetGlobalCopy<ISchSheetSymbol>(TObjectId.eSheetSymbol, ownerDocument.GetState_UnitSystem());

            if (sheetSymbol == null)
            {
                return null;
            }

            // calculate gridSize
            var boundingRectCalculator = new BoundingRectangle.BrAllVisibleChildren(this);
            Basic.TCoordRect boundingRect = boundingRectCalculator.Calculate();
            int gridSize = ownerDocument.GetState_SnapGridOn()
                               ? ownerDocument.GetState_SnapGridSize()
                               : ownerDocument.GetState_VisibleGridSize();
            // Lower edges are rounded down to a grid multiple and upper edges to the next one:
            // with grid 100, x1 250 gives 200, x2 250 gives 300 and x2 300 gives 400. C# integer
            // division truncates toward zero, so negative coordinates round toward zero.
            if (gridSize != 0)
            {
                boundingRect.x1 = (boundingRect.x1 / gridSize) * gridSize;
                boundingRect.x2 = ((boundingRect.x2 / gridSize) + 1) * gridSize;
                boundingRect.y1 = (boundingRect.y1 / gridSize) * gridSize;
                boundingRect.y2 = ((boundingRect.y2 / gridSize) + 1) * gridSize;
            }


            UpdateSheetSymbol(sheetSymbol,boundingRect,null);
            
            sheetSymbol.SetState_xSizeySize();

            return sheetSymbol;
        }

        /// <summary>
        /// Shrinks the body rectangle, which leaves out parameters, so the sheet symbol's border
        /// runs through the pins rather than around their ends, then builds the symbol and its
        /// entries from that rectangle.
        /// </summary>
        public ISchSheetSymbol ConvertToSheetSymbol(ITransformPinNameToPortName transformPinNameToPortName)
        {
            var boundingRectCalculator = new BoundingRectangle.BrVisibleChildrenNoParameter(this);
            // add Borders
            Basic.TCoordRect boundingRect = boundingRectCalculator.Calculate();

            var pinAddedLeft = false;
            var pinAddedRight = false;
            var pinAddedTop = false;
            var pinAddedBottom = false;


            foreach (var item in SchIterator.GetObjects<ISchPin>(DataObject, TLookupDepth.eThisObject, TObjectId.ePin))
            {
                var pinRect = item.GetState_OwnBoundingRectangle();
                var pinOrientation = item.GetState_Orientation();
                // Bus pins use the second bus line width as the extra offset, other pins 100000.
                var busOffset = item.IsBusPin() ? RtSchematicExt.BusLineWidthArray[1] : 100000;

                // Each side is pulled in once, by the first pin whose own rectangle reaches that
                // side: by 200000 plus the extra offset when that pin runs along the side instead
                // of across it.
                if (!pinAddedLeft && boundingRect.Left == pinRect.Left)
                {
                    pinAddedLeft = true;
                    boundingRect.Left = boundingRect.Left + 200000;
                    if (pinOrientation == TRotationBy90.eRotate90 || pinOrientation == TRotationBy90.eRotate270)
                        boundingRect.Left = boundingRect.Left + busOffset; 
                }

                if (!pinAddedRight && boundingRect.Right == pinRect.Right)
                {
                    pinAddedRight = true;
                    boundingRect.Right = boundingRect.Right - 200000;
                    if (pinOrientation == TRotationBy90.eRotate90 || pinOrientation == TRotationBy90.eRotate270)
                        boundingRect.Right = boundingRect.Right - busOffset;
                }

                if (!pinAddedTop && boundingRect.Top == pinRect.Top)
                {
                    pinAddedTop = true;
                    boundingRect.Top = boundingRect.Top - 200000;
                    if (pinOrientation == TRotationBy90.eRotate0 || pinOrientation == TRotationBy90.eRotate180)
                        boundingRect.Top = boundingRect.Top - busOffset;
                }

                if (!pinAddedBottom && boundingRect.Bottom == pinRect.Bottom)
                {
                    pinAddedBottom = true;
                    boundingRect.Bottom = boundingRect.Bottom + 200000;
                    if (pinOrientation == TRotationBy90.eRotate0 || pinOrientation == TRotationBy90.eRotate180)
                        boundingRect.Bottom = boundingRect.Bottom + busOffset;
                }
            }

            // add SheetSymbol    
            var sheetSymbol = ObjectsFactory.Instance.CreateObjectById(TObjectId.eSheetSymbol, 0) as ISchSheetSymbol;
            UpdateSheetSymbol(sheetSymbol, boundingRect, transformPinNameToPortName);
            return sheetSymbol;
        }

        /// <summary>
        /// Allows swapping to another part only when it differs from the current one, both parts
        /// have the same non-zero number of pins in the current mode, and every pin in both carries
        /// the same part swap id as the current part's first pin, ignoring case.
        /// </summary>
        public bool Allow_SwapToPart(Int32 partId)
        {
            if (partId == DataObject.GetCurrentPartID()) { return false; }

            var currentPartPins = GetState_PinsForPart_ForCurrentMode(DataObject.GetCurrentPartID());
            var partIdPins = GetState_PinsForPart_ForCurrentMode(partId);
            if (currentPartPins.Count > 0 && currentPartPins.Count == partIdPins.Count)
            {
                var currentSwapId = currentPartPins.First().Value.GetState_SwapIdPart();
                foreach (var pin in currentPartPins)
                {
                    if (!string.Equals(currentSwapId, pin.Value.GetState_SwapIdPart(), StringComparison.OrdinalIgnoreCase))
                    {
                        return false;
                    }
                }
                foreach (var pin in partIdPins)
                {
                    if (!string.Equals(currentSwapId, pin.Value.GetState_SwapIdPart(), StringComparison.OrdinalIgnoreCase))
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Designator-to-pin map for one part in the current mode; duplicate designators collapse
        /// to one entry.
        /// </summary>
        private Dictionary<String, ISchPin> GetState_PinsForPart_ForCurrentMode(Int32 partId)
        {
            return GetState_PinsForAllParts(pin => (pin.GetState_OwnerPartDisplayMode() == DataObject.GetDisplayMode())
                && (pin.GetState_OwnerPartId() == partId));
        }

        /// <summary>
        /// An empty comment or the wildcard * is replaced by the library reference.
        /// </summary>
        public void SetCommentToLibRefIfNecessary()
        {
            String commentText = GetState_Comment().GetState_Text();
            if (String.IsNullOrEmpty(commentText) || "*".Equals(commentText))
            {
                GetState_Comment().SetState_Text(DataObject.GetLibReference());
            }
        }

        /// <summary>
        /// Moves the component, and with it its children, so its anchor is at 0,0.
        /// </summary>
        public void ResetReferenceLocation()
        {
            TLocation tmpLocation = new TLocation()
            {
                X = 0, 
                Y = 0
            };
            SetState_Location(tmpLocation);
        }

        /// <summary>
        /// Clears the stored orientation without rotating children.
        /// </summary>
        public void ResetOrientation()
        {
            SetState_OrientationWithoutRotating(TRotationBy90.eRotate0);
        }

        /// <summary>
        /// Creates the configurator system parameter hidden and fully read-only at the component
        /// location.
        /// </summary>
        private ISchParameter CreateConfiguratorNameParameter()
        {
            var param = DoAddParameter();
            param.SetState_Name(Consts.cSystemParameterNames[TSystemParameterKind.eSystemParameter_Configurator]);
            param.SetState_Location(GetState_Location());
            param.SetState_ReadOnlyState(TParameter_ReadOnlyState.eReadOnlyCompletely);
            param.SetState_IsHidden(true);
            return param;
        }

        /// <summary>
        /// Adds a configurator parameter only when none exists and the library reference is in the
        /// fixed set; two processor symbols map to FPGA_MCU32, both memory controllers to
        /// WB_MEM_CTRL and every other symbol to its own library reference.
        /// </summary>
        public void AddConfiguratorNameIfNecessary()
        {
			ISchParameter configuratorParam = GetState_ParameterByName(Consts.cSystemParameterNames[TSystemParameterKind.eSystemParameter_Configurator]);
			if (configuratorParam == null)
			{
				var setOfSimulationSymbols = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
				{
				"AND000S",
				"SINE000W_000H",
				"J000S_000B",
				"J000B_000S",
				"WB_MEM_CTRL",
				"MEM_CTRL",
				"TSK3000A",
				"PPC405A",
				"WB_INTERCON",
				"WB_DUALMASTER",
				"WB_PRTIO",
				"FIR_FILTER",
				"TSK165"
				};
				string libReference = DataObject.GetLibReference();
				if (setOfSimulationSymbols.Contains(libReference))
				{
					configuratorParam = CreateConfiguratorNameParameter();
					if (string.Equals("TSK3000A", libReference, StringComparison.OrdinalIgnoreCase)
						|| string.Equals("PPC405A", libReference, StringComparison.OrdinalIgnoreCase))
					{
						configuratorParam.SetState_Text("FPGA_MCU32");
					}
					else if (string.Equals("WB_MEM_CTRL", libReference, StringComparison.OrdinalIgnoreCase)
						|| string.Equals("MEM_CTRL", libReference, StringComparison.OrdinalIgnoreCase))
					{
						configuratorParam.SetState_Text("WB_MEM_CTRL");
					}
					else
					{
						configuratorParam.SetState_Text(libReference);
					}
				}
			}
        }

		/// <summary>
		/// Sends the library path, encoded into a DocumentList command, to the workspace explorer;
		/// a component whose library cannot be found gets an info message.
		/// </summary>
		public void ShowLibraryInExplorer()
		{
            var libraryPath = String.Empty;
			var libraryInterface = EDP.Utils.GetLibraryInterface();
			if (null != libraryInterface)
			{
				libraryPath = libraryInterface.FindComponentDisplayPath(GetState_LibIdentifierKind(), GetState_LibraryIdentifier(), DataObject.GetDesignItemId());
			}
			if (String.IsNullOrEmpty(libraryPath))
			{
				DXP.Utils.ShowInfo("Component not found in libraries", "");
			}
			else
			{
				var commandLine = new System.Text.StringBuilder("ObjectKind=DocumentList|Document1=");
				commandLine.Append(DXP.Parameter.EncodeValue(libraryPath));
				var client = DXP.GlobalVars.Client;
                using (var view = new ComWrapperExt<IServerDocumentView>(client.GetCurrentView(), client, false))
					DXP.Utils.MessageRouterSendCommandToModule("WorkspaceManager:ExploreTo", commandLine, view.Value);
			}			
		}

		/// <summary>
		/// Moves the component's source to a vault. With no action given, the user is asked first;
		/// the same vault returns the action without changes. Otherwise the source info is cleared
		/// and the vault set, then the design item id is cleared or a new component chosen, and the
		/// views are fully refreshed.
		/// </summary>
		public TSourceChangeAction ChangeComponentLibraryToVault(string vaultGuid, bool allowSelectNew, TSourceChangeAction action)
		{
		    TSourceChangeAction _action = action;
		    if (action == TSourceChangeAction.eNone)
			{
				_action = RunComponentSourceChangedDialog(allowSelectNew);
			}

			if (string.Equals(vaultGuid, DataObject.GetVaultGUID(), StringComparison.OrdinalIgnoreCase))
			{
                // vault is the same, so don't do anything
			    return _action;
			}

			CleanSourceInfo();           
			SetState_VaultGUID(vaultGuid);

			if (_action == TSourceChangeAction.eDoNothing)
			{
				SetState_DesignItemId(String.Empty);
			}
			else if (_action == TSourceChangeAction.eSelectNew)
			{
				ChooseFromVault();
			}

			GetOwnerDocumentExt().GetState_ViewNotifier().Notify_FullUpdate();

            return _action;
		}

		/// <summary>
		/// Clears every library, database and vault reference, including model GUIDs on the
		/// implementations, which are also locked as database implementations.
		/// </summary>
		private void CleanSourceInfo()
		{
			SetState_SourceLibraryName(string.Empty);
			SetState_DatabaseTableName(string.Empty);
			SetState_UseDBTableName(false);
			SetState_VaultGUID(string.Empty);
			SetState_ItemGUID(string.Empty);
			SetState_RevisionGUID(string.Empty);
			SetState_SymbolVaultGUID(string.Empty);
			SetState_SymbolItemGUID(string.Empty);
			SetState_SymbolRevisionGUID(string.Empty);
			foreach (var imp in GetAllImplementations())
			{
				imp.LockDatabaseImplementation();
				imp.SetState_ModelVaultGUID(string.Empty);
				imp.SetState_ModelItemGUID(string.Empty);
				imp.SetState_ModelRevisionGUID(string.Empty);
			}
		}

		private TSourceChangeAction RunComponentSourceChangedDialog(bool allowSelectNew)
		{
            return SchDataModel.Instance.Helper.Component_RunComponentSourceChangedDialog(allowSelectNew);
		}

        /// <summary>
        /// No identifier when the library name is not used, is empty or is the wildcard *.
        /// </summary>
        private TLibIdentifierKind GetLibraryIdentifier(String libName)
        {
            if (!DataObject.GetUseLibraryName() || string.IsNullOrEmpty(libName) || string.Equals(libName, "*"))
            {
                return TLibIdentifierKind.No_Identifier;
            }
            return libName.GetLibIdentifierKindFromIdentifier();
        }

		/// <summary>
		/// Same flow as ChangeComponentLibraryToVault for a file or database library; the library
		/// counts as unchanged when the identifier built from the new name and table equals the
		/// current identifier, ignoring case.
		/// </summary>
		public TSourceChangeAction ChangeComponentLibraryToLibrary(string libraryName, string tableName, bool allowSelectNew, TSourceChangeAction action)
		{
            TSourceChangeAction _action = action;
			if (action == TSourceChangeAction.eNone)
			{
				_action = RunComponentSourceChangedDialog(allowSelectNew);
			}

            if (string.Equals(GetLibraryIdentifier(libraryName).CalculateLibraryIdentifier(libraryName, tableName), this.GetState_LibraryIdentifier(), StringComparison.OrdinalIgnoreCase))
			{
                // Library is the same, so don't do anything
                return _action;
			}

			CleanSourceInfo();          
			SetState_SourceLibraryName(libraryName);

			// An empty table name turns database table use off; otherwise the table is stored and
			// used.
			if(string.IsNullOrEmpty(tableName))
			{
				SetState_UseDBTableName(false);
			}
			else
			{
				SetState_DatabaseTableName(tableName);
				SetState_UseDBTableName(true);
			}

			if (_action == TSourceChangeAction.eDoNothing)
			{
				SetState_DesignItemId(string.Empty);
			}
			else if (_action == TSourceChangeAction.eSelectNew)
			{
				ChooseFromLibrary();
			}

			GetOwnerDocumentExt().GetState_ViewNotifier().Notify_FullUpdate();

            return _action;
		}

		/// <summary>
		/// After a successful edit, pin-change listeners are notified and the update end steps run.
		/// </summary>
		public bool EditPinsWithSelection(ISafeInterfaceList selectedPins)
		{
		    if (SchDataModel.Instance.Helper.Component_EditPinsWithSelection(this, selectedPins))
			{
				GetOwnerDocumentExt().GetState_ViewNotifier().Notify_PinChange();
				UpdatePart_PostProcess();
				return true;
			}

			return false;
		}

		/// <summary>
		/// Adds a pin built from the global pin template: it gets the lowest free designator, the
		/// current part and mode, and accessibility from PinsMoveable. It sits at the bottom-right
		/// of the visible body, or at 0,0 when the body is empty; null without owner document or
		/// template.
		/// </summary>
		public ISch_Pin AddPin()
		{
		    var ownerDocument = GetOwnerDocumentExt();
		    if (ownerDocument == null)
		    {
		        return null;
		    }
			ISchPin pin = ObjectsFactory.Instance.GetGlobalCopy<SCHInterfaces.ISchPin>(TObjectId.ePin, ownerDocument.GetState_UnitSystem());
            if (pin == null)
            {
                return null;
            }
			pin.SetState_Designator(GetState_NewPinDesignator());
			pin.SetState_OwnerPartId(GetState_CurrentPartID());
			pin.SetState_OwnerPartDisplayMode(GetState_DisplayMode());
			pin.SetState_IsAccessible(GetState_PinsMoveable());

			var bRect = new BoundingRectangle.BrNoParameterNoHiddenObject(this);
			var bBoundingRect = bRect.Calculate();
			TLocation location = new TLocation();
			if (!GeometryUtils.RectangleEqualRectangle(bBoundingRect, RtSchematicExt.DefaultMaxMinRect))
			{
				location.X = bBoundingRect.Right;
				location.Y = bBoundingRect.Bottom;
			}
			// The pin is moved by the difference between the target and its template location,
			// placing it exactly on the target.
			pin.MoveByXY(location.X - pin.GetState_Location().X, location.Y - pin.GetState_Location().Y);

			AddContainedObject(pin);
			pin.GraphicallyInvalidate();
			return pin as ISch_Pin;
		}

		/// <summary>
		/// Only list entries that are SchPin objects are removed and redrawn; a null list does
		/// nothing.
		/// </summary>
		public void RemovePins(ISafeInterfaceList pins)
		{
			if (pins == null)
			{
				return;
			}
			int count = pins.GetCount_ISafeInterfaceList();
			for (int i = 0; i < count; i++)
			{
				SchPin schPin = pins.Get_ISafeInterfaceList(i) as SchPin;
				if (schPin != null)
				{
					RemoveContainedObject(schPin);
					schPin.GraphicallyInvalidate();
				}
			}
		}

		/// <summary>
		/// In a library document the editor's primitives are moved back, the current part switched
		/// to the pin's part and moved to the editor again, so the pin is shown before the view
		/// zooms onto it.
		/// </summary>
		public void JumpTo(ISch_Pin pin)
		{
			ISchDocument ownerDocument = GetOwnerDocumentExt();
			if (ownerDocument == null)
			{
				return;
			}

			var pin2 = pin as SCHInterfaces.ISchPin;
			if (pin2 != null)
			{
                if (ownerDocument is ISchLib schLib)
                {
                    schLib.TransferComponentsPrimitivesBackFromEditor();
                    schLib.GetState_CurrentSchComponent().SetState_CurrentPartID(pin2.GetState_OwnerPartId());
                    schLib.TransferComponentsPrimitivesToEditor();
                }

                ownerDocument.GetState_ViewNotifier().Notify_ZoomOnBoundingRectangle(pin2);
			}
		}

        /// <summary>
        /// Uses the designator's calculated value when it has a formula and its text otherwise,
        /// then adds the part string; a non-zero naming method puts the separator in between, so U1
        /// with part 2 gives U1, the separator and 2.
        /// </summary>
        public string CalculatePartDesignator(SchDesignator designator, Int32 partId)
        {
            var designatorString = string.Empty;

            if (designator != null)
            {
                designatorString = string.IsNullOrEmpty(designator.GetState_Formula()) ? designator.GetState_Text() : designator.GetState_CalculatedValueString();
            }

            var partIdString = PartIdString(partId);

            if (SchDataPreferences.Instance.MultiPartNamingMethod != 0)
            {
                partIdString = SchDataPreferences.Instance.MultiPartSeparator + partIdString;
            }

            return designatorString + partIdString;
        }

        /// <summary>
        /// Private copies are destroyed; shared components from the variants library are only
        /// dropped, since they belong to that library.
        /// </summary>
        private void ReleaseVariantComponent()
        {
            hasVariantComponent = false;
            if (variantComponent != null)
            {
                if (variantComponentReplicated)
                {
                    ((SchComponent)variantComponent).DestroySchObject();
                    variantComponentReplicated = false;
                }

                variantComponent = null;
            }
        }

	    /// <summary>
	    /// The release name is the library reference.
	    /// </summary>
	    public string Name()
	    {
            return DataObject.GetLibReference();
        }
        
        public bool GetEnabledForRelease()
        {
            return enabledForRelease;
        }

        public void SetEnabledForRelease(bool value)
        {
            this.enabledForRelease = value;
        }

        /// <summary>
        /// The existing item GUID is the symbol item GUID; the setters only write and mark the
        /// owner document modified when the value changes, ignoring case.
        /// </summary>
        public string GetExistingItemGUID()
        {
            return DataObject.GetSymbolItemGUID();
        }

        public void SetExistingItemGUID(string value)
        {
            if (!string.Equals(value, DataObject.GetSymbolItemGUID(), StringComparison.OrdinalIgnoreCase))
            {
                DataObject.SetSymbolItemGUID(value);
                var ownerDocument = GetOwnerDocumentExt();
                ownerDocument?.ServerDocumentBasic()?.SetModified(true);
            }
        }

        public string GetExistingRevisionGUID()
        {
            return DataObject.GetSymbolRevisionGUID();
        }

        public void SetExistingRevisionGUID(string value)
        {
            if (!string.Equals(value, DataObject.GetSymbolRevisionGUID(), StringComparison.OrdinalIgnoreCase))
            {
                DataObject.SetSymbolRevisionGUID(value);
                var ownerDocument = GetOwnerDocumentExt();
                ownerDocument?.ServerDocumentBasic()?.SetModified(true);
            }
        }

        #region PrepareForRelease

        /// <summary>
        /// Content type used for the released item, the same value PrepareItem assigns.
        /// </summary>
        public string GetContentTypeGUID()
        {
            return "CB22DA24-E317-11DF-B822-12313F0024A2";
        }

        public bool NeedsReleasedFolder()
        {
            return true;
        }

        /// <summary>
        /// Creates a new vault item for a symbol in a schematic library, using the library's
        /// release vault, folder, lifecycle definition and revision naming scheme; null outside a
        /// library, when a symbol item GUID already exists, or when the vault is unavailable.
        /// </summary>
        public IULB_Item PrepareItem()
        {
            ISchLib schLib = GetOwnerDocumentExt() as ISchLib;
            if (schLib == null)
            {
                return null;
            }

            if (!string.IsNullOrEmpty(DataObject.GetSymbolItemGUID()))
            {
                // Do not create an item when there is already one. Otherwise - two items will be published:
                // one will be created by the component symbol; the second one will be next revision, created
                // by the library symbol.
                return null;
            }

            var vaultManager = IoCProvider.Resolve<IEDMS_VaultManager>();

            using (var vaultWrapper = new ComWrapperExt<IEDMS_Vault>(vaultManager?.GetInstalledVaultByGUID(schLib.GetState_ReleasevaultGUID()), vaultManager, false))
            {
                var vault = vaultWrapper.Value;
                if (vault != null)
                {
                    IULB_Item item = vault.CreateItem();
                    item.SetHRID(string.Empty);
                    item.SetDescription(DataObject.GetComponentDescription());
                    item.SetFolderGUID(schLib.GetState_FolderGUID());
                    item.SetLifeCycleDefinitionGUID(schLib.GetState_LifeCycleDefinitionGUID());
                    item.SetRevisionNamingSchemeGUID(schLib.GetState_RevisionNamingSchemeGUID());
                    item.SetContentTypeGUID("CB22DA24-E317-11DF-B822-12313F0024A2");
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Reuses the symbol's existing revision when it is still planned; otherwise creates the
        /// next revision of its item with the naming scheme, name from the comment, release date of
        /// now and the initial lifecycle state. Null when the library, vault, revision or item is
        /// missing.
        /// </summary>
        public IULB_ItemRevision PrepareItemRevision()
        {
            ISchLib schLib = GetOwnerDocumentExt() as ISchLib;
            if (schLib == null)
            {
                return null;
            }

            var vaultManager = IoCProvider.Resolve<IEDMS_VaultManager>();

            using (var vaultWrapper = new ComWrapperExt<IEDMS_Vault>(vaultManager?.GetInstalledVaultByGUID(schLib.GetState_ReleasevaultGUID()), vaultManager, false))
            {
                var vault = vaultWrapper.Value;
                if (vault != null)
                {
                    IULB_ItemRevision revision = vault.ItemRevisionByGUID(DataObject.GetSymbolRevisionGUID());
                    if (revision == null)
                    {
                        return null;
                    }
                    if (RT_EDMSUtils.ItemRevisionInPlannedState(vault, revision))
                    {
                        return revision;
                    }

                    IULB_Item item = vault.ItemByGUID(DataObject.GetSymbolItemGUID());
                    if (item == null)
                    {
                        return null;
                    }

                    var newRevision = vault.CreateItemRevision();
                    var revisionNamingScheme = vault.RevisionNamingSchemeByGUID(item.GetRevisionNamingSchemeGUID());
                    RT_EDMSUtils.SetNextRevisionId(newRevision, revision, revisionNamingScheme);
                    newRevision.SetAncestorRevisionGUID(revision.GetGUID());
                    newRevision.SetName(GetState_Comment().GetState_Text());
                    newRevision.SetContentTypeGUID("CB09A478-E317-11DF-B822-12313F0024A2");
                    newRevision.SetDescription(DataObject.GetComponentDescription());
                    newRevision.SetFolderGUID(revision.GetFolderGUID());
                    newRevision.SetHRID(revision.GetItemHRID() + "-" + newRevision.GetRevisionId());
                    newRevision.SetItemGUID(revision.GetItemGUID());
                    newRevision.SetItemHRID(revision.GetItemHRID());
                    newRevision.SetReleaseDate(DateTime.Now.ToOADate());
                    IULB_LifeCycleState initialLifeCycleState = RT_EDMSUtils.GetInitialLifeCycleState(vault, item.GetLifeCycleDefinitionGUID());
                    if (initialLifeCycleState != null)
                    {
                        newRevision.SetLifeCycleStateGUID(initialLifeCycleState.GetGUID());
                    }
                    return newRevision;
                }
            }
            return null;
        }

        /// <summary>
        /// The symbol release adds no revision links.
        /// </summary>
        public IInterfaceList PrepareItemRevisionLinks()
        {
            return null;
        }

        /// <summary>
        /// Warns when any implementation or parameter other than the comment exists, because those
        /// are not released with the symbol.
        /// </summary>
        public string PrepareMessage()
        {
            var iterator = new SchIterator(DataObject, TLookupDepth.eThisObject, new TObjectSet(TObjectId.eBaseImplementation, TObjectId.eParameter));
            foreach (var obj in iterator)
            {
                if(comment != obj)
                    return "Warning: Models and Parameters will not be released with this symbol.  Models and Parameters can be released using a Component Library.";
            }
            return string.Empty;
        }

        /// <summary>
        /// Records the library's release vault on the symbol, then saves it into the folder as a
        /// schematic library named after the library reference cleaned of characters not allowed in
        /// file names; the original reference is restored in finally even if saving fails.
        /// </summary>
        public void PrepareReleasedFolder(string folderPath)
        {
            ISchLib schLib = GetOwnerDocumentExt() as ISchLib;
            if (schLib != null)
            {
                DataObject.SetSymbolVaultGUID(schLib.GetState_ReleasevaultGUID());
            }
            String libRef = DataObject.GetLibReference();
            String libRefClean = FileUtils.RemoveBadCharactersFromFileName(DataObject.GetLibReference());

            DataObject.SetLibReference(libRefClean);
            try
            {
                SaveToFile(FileUtils.PathAddBackslash(folderPath) + libRefClean + ".SchLib");
            }
            finally
            {
                DataObject.SetLibReference(libRef);
            }
        }

        #endregion

        /// <summary>
        /// Generic state and template GUID live on the data object.
        /// </summary>
        public bool IsGenericComponent()
        {
            return DataObject.IsGenericComponent();
        }

        public string GetState_GenericComponentTemplateGuid()
        {
            return DataObject.GetGenericComponentTemplateGuid();
        }

        public void SetState_GenericComponentTemplateGuid(string argValue)
        {
            DataObject.SetGenericComponentTemplateGuid(argValue);
        }

        /// <summary>
        /// Pins get a pin virtual parameter; any other container gets a component virtual parameter
        /// built from it cast to SchBasicContainer.
        /// </summary>
        public void AddVirtualParameter(ISch_BasicContainer container, String text, UInt32 color)
        {
            SchPin pin = container as SchPin;
            if (pin != null)
            {
                virtualParameters.Add(SchPinVirtualParameter.Create(pin, text, color));
            }
            else
            {
                virtualParameters.Add(SchComponentVirtualParameter.Create(container as SchBasicContainer, text, color));
            }
            
        }

        /// <summary>
        /// Removes by text; the other methods clear, reposition, count or index the stored virtual
        /// parameters.
        /// </summary>
        public void RemoveVirtualParameter(String text)
        {
            virtualParameters.Remove(text);
        }

        public void ClearVirtualParameters()
        {
            virtualParameters.Clear();
        }

        public void RePositionVirtualParameters()
        {
            virtualParameters.RecalculatePosition();
        }

        public Int32 GetVirtualParametersCount()
        {
            return virtualParameters.GetCount();
        }

        public ISchVirtualParameter GetVirtualParameter(Int32 index)
        {
            return virtualParameters.Get(index);
        }
	}

}
