/*
 * Manages the parameters held as direct children of a schematic graphical group: it lists, adds,
 * removes and positions them. New parameters are placed against a bounding rectangle of the
 * group's other visible children. A validation step rejects system parameters that are not rules,
 * both on add and on remove. Rotation and mirroring first move the group and its spatial children,
 * then call ResetAllSchParametersPosition, which puts every auto-positioned parameter back at the
 * top-left of the non-parameter bounds. That reset therefore has to run after the children have
 * moved.
 */
using System.Collections.Generic;
using Melnotro.Edp.Classes.Utils;
using rt_basic;
using RT_SafeInterfaceList;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils.BoundingRectangle;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Utils;
using RT_SchDataModel;
using RT_Workspace;
using Rt_Schematic;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    /// <summary>
    /// Group object whose direct parameter children are handled through both the
    /// ISch_ParametrizedGroup and IParametrizedGroup interfaces.
    /// </summary>
    public class SchParametrizedGroup : SchGraphicalObject,
      ISch_ParametrizedGroup, IParametrizedGroup
    {
        public SchParametrizedGroup(SchDataParametrizedGroup dataObject)
            : base(dataObject)
        {
        }

        public bool Import_FromUser_Parameters()
        {
            return this.Import_FromUser();
        }

        /// <summary>
        /// Stacks visible direct-child parameters upward from the top-left of the bounds that
        /// exclude parameters and hidden objects.
        /// </summary>
        public virtual void OffsetParameters_Default()
        {
            // These bounds leave out parameters and hidden objects, so the parameters being
            // stacked cannot push their own start point.
            Basic.TCoordRect visibleRect = new BrNoParameterNoHiddenObject(this).Calculate();
            int left = visibleRect.Left;
            int top = visibleRect.Top;
            foreach (ISchParameter schParameter in SchIterator.GetObjects<ISchParameter>(((SchContainer)this).DataObject, TLookupDepth.eLookupDepth_DirectChildrenOnly, TObjectId.eParameter))
            {
                if (!schParameter.GetState_IsHidden())
                {
                    schParameter.MoveToXY(left, top);
                    // Each visible parameter sits just past the previous one by its own height.
                    // For example, with top 500 and heights 100 and 150, the parameters land at
                    // 500 and 600; hidden parameters are skipped and take no space.
                    top += schParameter.GetState_YSize();
                }
            }
        }

        protected override ISchParameter DoAddParameter()
        {
            // The bounds are taken before the base call returns the new parameter, and the
            // parameter is then moved to their Left/Top corner.
            Basic.TCoordRect visibleRect = new BrAllVisibleChildren(this).Calculate();
            ISchParameter schParameter = base.DoAddParameter();
            schParameter.MoveToXY(visibleRect.Left, visibleRect.Top);
            return schParameter;
        }

        public void RemoveAllParameters()
        {
            // The parameters are first gathered into a separate list, so removal does not run
            // inside the child iteration.
            var list = new Melnotro.Edp.Classes.Utils.SafeInterfaceList((List<object>)null);
            // The list is filled by GetState_AllParameters, so a non-configurable "Comment"
            // parameter is not removed here.
            this.GetState_AllParameters(list);
            foreach (SCHInterfaces.ISchParameter schParameter in Melnotro.Edp.Classes.Utils.SafeInterfaceList.GetItems<ISchParameter>(list))
                this.RemoveParameter(schParameter);
        }

        public void GetState_AllParameters(ISafeInterfaceList list)
        {
            // The caller's list is cleared first, so it holds only this call's result.
            list.Clear_ISafeInterfaceList();
            foreach (ISchParameter schParameter in SchIterator.GetObjects<ISchParameter>(((SchContainer)this).DataObject, TLookupDepth.eLookupDepth_DirectChildrenOnly, TObjectId.eParameter))
            {
                // A parameter named "Comment" in any letter case is left out unless it is
                // configurable; every other direct-child parameter is included.
                if (!string.Equals(schParameter.GetState_Name(), "Comment", System.StringComparison.OrdinalIgnoreCase) ||
                    schParameter.GetState_IsConfigurable())
                {
                    list.Add_ISafeInterfaceList(schParameter);
                }
            }
        }

        public virtual void ResetAllSchParametersPosition()
        {
            // The reference bounds exclude parameters, parameter sets and hidden objects.
            Basic.TCoordRect visibleRect = new BrExcludeObjectSetAndHiddenObjects(this, new TObjectSet(TObjectId.eParameter, TObjectId.eParameterSet)).Calculate();
            foreach (ISchParameter schParameter in SchIterator.GetObjects<ISchParameter>(((SchContainer)this).DataObject, TLookupDepth.eLookupDepth_DirectChildrenOnly, TObjectId.eParameter))
            {
                // Only auto-positioned parameters are reset. Every one of them goes to the same
                // Left/Top point, is turned back to 0 degrees, and has its font refreshed for that
                // orientation.
                if (schParameter.GetState_Autoposition())
                {
                    schParameter.MoveToXY(visibleRect.Left, visibleRect.Top);
                    schParameter.SetState_Orientation(TRotationBy90.e0Degrees);
                    schParameter.UpDateFontFromOrientation();
                }
            }
        }

        /// <summary>
        /// Returns true and the added parameter on success. Returns false with parameter left null
        /// when the factory yields nothing or validation rejects it.
        /// </summary>
        public bool Add_Parameter(string name, string value, out ISch_Parameter parameter)
        {
            parameter = null;

            // The bounds are computed before the new parameter exists, so it is placed against the
            // group's current visible children only.
            Basic.TCoordRect visibleRect = new BrAllVisibleChildren(this).Calculate();
            TUnitSystem ownerDocumentUnitSystem = SchInterfaces.GetOwnerDocumentUnitSystem(this);

            var sch_Parameter = ObjectsFactory.Instance.GetGlobalCopy<SchParameter>(TObjectId.eParameter, ownerDocumentUnitSystem);
            if (sch_Parameter == null)
                return false;

            var ownerDocumentExt = GetOwnerDocumentExt();
            // A unique id is assigned only when the group has an owner document.
            if (ownerDocumentExt != null)
                sch_Parameter.SetState_UniqueId(ownerDocumentExt.GenerateUniqueID());

            // An empty name or value keeps whatever the factory copy already holds.
            if (!string.IsNullOrEmpty(name))
                sch_Parameter.SetState_Name(name);

            if (!string.IsNullOrEmpty(value))
                sch_Parameter.SetState_Text(value);

            // The parameter's Y is the rectangle's Bottom minus the parameter's height, at the
            // rectangle's Left edge.
            sch_Parameter.MoveToXY(visibleRect.Left, (visibleRect.Bottom - sch_Parameter.GetState_YSize()));

            // A "Rule" parameter gets its text from the focused project's default PCB type.
            // Without a focused project, its text is left as set above.
            if (string.Equals(sch_Parameter.GetState_Name(), "Rule", System.StringComparison.OrdinalIgnoreCase))
            {
                var workspace = IoCProvider.ResolveOptional<IWorkspace>();
                var focusedProject = workspace?.DM_FocusedProject();
                if (focusedProject != null)
                {
                    string defaultPcbType = focusedProject.DM_GetDefaultPcbType();
                    if (!string.Equals(defaultPcbType, "PCB", System.StringComparison.OrdinalIgnoreCase) &&
                        !string.Equals(defaultPcbType, "PCADPCB", System.StringComparison.OrdinalIgnoreCase))
                    {
                        // The prompt can change defaultPcbType through ref. If the value is still
                        // neither "PCB" nor "PCADPCB" afterwards, neither branch below runs.
                        workspace.DM_PromptForDefaultPcbType(ref defaultPcbType);
                    }

                    if (string.Equals(defaultPcbType, "PCB", System.StringComparison.OrdinalIgnoreCase))
                    {
                        sch_Parameter.SetState_Text("PcbType=CylelorPcb");
                        sch_Parameter.SetState_Description("Undefined");
                    }
                    else if (string.Equals(defaultPcbType, "PCADPCB", System.StringComparison.OrdinalIgnoreCase))
                    {
                        sch_Parameter.SetState_Text("PcbType=PcadPcb");
                        sch_Parameter.SetState_Description("Undefined");
                    }
                }
            }

            // Validation runs after all state is set. A rejected parameter is never added to the
            // group.
            if (this.ValidateParameter(sch_Parameter))
            {
                this.AddContainedObject(sch_Parameter);
                parameter = sch_Parameter;
                return true;
            }

            return false;
        }

        public bool Remove_Parameter(ISch_Parameter parameter)
        {
            if (parameter == null)
                return false;

            // Same rule as ValidateParameter: system parameters are refused unless they are rules,
            // and an error is shown.
            if (parameter.GetState_IsSystemParameter() && !parameter.GetState_IsRule())
            {
                DXP.Utils.ShowError(
                    $"System parameters which cannot be removed: {parameter.GetState_Name()}", string.Empty);
                return false;
            }

            this.RemoveParameter((SCHInterfaces.ISchParameter)parameter);
            return true;
        }

        public override void RotateBy90(TLocation centerLocation, TRotationBy90 rotateBy)
        {
            // The group's own location turns about the centre first, then each spatial direct
            // child is handled.
            TLocation location = GetState_Location();
            location = GeometryUtils.RotateLocation(centerLocation, rotateBy, location);
            SetState_Location(location);

            foreach (SCHInterfaces.IGraphicalObject graphicalObject in SchIterator.GetObjects<SCHInterfaces.IGraphicalObject>(((SchContainer)this).DataObject, TLookupDepth.eLookupDepth_DirectChildrenOnly, RtSchematicExt.SpatialObjectsSet))
            {
                // Auto-positioned complex text only has its location rotated, not its orientation.
                // The parameter reset that follows places auto-positioned parameters again anyway.
                if (graphicalObject is SCHInterfaces.IComplexText complexText && complexText.GetState_Autoposition())
                {
                    location = complexText.GetState_Location();
                    location = GeometryUtils.RotateLocation(centerLocation, rotateBy, location);
                    complexText.SetState_Location(location);
                }
                else
                {
                    graphicalObject.RotateBy90(centerLocation, rotateBy);
                }
            }
            //  need to rearrange the autoposition parameters
            ResetAllSchParametersPosition();
        }

        /// <summary>
        /// Every spatial direct child is mirrored, including auto-positioned ones, before the
        /// parameter reset re-places those parameters.
        /// </summary>
        public override void Mirror(TLocation axisLocation)
        {
            TLocation location = GetState_Location();
            location = GeometryUtils.MirrorCoords(axisLocation, location);
            SetState_Location(location);

            foreach (SCHInterfaces.IGraphicalObject graphicalObject in SchIterator.GetObjects<SCHInterfaces.IGraphicalObject>(((SchContainer)this).DataObject, TLookupDepth.eLookupDepth_DirectChildrenOnly, RtSchematicExt.SpatialObjectsSet))
            {
                graphicalObject.Mirror(axisLocation);
            }
            //  need to rearrange the autoposition parameters
            ResetAllSchParametersPosition();
        }

        private bool ValidateParameter(SCHInterfaces.ISchParameter parameter)
        {
            if (parameter == null)
                return false;

            // The caption names this group's object kind, looked up by its numeric object id.
            string diagnosticCaption = $"Validate [{RtSchematicExt.GetStateStringObjectId[(int)GetState_ObjectId()]}] Parameter";
            if (parameter.GetState_IsSystemParameter() && !parameter.GetState_IsRule())
            {
                DXP.Utils.ShowError(
                    $"Can't add system parameter [{parameter.GetState_Name()}] to [{RtSchematicExt.GetStateStringObjectId[(int)GetState_ObjectId()]}].", diagnosticCaption);
                return false;
            }
            return true;
        }

    }

}
