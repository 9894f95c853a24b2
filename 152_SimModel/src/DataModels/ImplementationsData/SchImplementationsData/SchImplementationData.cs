/*
 * Binds a schematic component to one of its simulation implementations and moves data between them
 * and the shared implementation data model. FillImplementationData reads library identity, part
 * and pin state from the component, and the model name, location, map and parameters from the
 * implementation. SaveImplementationData writes the model fields back and then reconciles
 * parameters against UpdatedParameters. In that step, each entry's IsComponentParameter flag
 * decides whether the parameter lives on the component or on the implementation. Parameters are
 * moved, created, updated or deleted to match. The static helpers UpdateParameterValue and
 * RemoveObject do the object-level work and depend on GlobalVars.SchServer to create and destroy
 * parameter objects.
 */
using System.Collections.Generic;
using System.Linq;
using RT_Library;
using RT_Workspace;
using Rt_Schematic;
using SCH;
using SimModel.Infrastructure;

namespace SimModel.DataModels.ImplementationsData.SchImplementationsData
{
    public class SchImplementationData : ImplementationData
    {
        public SchImplementationData(ISch_Implementation implementation, ISch_Component component)
        {
            Component = component;
            SimImplementation = implementation;
        }

        public ISch_Component Component { get; }

        public ISch_Implementation SimImplementation { get; }

        public List<string> GetComponentParameterNames()
        {
            // Objects that are not ISch_Parameter become null entries rather than being dropped,
            // so the list has one entry per object GetParameters returns.
            return GetParameters(Component).Select(x => x as ISch_Parameter).Select(x => x?.GetState_Name()).ToList();
        }

        public override void FillImplementationData()
        {
            ComponentLibIdentifierKind = Component.GetState_LibIdentifierKind();
            ComponentSourceLibraryName = Component.GetState_SourceLibraryName();
            // The vault GUID and revision GUID are used only when both are non-empty; otherwise
            // the plain library identifier and design item ID are used.
            if (Component.GetState_VaultGUID() != string.Empty && Component.GetState_RevisionGUID() != string.Empty)
            {
                ComponentLibraryIdentifier = Component.GetState_VaultGUID();
                ComponentDesignItemID = Component.GetState_RevisionGUID();
            }
            else
            {
                ComponentLibraryIdentifier = Component.GetState_LibraryIdentifier();
                ComponentDesignItemID = Component.GetState_DesignItemId();
            }

            ComponentPartCount = Component.GetState_PartCountNoPart0();
            ComponentCurrentPart = Component.GetState_CurrentPartID();
            ComponentDesignator = Component.GetState_SchDesignator().GetState_Text();
            FillComponentPinList(Component);

            ModelDescription = SimImplementation.GetState_Description();
            ModelName = SimImplementation.GetState_ModelName();
            // Only the first datafile link is read; with no links the location is empty.
            ModelLocation = SimImplementation.GetState_DatafileLinkCount() == 0
                ? string.Empty
                : SimImplementation.GetState_SchDatafileLink(0).GetState_Location();
            ModelMap = SimImplementation.GetState_MapAsString();
            ModelUseComponentLibrary = SimImplementation.GetState_UseComponentLibrary();
            // Fills ModelNetlist, so it must run before the netlist fix that follows.
            GetState_Parameters(Component, SimImplementation);
            // Copied to a local because a property cannot be passed by ref.
            var otherNetlist = ModelNetlist;
            SimUtils.FixMBCSCharacter(ref otherNetlist);
            ModelNetlist = otherNetlist;
        }

        public override void SaveImplementationData()
        {
            SimImplementation.SetState_Description(ModelDescription);
            SimImplementation.SetState_ModelName(ModelName);
            SimImplementation.SetState_MapAsString(ModelMap);
            // All existing links are dropped, so after saving there is at most one link, and none
            // when ModelFile is null.
            SimImplementation.ClearAllDatafileLinks();
            if (this.ModelFile != null)
            {
                // A FileType whose numeric value is 0 is linked as "mdl"; every other value is
                // linked as "ckt".
                var fileType = (int) this.ModelFile.FileType == 0 ? "mdl" : "ckt";
                SimImplementation.AddDataFileLink(ModelName, ModelLocation, fileType);
            }
            SimImplementation.SetState_UseComponentLibrary(ModelUseComponentLibrary);
            UpdateParameters(Component, SimImplementation);
        }

        private void FillComponentPinList(ISch_Component component)
        {
            ComponentPinList.Clear();
            var pins = GetPins(component);
            for (var i = 0; i <= pins.Count - 1; i++)
            {
                // Pins belonging to other display modes are skipped; the kept pins retain a
                // reference to their source pin object.
                if (pins[i].GetState_OwnerPartDisplayMode() == component.GetState_DisplayMode())
                {
                    ComponentPinList.Add(new SchPin(pins[i]));
                }
            }
        }

        private void UpdateParameters(ISch_Component component, ISch_Implementation simImpl)
        {
            // Without an UpdatedParameters list no parameter is touched. That includes the
            // reserved ones such as Kind and Netlist, which are written further down.
            if (UpdatedParameters == null)
            {
                return;
            }

            // These lists collect the parameter objects already present on each side. This lets
            // UpdateParameterValue below update them by name instead of creating duplicates.
            var componentParameterList = new List<ISch_Parameter>();
            var implParameters = new List<ISch_Parameter>();

            var reservedParameters = new List<string>();

            var paramObjects = GetParameters(component);
            // First pass over the component. Comment, Value and Manufacturer are never moved, and
            // component parameters absent from UpdatedParameters are left in place. A parameter
            // marked as a model parameter is copied onto the implementation and removed from the
            // component. One marked as a component parameter is kept and recorded.
            for (var index = 0; index <= paramObjects.Count - 1; index++)
            {
                if (ImplementationDataUtils.Supports<ISch_Parameter>(paramObjects[index], out var param) &&
                    !StringUtils.StringsEqualIgnoreCase(param.GetState_Name(), "Comment") &&
                    !StringUtils.StringsEqualIgnoreCase(param.GetState_Name(), Consts.cSystemParameterNames[TSystemParameterKind.kSPK_Value]) &&
                    !StringUtils.StringsEqualIgnoreCase(param.GetState_Name(), Consts.cSystemParameterNames[TSystemParameterKind.kSPK_Manufacturer])
                    )
                {
                    var parameterData = ImplementationDataUtils.GetByName(UpdatedParameters, param.GetState_Name());
                    if (parameterData != null)
                    {
                        if (!parameterData.IsComponentParameter)
                        {
                            paramObjects[index] = null;
                            // Despite its name, this copies the parameter to the implementation
                            // and removes it from the component; param then refers to the new
                            // implementation object.
                            MoveModelToComponent(ref param, component, simImpl, implParameters,
                                componentParameterList);
                        }
                        else
                        {
                            componentParameterList.Add(param);
                        }
                    }
                }
            }

            // These names belong to model fields rather than user parameters, so the second pass
            // keeps them on the implementation whatever UpdatedParameters says. The match against
            // this list is case-sensitive.
            reservedParameters.Add("Kind");
            reservedParameters.Add("SubKind");
            reservedParameters.Add("Netlist");
            reservedParameters.Add("Spice Prefix");
            reservedParameters.Add("Excluded Parts");
            reservedParameters.Add("Syntax");
            reservedParameters.Add("SimulationCacheLocation");
            paramObjects = GetParameters(simImpl);
            // Second pass over the implementation. A non-reserved parameter missing from
            // UpdatedParameters is deleted, one marked as a component parameter is moved to the
            // component, and one marked as a model parameter is kept.
            for (var index = 0; index <= paramObjects.Count - 1; index++)
            {
                if (ImplementationDataUtils.Supports<ISch_Parameter>(paramObjects[index], out var param))
                {
                    if (reservedParameters.IndexOf(param.GetState_Name()) < 0)
                    {
                        var parameterData = ImplementationDataUtils.GetByName(UpdatedParameters, param.GetState_Name());
                        if (parameterData == null)
                        {
                            paramObjects[index] = null;
                            // Detaches and, where possible, destroys the object; param may be null
                            // afterwards.
                            RemoveObject(ref param, simImpl);
                        }
                        else if (parameterData.IsComponentParameter)
                        {
                            paramObjects[index] = null;
                            // Despite its name, this copies the parameter onto the component and
                            // removes it from the implementation; the new component object is then
                            // recorded in componentParameterList.
                            MoveComponentToModel(ref param, component, simImpl, implParameters,
                                componentParameterList);
                            componentParameterList.Add(param);
                        }
                        else
                        {
                            implParameters.Add(param);
                        }
                    }
                    else
                    {
                        implParameters.Add(param);
                    }
                }
            }

            // Reserved fields are written before the user parameters. Each one updates the
            // existing object collected above or is created if absent. SimulationCacheLocation is
            // the only one marked read-only.
            UpdateParameterValue("Kind", ModelKind,
                TParameterType.kPT_STRING, TParameter_ReadOnlyState.kROS_No, implParameters, simImpl);
            UpdateParameterValue("SubKind", ModelSubKind,
                TParameterType.kPT_STRING, TParameter_ReadOnlyState.kROS_No, implParameters, simImpl);
            UpdateParameterValue("Spice Prefix", ModelPrefix,
                TParameterType.kPT_STRING, TParameter_ReadOnlyState.kROS_No, implParameters, simImpl);
            UpdateParameterValue("Excluded Parts", ExcludedParts,
                TParameterType.kPT_STRING, TParameter_ReadOnlyState.kROS_No, implParameters, simImpl);
            UpdateParameterValue("Netlist", ModelNetlist,
                TParameterType.kPT_STRING, TParameter_ReadOnlyState.kROS_No, implParameters, simImpl);
            UpdateParameterValue("Syntax", Syntax,
                TParameterType.kPT_STRING, TParameter_ReadOnlyState.kROS_No, implParameters, simImpl);
            UpdateParameterValue("SimulationCacheLocation", ModelCacheLocation,
                TParameterType.kPT_STRING, TParameter_ReadOnlyState.kROS_ReadOnly, implParameters, simImpl);


            // Every updated parameter is then written to the side its flag selects, updating an
            // object with the same exact name or creating one. Example: an entry "Gain" = "10"
            // flagged as a component parameter ends up on the component with text "10".
            for (var i = 0; i <= UpdatedParameters.Count - 1; i++)
            {
                var parameterData = ImplementationDataUtils.Get(UpdatedParameters, i);
                if (parameterData.IsComponentParameter)
                {
                    UpdateParameterValue(parameterData.Name, parameterData.Value, parameterData.ParameterType,
                        parameterData.ReadOnlyState, componentParameterList, component);
                }
                else
                {
                    UpdateParameterValue(parameterData.Name, parameterData.Value, parameterData.ParameterType,
                        parameterData.ReadOnlyState, implParameters, simImpl);
                }
            }
        }

        private void GetState_Parameters(ISch_Component component,
            ISch_Implementation simImpl)
        {
            // One parameter filter serves both iterations below, and each iterator visits only the
            // direct children of its owner.
            var fltrParam = new TObjectSet(TObjectId.eParameter);
            var iter = component.SchIterator_Create();
            iter.SetState_IterationDepth(TIterationDepth.eIterateFirstLevel);
            iter.AddFilter_ObjectSet(ref fltrParam);
            var schObj = iter.FirstSchObject();
            try
            {
                while (schObj != null)
                {
                    if (ImplementationDataUtils.Supports<ISch_Parameter>(schObj, out var param))
                    {
                        // Comment, Value and Manufacturer stay out of the parameter list, matching
                        // the names UpdateParameters leaves alone on the component.
                        if (!StringUtils.StringsEqualIgnoreCase(param.GetState_Name(), "Comment") &&
                            !StringUtils.StringsEqualIgnoreCase(param.GetState_Name(), Consts.cSystemParameterNames[TSystemParameterKind.kSPK_Value]) &&
                            !StringUtils.StringsEqualIgnoreCase(param.GetState_Name(), Consts.cSystemParameterNames[TSystemParameterKind.kSPK_Manufacturer]))
                        {
                            var parameter = new ParameterData();
                            parameter.Name = param.GetState_Name();
                            parameter.Value = param.GetState_Text();
                            parameter.ParameterType = param.GetState_ParamType();
                            parameter.ReadOnlyState = param.GetState_ReadOnlyState();
                            parameter.IsComponentParameter = true;
                            ImplementationDataUtils.AddParameter(Parameters, parameter);
                        }

                        schObj = iter.NextSchObject();
                    }
                }
            }
            finally
            {
                // The iterator is destroyed in finally so it is released even if reading a
                // parameter throws.
                component.SchIterator_Destroy(ref iter);
            }

            iter = simImpl.SchIterator_Create();
            try
            {
                iter.SetState_IterationDepth(TIterationDepth.eIterateFirstLevel);
                iter.AddFilter_ObjectSet(ref fltrParam);
                schObj = iter.FirstSchObject();
                while (schObj != null)
                {
                    if (ImplementationDataUtils.Supports<ISch_Parameter>(schObj, out var param))
                    {
                        // Names matching a reserved model field, ignoring case, fill that field
                        // and are not listed as parameters; if a name repeats, the last one read
                        // wins.
                        if (StringUtils.StringsEqualIgnoreCase(param.GetState_Name(), "Netlist"))
                        {
                            ModelNetlist = param.GetState_Text();
                        }
                        else if (StringUtils.StringsEqualIgnoreCase(param.GetState_Name(), "Kind"))
                        {
                            ModelKind = param.GetState_Text();
                        }
                        else if (StringUtils.StringsEqualIgnoreCase(param.GetState_Name(), "SubKind"))
                        {
                            ModelSubKind = param.GetState_Text();
                        }
                        else if (StringUtils.StringsEqualIgnoreCase(param.GetState_Name(), "Spice Prefix"))
                        {
                            ModelPrefix = param.GetState_Text();
                        }
                        else if (StringUtils.StringsEqualIgnoreCase(param.GetState_Name(), "Excluded Parts"))
                        {
                            ExcludedParts = param.GetState_Text();
                        }
                        else if (StringUtils.StringsEqualIgnoreCase(param.GetState_Name(), "Syntax"))
                        {
                            Syntax = param.GetState_Text();
                        }
                        else if (StringUtils.StringsEqualIgnoreCase(param.GetState_Name(), "SimulationCacheLocation"))
                        {
                            ModelCacheLocation = param.GetState_Text();
                        }
                        else
                        {
                            // Any other implementation parameter keeps its own type and read-only
                            // state and is flagged as a model parameter.
                            var parameter = new ParameterData();
                            parameter.Name = param.GetState_Name();
                            parameter.Value = param.GetState_Text();
                            parameter.ParameterType = param.GetState_ParamType();
                            parameter.ReadOnlyState = param.GetState_ReadOnlyState();
                            parameter.IsComponentParameter = false;
                            ImplementationDataUtils.AddParameter(Parameters, parameter);
                        }
                    }

                    schObj = iter.NextSchObject();
                }
            }
            finally
            {
                simImpl.SchIterator_Destroy(ref iter);
            }
        }

        internal static ISch_Parameter UpdateParameterValue(string name, string value, TParameterType paramType,
            TParameter_ReadOnlyState readOnly, List<ISch_Parameter> paramList,
            ISch_BasicContainer container)
        {
            // Lookup is by exact, case-sensitive name. A newly created parameter is added to the
            // container but not to paramList.
            var param = paramList.FirstOrDefault(x => x.GetState_Name() == name);
            // Creation needs the schematic server. Without it, or if the factory returns null,
            // nothing is written and null is returned.
            if (param == null && GlobalVars.SchServer != null)
            {
                var obj = GlobalVars.SchServer.SchObjectFactory(TObjectId.eParameter, TObjectCreationMode.eNormal);
                if (obj != null)
                {
                    container.AddAndPositionSchObject(obj);
                    ImplementationDataUtils.Supports<ISch_Parameter>(obj, out param);
                }
            }

            if (param != null)
            {
                // All four fields are overwritten, and setting the name also gives a freshly
                // created object its name.
                param.SetState_Name(name);
                param.SetState_Text(value);
                param.SetState_ParamType(paramType);
                param.SetState_ReadOnlyState(readOnly);
            }

            return param;
        }

        internal static void RemoveObject(ref ISch_Parameter currentParam, ISch_BasicContainer currentContainer)
        {
            // The object is always detached from the container. It is destroyed, and the caller's
            // reference cleared, only when a server exists and the object also exposes
            // ISch_BasicContainer; otherwise currentParam still points at the detached object.
            currentContainer.RemoveSchObject(currentParam);
            if (GlobalVars.SchServer != null && ImplementationDataUtils.Supports<ISch_BasicContainer>(currentParam, out var otherContainer))
            {
                currentParam = null;
                GlobalVars.SchServer.DestroySchObject(ref otherContainer);
            }
        }

        private static void MoveModelToComponent(ref ISch_Parameter currentParam, ISch_Component component, ISch_Implementation simImpl, List<ISch_Parameter> implParameters, List<ISch_Parameter> componentParameterList)
        {
            // Copies name, text, type and read-only state onto the implementation, reusing a
            // same-named entry in implParameters if one exists. It then removes the original from
            // the component and hands back the copy.
            var newParam = UpdateParameterValue(currentParam.GetState_Name(), currentParam.GetState_Text(),
                currentParam.GetState_ParamType(), currentParam.GetState_ReadOnlyState(), implParameters, simImpl);
            RemoveObject(ref currentParam, component);
            currentParam = newParam;
        }


        private static void MoveComponentToModel(ref ISch_Parameter currentParam, ISch_Component component, ISch_Implementation simImpl, List<ISch_Parameter> implParameters, List<ISch_Parameter> componentParameterList)
        {
            // Mirror of MoveModelToComponent: copies onto the component, reusing a same-named
            // entry in componentParameterList, then removes the original from the implementation.
            var newParam = UpdateParameterValue(currentParam.GetState_Name(), currentParam.GetState_Text(),
                currentParam.GetState_ParamType(), currentParam.GetState_ReadOnlyState(), componentParameterList, component);
            RemoveObject(ref currentParam, simImpl);
            currentParam = newParam;
        }
    }
}
