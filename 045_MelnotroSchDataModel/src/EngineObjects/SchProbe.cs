/*
 * Models a schematic probe as a parameter set whose meaning is carried by named child parameters:
 * probe name, custom name, value display, and simulation or instrument markers. The three getters
 * for the name and display parameters look up their child by name, case-insensitive, and create
 * and attach it with fixed settings if it is missing, so calling a getter can modify the probe.
 * The probe body is a fixed 1000000-square box extending from the location in a direction set by
 * the orientation. Rotation turns the body and its non-parameter children, then moves the
 * parameters as one block back into the corner diagonal from the location. Directive parameters
 * rebuild every child parameter from a ProbeType key. Resetting unique ids cycles a differential
 * voltage probe between VD+ and VD- and gives out a new shared VD_ID on every second call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Melnotro.Dxp.Classes;
using Melnotro.Edp.Interfaces;
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.I18N;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Sch.Interfaces;
using Melnotro.Sch.Interfaces.Objects;
using Melnotro.Sch.Interfaces.Shared;
using Melnotro.Sch.Base.Utils;
using Autofac;
using Basic;
using RT_SchDataModel;
using Rt_Schematic;
using Rt_Schematic.Publics;
using rt_basic;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchProbe : SchParameterSet, ISch_Probe
    {
        /// <summary>
        /// Typed view of the base data object; null if the base holds something other than a
        /// SchDataProbe.
        /// </summary>
        public SchDataProbe DataObject
        {
            get { return GetDataObject() as SchDataProbe; }
        }

        protected SchProbe([NotNull] SchDataProbe dataObject)
            : base(dataObject)
        {
        }

        /// <summary>
        /// Callers should use this factory instead of the protected constructor so Init runs before
        /// the object is used.
        /// </summary>
        public static SchProbe Create([NotNull] SchDataProbe dataObject)
        {
            var obj = new SchProbe(dataObject);
            obj.Init();

            return obj;
        }

        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.eProbe;
        }

        #region ISchProbe Members

        /// <summary>
        /// Creates the value display on first request. It is placed at the bottom-right corner of
        /// the probe body, visible, unnamed on screen, fully read-only, excluded from library and
        /// database sync, and coloured 255u. It is found again later by the name
        /// "ProbeValueDisplay".
        /// </summary>
        public ISchParameter GetState_ValueDisplay()
        {
            var param = GetValueDisplayParameter();

            if (param == null)
            {
                param = SchParameter.Create();
                AddContainedObject(param);

                // The own bounding rectangle depends only on location and orientation, so adding
                // the parameter just above does not change it.
                var boundingRect = GetState_OwnBoundingRectangle();
                var loc = new TLocation
                    {
                        X = boundingRect.Right,
                        Y = boundingRect.Bottom
                    };

                param.SetState_Color(255u);
                param.SetState_Name("ProbeValueDisplay");
                param.SetState_Text(string.Empty);
                param.SetState_ShowName(false);
                param.SetState_AllowLibrarySynchronize(false);
                param.SetState_AllowDatabaseSynchronize(false);
                param.SetState_ReadOnlyState(TParameter_ReadOnlyState.eParameterReadOnly_All);
                param.SetState_Location(loc);
                param.SetState_IsHidden(false);
            }

            return param;
        }

        /// <summary>
        /// Creates a hidden, fully read-only "ProbeName" parameter at the probe's top-left corner
        /// with the text "Empty Probe". It takes the probe's colour as it is at creation; later
        /// colour changes are not copied to it.
        /// </summary>
        public ISchParameter GetState_ProbeName()
        {
            var param = GetProbeNameParameter();

            if (param == null)
            {
                param = SchParameter.Create();
                AddContainedObject(param);

                var boundingRect = GetState_OwnBoundingRectangle();
                var loc = new TLocation
                    {
                        X = boundingRect.Left,
                        Y = boundingRect.Top
                    };

                param.SetState_Color(GetState_Color());
                param.SetState_Name("ProbeName");
                param.SetState_Text("Empty Probe");
                param.SetState_ShowName(false);
                param.SetState_AllowLibrarySynchronize(false);
                param.SetState_AllowDatabaseSynchronize(false);
                param.SetState_ReadOnlyState(TParameter_ReadOnlyState.eParameterReadOnly_All);
                param.SetState_Justification(TTextJustification.eJustify_TopLeft);
                param.SetState_Location(loc);
                param.SetState_IsHidden(true);
            }

            return param;
        }

        /// <summary>
        /// Same as the probe name parameter except the name is "ProbeCustomName" and the text
        /// starts empty; both are placed at the same top-left corner.
        /// </summary>
        public ISchParameter GetState_ProbeCustomName()
        {
            var param = GetProbeCustomNameParameter();

            if (param == null)
            {
                param = SchParameter.Create();
                AddContainedObject(param);

                var boundingRect = GetState_OwnBoundingRectangle();
                var loc = new TLocation
                    {
                        X = boundingRect.Left,
                        Y = boundingRect.Top
                    };

                param.SetState_Color(GetState_Color());
                param.SetState_Name("ProbeCustomName");
                param.SetState_Text(string.Empty);
                param.SetState_ShowName(false);
                param.SetState_AllowLibrarySynchronize(false);
                param.SetState_AllowDatabaseSynchronize(false);
                param.SetState_ReadOnlyState(TParameter_ReadOnlyState.eParameterReadOnly_All);
                param.SetState_Justification(TTextJustification.eJustify_TopLeft);
                param.SetState_Location(loc);
                param.SetState_IsHidden(true);
            }

            return param;
        }

        /// <summary>
        /// Matches the name that SetFromDirectiveParameters gives an instrument probe, ignoring
        /// case.
        /// </summary>
        public bool IsInstrumentProbe()
        {
            return "Instrument Probe".Equals(GetState_Name(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Matches the name that SetFromDirectiveParameters gives a simulation probe, ignoring
        /// case.
        /// </summary>
        public bool IsSimulationProbe()
        {
            return "Simulation Probe".Equals(GetState_Name(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Chosen from the presence of an "InstrumentProbe" parameter rather than from the probe's
        /// name.
        /// </summary>
        public override string GetState_ContextHelpTopicName()
        {
            if (GetState_ParameterByName("InstrumentProbe") != null)
            {
                return "InstrumentProbe";
            }

            return base.GetState_ContextHelpTopicName();
        }

        /// <summary>
        /// Every orientation gives bounds 1000000 wide and 1000000 tall, placed around the
        /// location according to the orientation.
        /// </summary>
        public override TCoordRect GetState_OwnBoundingRectangle()
        {
            var boundingRect = new TCoordRect();
            const int ProbeXSize = 1000000;
            const int ProbeYSize = 1000000;

            var loc = GetState_Location();
            // Rotation 0 extends up and right from the location, 90 up and left, 180 down and
            // left, and 270 down and right.
            switch (GetState_Orientation())
            {
                case TRotationBy90.eRotate0:
                    boundingRect.Top = loc.Y + ProbeYSize;
                    boundingRect.Bottom = loc.Y;
                    boundingRect.Right = loc.X + ProbeXSize;
                    boundingRect.Left = loc.X;
                    break;

                case TRotationBy90.eRotate90:
                    boundingRect.Top = loc.Y + ProbeYSize;
                    boundingRect.Bottom = loc.Y;
                    boundingRect.Right = loc.X;
                    boundingRect.Left = loc.X - ProbeXSize;
                    break;

                case TRotationBy90.eRotate180:
                    boundingRect.Top = loc.Y;
                    boundingRect.Bottom = loc.Y - ProbeYSize;
                    boundingRect.Right = loc.X;
                    boundingRect.Left = loc.X - ProbeXSize;
                    break;

                case TRotationBy90.eRotate270:
                    boundingRect.Top = loc.Y;
                    boundingRect.Bottom = loc.Y - ProbeYSize;
                    boundingRect.Right = loc.X + ProbeXSize;
                    boundingRect.Left = loc.X;
                    break;

                default:
                    throw new ArgumentOutOfRangeException(string.Format("Unhandled value for probe orientation: {0}", GetState_Orientation()));
            }
            return boundingRect;
        }
#endregion // ISchProbe Members

        #region RotateAble Members

        /// <summary>
        /// The order matters: orientation and location are set first, and the parameter offset is
        /// then measured from the new location using the new orientation.
        /// </summary>
        public override void RotateBy90(TLocation centerLocation, TRotationBy90 rotateBy)
        {
            // Update the probe.
            var orientation = (int)DataObject.GetOrientation() + (int)rotateBy;
            // The sum wraps by subtracting 4 once it passes eRotate270, so the result stays in the
            // four-step quarter-turn cycle.
            if (orientation > (int)TRotationBy90.eRotate270)
            {
                orientation -= 4;
            }

            DataObject.SetOrientation((TRotationBy90)orientation);

            // Update the location.
            var newLocation = GetState_Location();
            newLocation = GeometryUtils.RotateLocation(centerLocation, rotateBy, newLocation);
            SetState_Location(newLocation);

            // Rotate all graphical objects within the probe.
            var wantedObjIds = new HashSet<TObjectId>(RtSchematicExt.SpatialObjectsSet);
            // Parameters are left out so they are only translated below, never rotated, and their
            // text stays upright.
            wantedObjIds.Remove(TObjectId.eParameter);

            foreach (IGraphicalObject graphicalObject in SchIterator.GetObjects<IGraphicalObject>(DataObject, TLookupDepth.eLegacy_OnlyImmediateChildren, wantedObjIds))
            {
                graphicalObject.RotateBy90(centerLocation, rotateBy);
            }

            // Get the native size of the bounding rectangle for just the parameters.
            var boundingRect = new TCoordRect{ Left = -1, Right = -1, Top = -1, Bottom = -1 };
            foreach (ISchParameter param in SchIterator.GetObjects<ISchParameter>(DataObject, TLookupDepth.eLegacy_OnlyImmediateChildren, TObjectId.eParameter))
            {
                // Hidden parameters do not count toward the block's bounds, but they are still
                // moved by the same delta further down.
                if (!param.GetState_IsHidden())
                {
                    var ownBoundingRect = param.GetState_OwnBoundingRectangle();

                    if (boundingRect.Left == -1 || ownBoundingRect.Left < boundingRect.Left)
                    {
                        boundingRect.Left = ownBoundingRect.Left;
                    }

                    if (boundingRect.Right == -1 || ownBoundingRect.Right > boundingRect.Right)
                    {
                        boundingRect.Right = ownBoundingRect.Right;
                    }

                    // Top keeps the largest value and Bottom the smallest, matching how the
                    // deltas below use these fields.
                    if (boundingRect.Top == -1 || ownBoundingRect.Top > boundingRect.Top)
                    {
                        boundingRect.Top = ownBoundingRect.Top;
                    }

                    if (boundingRect.Bottom == -1 || ownBoundingRect.Bottom < boundingRect.Bottom)
                    {
                        boundingRect.Bottom = ownBoundingRect.Bottom;
                    }
                }
            }


            const int ProbeXSize = 1000000;
            const int ProbeYSize = 1000000;
            int deltaX, deltaY;
            // Each case moves the block's nearest corner onto the probe body's outer corner.
            // Example at rotation 0 with new location (0,0) and block bounds Left 1200000 and
            // Bottom 500000: deltaX is 0+1000000-1200000 = -200000 and deltaY is 1000000-500000 =
            // 500000, so the block's bottom-left lands at (1000000,1000000).
            switch (DataObject.GetOrientation())
            {
                case TRotationBy90.eRotate0:
                    deltaX = newLocation.X + ProbeXSize - boundingRect.Left;
                    deltaY = newLocation.Y + ProbeYSize - boundingRect.Bottom;
                    break;

                case TRotationBy90.eRotate90:
                    deltaX = newLocation.X - ProbeXSize - boundingRect.Right;
                    deltaY = newLocation.Y + ProbeYSize - boundingRect.Bottom;
                    break;

                case TRotationBy90.eRotate180:
                    deltaX = newLocation.X - ProbeXSize - boundingRect.Right;
                    deltaY = newLocation.Y - ProbeYSize - boundingRect.Top;
                    break;

                case TRotationBy90.eRotate270:
                    deltaX = newLocation.X + ProbeXSize - boundingRect.Left;
                    deltaY = newLocation.Y - ProbeYSize - boundingRect.Top;
                    break;

                default:
                    throw new ArgumentOutOfRangeException(string.Format("Unhandled value for probe orientation: {0}", DataObject.GetOrientation()));
            }

            foreach (ISchParameter param in SchIterator.GetObjects<ISchParameter>(DataObject, TLookupDepth.eLegacy_OnlyImmediateChildren, TObjectId.eParameter))
            {
                var location = param.GetState_Location();
                param.SetState_Location(new TLocation { X = location.X + deltaX, Y = location.Y + deltaY });
            }
        }

        #endregion // RotateAble Members

        #region ISchProbe Members - Sim

        /// <summary>
        /// Every existing parameter is removed first, so each call rebuilds the probe's parameters
        /// from the dictionary alone.
        /// </summary>
        protected override void SetFromDirectiveParameters(Dictionary<string, string> parameters)
        {
            RemoveAllParameters();
            var location = GetState_Location();

            // When Process returns false, the parameters are handled by the base directive logic.
            // A ProbeType value that matches neither branch adds nothing, and the base is not
            // called.
            if (!ParameterUtils.Process(parameters, "ProbeType", v =>
            {
                if ("InstrumentProbe".Equals(v, StringComparison.OrdinalIgnoreCase))
                {
                    SetState_Name("Instrument Probe");

                    // The instrument probe stores "NetName" as its value and places it 1000000
                    // above the location, whatever the orientation.
                    var instProbeId = AddParameter(TParameterType.eString, "InstrumentProbe", "NetName");
                    instProbeId.MoveToXY(location.X, location.Y + 1000000);
                    instProbeId.SetState_ShowName(false);
                    instProbeId.SetState_IsHidden(false);
                    instProbeId.SetState_Color(255u);
                    instProbeId.SetState_ReadOnlyState(TParameter_ReadOnlyState.eParameterReadOnly_Style);
                }
                else if ("SimulationProbe".Equals(v, StringComparison.OrdinalIgnoreCase))
                {
                    SetState_Name("Simulation Probe");
                    SetState_Color(8421504u);

                    // Voltage ("V") is used when MeasurementType is missing or has a value not
                    // listed below.
                    var parameterSimulationProbeValue = "V";
                    ParameterUtils.Process(parameters, "MeasurementType", v1 =>
                        {
                            if ("VoltageDiff".Equals(v1, StringComparison.OrdinalIgnoreCase))
                            {
                                parameterSimulationProbeValue = "VD+";
                            }
                            else if ("Current".Equals(v1, StringComparison.OrdinalIgnoreCase))
                            {
                                parameterSimulationProbeValue = "I";
                            }
                            else if ("Power".Equals(v1, StringComparison.OrdinalIgnoreCase))
                            {
                                parameterSimulationProbeValue = "P";
                            }
                        });

                    var simulationProbe = AddParameter(TParameterType.eString, "SimulationProbe", parameterSimulationProbeValue);
                    simulationProbe.SetState_ShowName(false);
                    simulationProbe.SetState_IsHidden(false);
                    simulationProbe.SetState_Color(255u);
                    simulationProbe.SetState_ReadOnlyState(TParameter_ReadOnlyState.eParameterReadOnly_All);

                    // The text is measured so that, when it extends left or down, its width or
                    // height can be subtracted and the text ends at the body's corner. Example at
                    // rotation 180 with location (0,0), width 300000 and height 200000: it moves
                    // to (-1300000,-1200000).
                    var stringBounds = IoCProvider.Resolve<IStringSizeCalculator>().GetStringBounds(location, simulationProbe.GetState_DisplayString(), simulationProbe.GetState_DisplayFontId());
                    var stringWidth = Math.Abs(stringBounds.Right - stringBounds.Left);
                    var stringHeight = Math.Abs(stringBounds.Top - stringBounds.Bottom);

                    switch (DataObject.GetOrientation())
                    {
                        case TRotationBy90.eRotate0:
                            simulationProbe.MoveToXY(location.X + 1000000, location.Y + 1000000);
                            break;

                        case TRotationBy90.eRotate90:
                            simulationProbe.MoveToXY(location.X - 1000000 - stringWidth, location.Y + 1000000);
                            break;

                        case TRotationBy90.eRotate180:
                            simulationProbe.MoveToXY(location.X - 1000000 - stringWidth, location.Y - 1000000 - stringHeight);
                            break;

                        case TRotationBy90.eRotate270:
                            simulationProbe.MoveToXY(location.X + 1000000, location.Y - 1000000 - stringHeight);
                            break;

                        default:
                            throw new ArgumentOutOfRangeException(string.Format("Unhandled value for {0} orientation: {1}", "SchProbe", DataObject.GetOrientation()));
                    }

                    ISchParameter simulationProbeType;
                    // One hidden flag parameter records the measurement kind. The "VD" prefix
                    // check also covers values later switched to "VD-".
                    if (parameterSimulationProbeValue.StartsWith("VD", StringComparison.OrdinalIgnoreCase))
                    {
                        simulationProbeType = AddParameter(TParameterType.eString, "ProbeVoltageDiff", "True");
                    }
                    else if (parameterSimulationProbeValue.Equals("I", StringComparison.OrdinalIgnoreCase))
                    {
                        simulationProbeType = AddParameter(TParameterType.eString, "ProbeCurrent", "True");
                    }
                    else if (parameterSimulationProbeValue.Equals("P", StringComparison.OrdinalIgnoreCase))
                    {
                        simulationProbeType = AddParameter(TParameterType.eString, "ProbePower", "True");
                    }
                    else  // This is a voltage probe.
                    {
                        simulationProbeType = AddParameter(TParameterType.eString, "ProbeVoltage", "True");
                    }

                    simulationProbeType.SetState_IsHidden(true);
                    simulationProbeType.SetState_ReadOnlyState(TParameter_ReadOnlyState.eParameterReadOnly_All);
                }
            }))
            {
                // If the probe hasn't been set then treat like all other directives.
                base.SetFromDirectiveParameters(parameters);
            }
        }

        /// <summary>
        /// Only runs the polarity toggle when a "SimulationProbe" parameter exists and its text
        /// starts with "VD", ignoring case.
        /// </summary>
        public override void ResetUniqueIds()
        {
            base.ResetUniqueIds();

            var simulationProbe = GetState_ParameterByName("SimulationProbe");
            var text = simulationProbe?.GetState_Text();
            if (text != null && text.StartsWith("VD", StringComparison.OrdinalIgnoreCase))
            {
                ToggleVoltageDifferentialProbePolarityAndId(simulationProbe);
            }
        }
        #endregion // ISchProbe Members - Sim

        #region Private Helper Methods

        /// <summary>
        /// Search for the <see cref="ISchParameter"/> that stores the value of this probe.
        /// </summary>
        private ISchParameter GetValueDisplayParameter()
        {
            var wantedObjIds = new HashSet<TObjectId> { TObjectId.eParameter };
            var iterator = SchIterator.GetObjects<ISchParameter>(DataObject, TLookupDepth.eOnlyImmediateChildren, wantedObjIds);
            foreach (var param in iterator)
            {
                if ("ProbeValueDisplay".Equals(param.GetState_Name(), StringComparison.OrdinalIgnoreCase))
                {
                    return param;
                }
            }

            return null;
        }

        /// <summary>
        /// Search for the <see cref="ISchParameter"/> that controls the display string for this probe.
        /// </summary>
        private ISchParameter GetProbeNameParameter()
        {
            var wantedObjIds = new HashSet<TObjectId> { TObjectId.eParameter };
            var iterator = SchIterator.GetObjects<ISchParameter>(DataObject, TLookupDepth.eOnlyImmediateChildren, wantedObjIds);
            foreach (var param in iterator)
            {
                if ("ProbeName".Equals(param.GetState_Name(), StringComparison.OrdinalIgnoreCase))
                {
                    return param;
                }
            }

            return null;
        }

        /// <summary>
        /// Search for the <see cref="ISchParameter"/> that holds the custom name of this probe.
        /// </summary>
        private ISchParameter GetProbeCustomNameParameter()
        {
            var wantedObjIds = new HashSet<TObjectId> { TObjectId.eParameter };
            var iterator = SchIterator.GetObjects<ISchParameter>(DataObject, TLookupDepth.eOnlyImmediateChildren, wantedObjIds);
            foreach (var param in iterator)
            {
                if ("ProbeCustomName".Equals(param.GetState_Name(), StringComparison.OrdinalIgnoreCase))
                {
                    return param;
                }
            }

            return null;
        }

        #endregion // Private Helper Methods

        /// <summary>
        /// Invert the polarity of the voltage differential probe.
        /// </summary>
        private void ToggleVoltageDifferentialProbePolarityAndId(ISchParameter parameter)
        {
            var id = GetState_ParameterByName("VD_ID");
            // If the VD_ID is present then toggle the sign in the SimulationProbe.
            if (id != null)
            {
                var text = parameter.GetState_Text();
                // Only a trailing "-" counts as negative; any other text, including "VD+", is
                // switched to VD- without a new id.
                if (text != null && text.EndsWith("-", StringComparison.OrdinalIgnoreCase))
                {
                    parameter.SetState_Text("VD+");
                    id.SetState_Text(SchDataUtils.GenerateNewUniqueId());
                }
                else
                {
                    parameter.SetState_Text("VD-");
                }
            }
            else
            {
                parameter.SetState_Text("VD+");
                id = AddParameter(TParameterType.eString, "VD_ID", SchDataUtils.GenerateNewUniqueId());
                id.SetState_IsHidden(true);
                id.SetState_ReadOnlyState(TParameter_ReadOnlyState.eParameterReadOnly_All);
            }
        }
    }
}
