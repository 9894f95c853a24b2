/*
 * Adapts a component held in a vault into the shared implementation data model, drawing on an item
 * revision, a schematic component and an implementation file. The constructor only stores its
 * inputs. FillImplementationData reads them in a fixed order: library identity, part counts and
 * pins, then the model description, name and parameters, and finally it cleans the netlist text.
 * LoadModelFile builds the model file from the stored file name. In the code here, data only flows
 * from these sources into the inherited properties.
 */
using RT_Library;
using Rt_EDMS;
using Rt_Schematic;
using SimModel.Infrastructure;
using RT_IntegratedLibrary;

namespace SimModel.DataModels.ImplementationsData.EDMSImplementationsData
{
    public class EdmsImplementationData : ImplementationData
    {
        /// <summary>
        /// Kept only for LoadModelFile, which pairs it with the model name passed in there.
        /// </summary>
        private readonly string modelFileName;

        /// <summary>
        /// The map string and excluded parts are taken as given here; FillImplementationData never
        /// sets ModelMap or ExcludedParts from the implementation file.
        /// </summary>
        public EdmsImplementationData(IImplementationFile implementationFile, IULB_ItemRevision itemRevision,
            ISch_Component schComp, IEDMS_Vault vault, string modelFileName, string mapAsString, string excludedParts)
        {
            ImplFile = implementationFile;
            ItemRevision = itemRevision;
            SchComp = schComp;
            Vault = vault;
            this.modelFileName = modelFileName;
            ModelMap = mapAsString;
            ExcludedParts = excludedParts;
            DocumentIsLibrary = true;
        }

        public IImplementationFile ImplFile { get; }

        public IULB_ItemRevision ItemRevision { get; }

        public ISch_Component SchComp { get; }

        public IEDMS_Vault Vault { get; }

        public override void LoadModelFile(bool useComponentLibrary, string libraryIdentifier, string modelName,
            string modelLocation, bool useIntOrDbLibrary)
        {
            // Only modelName is used; the other arguments are ignored, and the file name comes
            // from the constructor.
            this.ModelFile = new ModelFile(modelName ,this.modelFileName);
        }
        
        public override void SaveImplementationData()
        {
        }

        public override void FillImplementationData()
        {
            // The kind is set to vault GUID even when Vault is null, in which case the source
            // library name and identifier keep whatever values they already had.
            ComponentLibIdentifierKind = TLibIdentifierKind.eLibIdentifierKindVaultGUID;
            if (Vault != null)
            {
                ComponentSourceLibraryName = Vault.GetHRID();
                ComponentLibraryIdentifier = Vault.GetHRID();
            }
            // ItemRevision, SchComp and ImplFile are dereferenced without checks, so all three
            // must be non-null before this method runs.
            ComponentDesignItemID = ItemRevision.GetHRID();
            
            ComponentPartCount = SchComp.GetState_PartCountNoPart0();
            ComponentCurrentPart = SchComp.GetState_CurrentPartID();
            ComponentDesignator = SchComp.GetState_SchDesignator().GetState_Text();
            GetState_ComponentPins(SchComp);
            
            ModelDescription = ImplFile.GetDescription();
            ModelName = ImplFile.GetModelName();
            ModelUseComponentLibrary = true;
            // Must run before the netlist fix below, because it is what fills ModelNetlist from
            // the file's Netlist parameter.
            GetState_Parameters();
            // A property cannot be passed by ref, so the netlist is copied to a local, fixed in
            // place and assigned back.
            var otherNetlist = ModelNetlist;
            SimUtils.FixMBCSCharacter(ref otherNetlist);
            ModelNetlist = otherNetlist;
        }
        
        private void GetState_Parameters()
        {
            // Every item revision parameter becomes a writable string component parameter,
            // whatever type it has in the vault.
            for (var i = 0; i <= ItemRevision.GetParameterCount() - 1; i++)
            {
                var parameter = new ParameterData();
                parameter.Name = ItemRevision.GetParameterName(i);
                parameter.Value = ItemRevision.GetParameterValue(i);
                parameter.ParameterType = TParameterType.kPT_STRING;
                parameter.ReadOnlyState = TParameter_ReadOnlyState.kROS_No;
                parameter.IsComponentParameter = true;
                ImplementationDataUtils.AddParameter(Parameters, parameter);
            }

            // Names are matched ignoring case. A file parameter called "Netlist", "Kind",
            // "SubKind" or "Spice Prefix" fills the matching model field and is not listed as a
            // parameter; if such a name repeats, the last value read wins.
            for (var i = 0; i <= ImplFile.GetParameterCount() - 1; i++)
            {
                var paramName = ImplFile.GetParameterName(i);
                var paramValue = ImplFile.GetParameterValue(i);
                if (StringUtils.StringsEqualIgnoreCase(paramName, "Netlist"))
                {
                    ModelNetlist = paramValue;
                }
                else if (StringUtils.StringsEqualIgnoreCase(paramName, "Kind"))
                {
                    ModelKind = paramValue;
                }
                else if (StringUtils.StringsEqualIgnoreCase(paramName, "SubKind"))
                {
                    ModelSubKind = paramValue;
                }
                else if (StringUtils.StringsEqualIgnoreCase(paramName, "Spice Prefix"))
                {
                    ModelPrefix = paramValue;
                }
                else 
                {
                    // Any other name, including "Excluded Parts", becomes a model parameter, and
                    // its read-only state is left at the ParameterData default.
                    var parameter = new ParameterData();
                    parameter.Name = paramName;
                    parameter.Value = paramValue;
                    parameter.ParameterType = TParameterType.kPT_STRING;
                    parameter.IsComponentParameter = false;
                    ImplementationDataUtils.AddParameter(Parameters, parameter);
                }
            }
        }
        
        private void GetState_ComponentPins(ISch_Component component)
        {
            // Clearing first means a repeated fill replaces the pin list rather than appending to
            // it.
            ComponentPinList.Clear();
            var pins = GetPins(component);
            for (var i = 0; i <= pins.Count - 1; i++)
            {
                // Pins belonging to other display modes of the component are skipped, so only pins
                // of the current display mode are listed; they are stored without a source pin
                // reference.
                if (ImplementationDataUtils.Supports<ISch_Pin>(pins[i], out var pin) && pin.GetState_OwnerPartDisplayMode() == component.GetState_DisplayMode())
                {
                    ComponentPinList.Add(new SchPin(pin.GetState_OwnerPartId(), pin.GetState_Designator(), pin.GetState_Name()));
                }
            }
        }
    }
}
