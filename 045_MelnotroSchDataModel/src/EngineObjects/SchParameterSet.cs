/*
 * Wraps a schematic parameter-set data object as an engine object whose name, style and
 * orientation live on that data object and whose child parameters it rebuilds, lays out and
 * rotates. Objects are built through Create, which runs Init to apply default state. Loading from
 * a parameter dictionary sets the name and then lets SetFromDirectiveParameters clear all
 * children, add at most one directive parameter and stack the visible ones with
 * OffsetParameters_Default. Rotation updates the orientation, rotates the location and
 * non-parameter children about a centre, then shifts the parameters relative to the set's own
 * bounding rectangle. With an owner document, GetState_OwnBoundingRectangle builds that rectangle
 * from fixed extents chosen by orientation and style.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Basic;
using rt_basic;
using Rt_Schematic;
using Melnotro.Edp.Classes.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Extensions;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences;
using Melnotro.Sch.DataModel.Serializers;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Interfaces.Objects;
using RT_SchDataModel;
using SCHInterfaces;
using Point = System.Drawing.Point;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchParameterSet : SchParametrizedGroup, ISch_ParameterSet
    {
        /// <summary>
        /// Typed view of the data object; all name, style and orientation state is read and written
        /// through it.
        /// </summary>
        private SchDataParameterSet DataObject { get; }

        protected SchParameterSet(SchDataParameterSet dataObject) : base(dataObject)
        {
            // When the argument is null, falls back to the base container's DataObject cast to
            // SchDataParameterSet; if that cast fails the property is null.
            DataObject = dataObject ?? ((SchContainer)this).DataObject as SchDataParameterSet;
        }

        public static SchParameterSet Create(SchDataParameterSet dataObject)
        {
            // Init is called here rather than in the constructor, so an object built only through
            // the protected constructor carries no default state.
            var item = new SchParameterSet(dataObject);
            item.Init();
            return item;
        }

        protected override void Init()
        {
            base.Init();

            // Default state uses the preferences' default unit system and passes along whether the
            // object was created from a data object.
            SetState_Default(SchDataPreferences.Instance.GetDefaultUnitSystem(), true, CreatedByDataObject);
        }

        protected override bool SetFromParameters(Dictionary<string, string> parameters)
        {
            // The non-short-circuit | makes the Name key get processed even when the base already
            // reported a change; the result is true if either step set something.
            var wasSet = base.SetFromParameters(parameters) |
                         ParameterUtils.Process(parameters, "Name",   DataObject.SetName);

            // Directive handling runs whether or not anything was set, and its outcome does not
            // affect the returned value.
            SetFromDirectiveParameters(parameters);

            return wasSet;
        }

        protected virtual void SetFromDirectiveParameters(Dictionary<string, string> parameters)
        {
            // Every existing child parameter is removed first, so repeated loads rebuild the
            // children instead of piling them up.
            RemoveAllParameters();
            TLocation location = GetState_Location();
            // The ParameterSet branch below runs only when Process reports false for the
            // Simulation Probe key.
            if(!ParameterUtils.Process(parameters, "Simulation Probe", v => 
            {
                // Only the value "Probe", matched case-insensitively, adds a parameter; the set's
                // name is cleared and the parameter is placed at the set's location with its name
                // hidden.
                if ("Probe".Equals(v, StringComparison.OrdinalIgnoreCase))
                {
                    DataObject.SetName(string.Empty);
                    var parameter = AddParameter(TParameterType.eString, "Probe", v);
                    parameter.MoveToXY(location.X, location.Y);
                    parameter.SetState_ShowName(false);
                }
            }
            ))
            {
                // Captured by the lambda so the positioning after Process sees whichever parameter
                // a branch created; it stays null for an unrecognised value.
                ISchParameter parameter = null;
                ParameterUtils.Process(parameters, "ParameterSet", v => 
                {
                    // Each branch, compared case-insensitively, sets the display name and adds
                    // exactly one string parameter.
                    if  ("TestVectorIndex".Equals(v, StringComparison.OrdinalIgnoreCase))
                    {
                        DataObject.SetName("Test Vector");
                        parameter = AddParameter(TParameterType.eString, "Column", v);
                        parameter.SetState_ShowName(true);
                    }
                    else if ("Stimulus".Equals(v, StringComparison.OrdinalIgnoreCase))
                    {
                        DataObject.SetName("Simulation Stimulus");
                        parameter = AddParameter(TParameterType.eString, "Stimulus", v);
                        parameter.SetState_ShowName(false);
                    }
                    else if ("PCBLayout".Equals(v, StringComparison.OrdinalIgnoreCase))
                    {
                        DataObject.SetName("PCB Rule");
                        // The rule starts as "Undefined"; an optional PcbType key replaces its
                        // text, e.g. PcbType "Width" gives the text "PcbType=Width".
                        parameter  = AddParameter(TParameterType.eString, "Rule", "Undefined");
                        parameter.SetState_ShowName(true);
                        ParameterUtils.Process<string>(parameters, "PcbType", v1 => 
                        {
                            var value = v1;
                            parameter.SetState_Text($"PcbType={value}");
                            parameter.SetState_Description("Undefined");
                        });
                    }
                    else if ("NetClass".Equals(v, StringComparison.OrdinalIgnoreCase))
                    {
                        DataObject.SetName("Net Class");
                        parameter = AddParameter(TParameterType.eString, "ClassName", "Undefined");
                        parameter.SetState_ShowName(true);
                    }
                    else if ("DifferentialPair".Equals(v, StringComparison.OrdinalIgnoreCase))
                    {
                        // Used as the set's name when no DiffPairName key is present.
                        var dpName = "DefaultDiffPair";
                        ParameterUtils.Process(parameters,"DiffPairName", v2 => 
                        {
                            dpName = v2;
                        });

                        DataObject.SetName(dpName);

                        // IsDifferentialPair tests this "True" text; being hidden, the parameter
                        // is skipped by the layout in OffsetParameters_Default.
                        parameter = AddParameter(TParameterType.eString, "DifferentialPair", "True");
                        parameter.SetState_IsHidden(true);
                    }
                });

                // Null-conditional because no branch may have matched.
                parameter?.MoveToXY(location.X, location.Y);
            }

            // For visible parameters this layout replaces the positions set above; hidden ones
            // keep them.
            OffsetParameters_Default();
        }
        public void SetState_Orientation(TRotationBy90 value)
        {
            // Works out how many quarter-turn steps lead from the current orientation to the
            // target, wrapping modulo 4; e.g. current value 3 and target 1 gives 4 - 3 + 1 = 2
            // steps.
            TRotationBy90 rotateBy;
            var currentOrientation = DataObject.GetOrientation();
            if ((int) value >= (int) currentOrientation)
            {
                rotateBy = (TRotationBy90) ((int) value - (int) currentOrientation);
            }
            else
            {
                rotateBy = (TRotationBy90) (4 - (int) currentOrientation + (int) value);
            }

            // Rotating about the set's own location keeps its anchor in place while RotateBy90
            // changes the orientation and moves the children.
            RotateBy90(GetState_Location(), rotateBy);
        }

        public void SetState_Name(string value)
        {
            DataObject.SetName(value);
        }

        public void SetState_Style(TParameterSetStyle style)
        {
            DataObject.SetStyle(style);
        }

        /// <summary>
        /// A parameter set's text is its name, so the text accessors alias the name.
        /// </summary>
        public override void SetState_Text(string text)
        {            
            DataObject.SetName(text);
        }

        public TRotationBy90 GetState_Orientation()
        {
            return DataObject.GetOrientation();
        }

        public string GetState_Name()
        {
            return DataObject.GetName();
        }
        public TParameterSetStyle GetState_Style()
        {
            return DataObject.GetStyle();
        }

        public override string GetState_Text()
        {         
            return DataObject.GetName();
        }

        /// <summary>
        /// Builds "Name=Text" pairs separated by ", ", e.g. parameters A=1 and B=2 give "A=1, B=2";
        /// with no parameters the result is an empty string.
        /// </summary>
        public string GetState_ParametersAsString()
        {
            var str = new System.Text.StringBuilder();

            var parameters = new SafeInterfaceList();
            this.GetState_AllParameters(parameters);
            var count = parameters.GetCount_ISafeInterfaceList();
            if (count > 0)
            {
                // Every entry except the last gets a trailing separator; the last is appended on
                // its own so the string does not end in ", ".
                for (var i = 0; i < count - 1; ++i)
                {
                    if (parameters.Get_ISafeInterfaceList(i) is ISchParameter parameter)
                    {
                        str.Append(parameter.GetState_Name() + "=" + parameter.GetState_Text() + ", ");
                    }
                }

                if (parameters.Get_ISafeInterfaceList(count - 1) is ISchParameter lastParameter)
                {
                    str.Append(lastParameter.GetState_Name() + "=" + lastParameter.GetState_Text());
                }
            }

            return str.ToString();
        }

        /// <summary>
        /// True only when a child named "DifferentialPair" has the text "True", compared
        /// case-insensitively, as the DifferentialPair directive creates it.
        /// </summary>
        public bool IsDifferentialPair()
        {
            var diffPairParam = GetState_ParameterByName("DifferentialPair");
            return diffPairParam != null &&
                string.Equals(diffPairParam.GetState_Text(), "True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Steps run in this order: the orientation is updated, the location is rotated about the
        /// centre, non-parameter spatial children are rotated, and parameters are then moved by an
        /// offset instead of being rotated.
        /// </summary>
        public override void RotateBy90(TLocation centerLocation, TRotationBy90 rotateBy)
        {
            TRotationBy90 currentOrientation = DataObject.GetOrientation();            
            // RotateLeft combines the current orientation with the requested step to give the new
            // stored orientation.
            DataObject.SetOrientation(EnumsExtensions.RotateLeft(currentOrientation, rotateBy));
            TLocation currentLocation = GetState_Location();
            currentLocation = GeometryUtils.RotateLocation(centerLocation, rotateBy, currentLocation);
            SetState_Location(currentLocation);
            // Building a new set means removing eParameter leaves RtSchematicExt.SpatialObjectsSet
            // unchanged; parameters are repositioned separately below.
            var graphicalObjectSpatialObjectIds = new HashSet<TObjectId>(RtSchematicExt.SpatialObjectsSet);
            graphicalObjectSpatialObjectIds.Remove(TObjectId.eParameter);
            foreach (var graphicalObject in SchIterator.GetObjects<IGraphicalObject>(DataObject,graphicalObjectSpatialObjectIds))
            {
                graphicalObject.RotateBy90(centerLocation, rotateBy);
            }            

            // Read after the orientation and location have changed, so it reflects the rotated
            // state.
            var boundingRectBeforeRotation = GetState_OwnBoundingRectangle();

            // -1 marks each edge as not yet set; the first child fills all four, so a real edge at
            // -1 would be treated as unset.
            TCoordRect parametersBoundingRectMinusParameter = new TCoordRect{Left = -1, Right = -1, Top = -1, Bottom = -1};
            int xOffset = 0;
            int yOffset = 0;
            // Takes the union over every spatial child, parameters included: highest Top, lowest
            // Bottom, lowest Left, highest Right.
            foreach (var graphicalObject in SchIterator.GetObjects<IGraphicalObject>(DataObject, RtSchematicExt.SpatialObjectsSet))
            {
                var boundingRect = graphicalObject.GetState_OwnBoundingRectangle();          
                if (boundingRect.Top > parametersBoundingRectMinusParameter.Top || parametersBoundingRectMinusParameter.Top == -1)
                {
                    parametersBoundingRectMinusParameter.Top = boundingRect.Top;
                }
                if (boundingRect.Bottom < parametersBoundingRectMinusParameter.Bottom || parametersBoundingRectMinusParameter.Bottom == -1)
                {
                    parametersBoundingRectMinusParameter.Bottom = boundingRect.Bottom;
                }
                if (boundingRect.Left < parametersBoundingRectMinusParameter.Left || parametersBoundingRectMinusParameter.Left == -1)
                {
                    parametersBoundingRectMinusParameter.Left = boundingRect.Left;
                }
                if (boundingRect.Right > parametersBoundingRectMinusParameter.Right || parametersBoundingRectMinusParameter.Right == -1)
                {
                    parametersBoundingRectMinusParameter.Right = boundingRect.Right;
                }
            }

            // Lines the children's left edge up with the set's left edge. Vertically, the
            // children's top goes 1200000 below the set's bottom, except at e90 where their bottom
            // goes 1200000 above its top; e.g. own Bottom 5000000 and children Top 4500000 give
            // yOffset -700000.
            switch (DataObject.GetOrientation())
            {
                case TRotationBy90.e0Degrees:
                case TRotationBy90.e180Degrees:
                case TRotationBy90.e270Degrees:
                    {
                        xOffset = boundingRectBeforeRotation.Left - parametersBoundingRectMinusParameter.Left;
                        yOffset = boundingRectBeforeRotation.Bottom - 1200000 - parametersBoundingRectMinusParameter.Top;
                        break;
                    }
                case TRotationBy90.e90Degrees:
                    {
                        xOffset = boundingRectBeforeRotation.Left - parametersBoundingRectMinusParameter.Left;
                        yOffset = boundingRectBeforeRotation.Top + 1200000 - parametersBoundingRectMinusParameter.Bottom;
                        break;
                    }
            }
            // Every parameter is shifted by the same offset, which keeps their positions relative
            // to one another.
            foreach (var param in SchIterator.GetObjects<ISchParameter>(DataObject, TObjectId.eParameter))
            {
                var loc = param.GetState_Location();
                param.SetState_Location(new TLocation
                {
                    X = loc.X + xOffset,
                    Y = loc.Y+ yOffset
                });
            }
        }

        /// <summary>
        /// Stacks visible parameters in a column from a start point chosen by orientation; each one
        /// sits below the previous by that one's height plus a 200000 gap.
        /// </summary>
        public override void OffsetParameters_Default()
        {
            var currentLocation = GetState_Location();            
            // Measures the name's extent; height is Top minus Bottom, so Top is the larger value.
            var nameBounds = IoCProvider.Resolve<IStringSizeCalculator>().GetStringBounds(currentLocation, DataObject.GetName());
            var nameWidth = nameBounds.Right - nameBounds.Left;
            var nameHeight = nameBounds.Top - nameBounds.Bottom;
            int initialX = 0;
            int initialY = 0;
            var orientation = DataObject.GetOrientation();
            // Start point per orientation, e.g. e0 at (0,0) with a name height of 800000 gives
            // initialX 3200000 and initialY -400000.
            switch(orientation)
            {
                case TRotationBy90.e0Degrees:
                    {
                        initialX = currentLocation.X + 3200000;
                        initialY = currentLocation.Y - nameHeight / 2;
                        break;
                    }
                case TRotationBy90.e90Degrees:
                    {
                        initialX = currentLocation.X + nameWidth / 2 + 400000;
                        initialY = currentLocation.Y + nameHeight + 2400000;
                        break;
                    }
                case TRotationBy90.e180Degrees:
                    {
                        initialX = currentLocation.X - nameWidth- 1200000;
                        initialY = currentLocation.Y - nameHeight / 2;
                        break;
                    }
                case TRotationBy90.e270Degrees:
                    {
                        initialX = currentLocation.X - nameWidth / 2 + 1000000;
                        initialY = currentLocation.Y - nameHeight / 2 - 2200000;
                        break;
                    }
            }


            // Continuing the example, an offset of 1000000 puts the first parameter at Y -1400000;
            // a parameter 600000 tall raises the offset to 1800000 for the next one.
            var initialOffset = nameHeight + 200000;
            var parameters = new SafeInterfaceList();
            this.GetState_AllParameters(parameters);
            var paramCount = parameters.GetCount_ISafeInterfaceList();
            for (var paramIndex = 0; paramIndex < paramCount; paramIndex++)
            {
                // Hidden parameters, such as the differential-pair marker, are not moved and take
                // no space in the column.
                if (parameters.Get_ISafeInterfaceList(paramIndex) is ISchParameter param && !param.GetState_IsHidden())
                {
                    param.MoveToXY(initialX, initialY - initialOffset);

                    var bounds = param.GetState_OwnBoundingRectangle();
                    var height = bounds.Top - bounds.Bottom;
                    initialOffset += (height + 200000);
                }
            }
        }

        public override Basic.TCoordRect GetState_OwnBoundingRectangle()
        {
            // Without an owner document the base class computes the rectangle.
            if (GetOwnerDocumentExt() is null)
            {
                return base.GetState_OwnBoundingRectangle();
            }

            var boundingRect = new Basic.TCoordRect();
            var location = GetState_Location();
            // A differential pair gets a fixed 2150000 by 1000000 box, with 100000 extra on some
            // edges, extending right, up, left or down from the location for 0, 90, 180 or 270
            // degrees.
            if (IsDifferentialPair())
            {
                switch (DataObject.GetOrientation())
                {
                    case TRotationBy90.e0Degrees:
                        {
                            boundingRect.Left = location.X;
                            boundingRect.Bottom = location.Y;
                            boundingRect.Right = location.X + 2150000 + 100000;
                            boundingRect.Top = location.Y + 1000000;
                            break;
                        }
                    case TRotationBy90.e90Degrees:
                        {
                            boundingRect.Left = location.X - 1000000;
                            boundingRect.Bottom = location.Y;
                            boundingRect.Right = location.X;
                            boundingRect.Top = location.Y + 2150000;
                            break;
                        }
                    case TRotationBy90.e180Degrees:
                        {
                            boundingRect.Left = location.X - 2150000;
                            boundingRect.Bottom = location.Y - 1000000 - 100000;
                            boundingRect.Right = location.X;
                            boundingRect.Top = location.Y;
                            break;
                        }
                    case TRotationBy90.e270Degrees:
                        {
                            boundingRect.Left = location.X;
                            boundingRect.Bottom = location.Y - 2150000 - 100000;
                            boundingRect.Right = location.X + 1000000 + 100000;
                            boundingRect.Top = location.Y;
                            break;
                        }
                }
            }
            else
            {
                // eFullText gives a 2400000 by 1200000 box then widened to enclose the name text;
                // eParameterNames gives an 800000 by 400000 box with no text; any other style
                // leaves the rectangle as constructed.
                var style = DataObject.GetStyle();
                switch (style)
                {
                    case TParameterSetStyle.eFullText:
                        {
                            var textLocation = new TLocation();
                            // Measured at the location only to get the name's width and height for
                            // placing the text.
                            var nameBounds = IoCProvider.Resolve<IStringSizeCalculator>().GetStringBounds(location, DataObject.GetName());
                            var nameWidth = nameBounds.Right - nameBounds.Left;
                            var nameHeight = nameBounds.Top - nameBounds.Bottom;
                            switch (DataObject.GetOrientation())
                            {
                                case TRotationBy90.e0Degrees:
                                    {
                                        boundingRect.Top = location.Y + 600000;
                                        boundingRect.Bottom = location.Y - 600000;
                                        boundingRect.Right = location.X + 2400000;
                                        boundingRect.Left = location.X;
                                        textLocation.X = location.X + 2000000;
                                        textLocation.Y = location.Y - nameHeight / 2;
                                        break;
                                    }
                                case TRotationBy90.e90Degrees:
                                    {
                                        boundingRect.Top = location.Y + 2400000;
                                        boundingRect.Bottom = location.Y;
                                        boundingRect.Right = location.X + 600000;
                                        boundingRect.Left = location.X - 600000;
                                        textLocation.X = location.X - nameWidth / 2;
                                        textLocation.Y = location.Y + 2000000 + 200000;
                                        break;
                                    }
                                case TRotationBy90.e180Degrees:
                                    {
                                        boundingRect.Top = location.Y + 600000;
                                        boundingRect.Bottom = location.Y - 600000;
                                        boundingRect.Right = location.X;
                                        boundingRect.Left = location.X - 2400000;
                                        textLocation.X = location.X - 2000000 - nameWidth;
                                        textLocation.Y = location.Y - nameHeight / 2;
                                        break;
                                    }
                                case TRotationBy90.e270Degrees:
                                    {
                                        boundingRect.Top = location.Y;
                                        boundingRect.Bottom = location.Y - 2400000;
                                        boundingRect.Right = location.X + 600000;
                                        boundingRect.Left = location.X - 600000;
                                        textLocation.X = location.X - nameWidth / 2;
                                        textLocation.Y = location.Y - 2000000 + 200000 - nameHeight;
                                        break;
                                    }
                            }

                            // Re-measured at the text position and united with the box; e.g. at e0
                            // from (0,0) the box spans X 0 to 2400000 and the text starts at X
                            // 2000000.
                            nameBounds = IoCProvider.Resolve<IStringSizeCalculator>().GetStringBounds(textLocation, DataObject.GetName());
                            boundingRect = GeometryUtils.EnclosingRectangle(nameBounds, boundingRect);
                            break;
                        }
                    case TParameterSetStyle.eParameterNames:
                        {
                            switch (DataObject.GetOrientation())
                            {
                                case TRotationBy90.e0Degrees:
                                    {
                                        boundingRect.Top = location.Y + 200000;
                                        boundingRect.Bottom = location.Y - 200000;
                                        boundingRect.Right = location.X + 800000;
                                        boundingRect.Left = location.X;
                                        break;
                                    }
                                case TRotationBy90.e90Degrees:
                                    {
                                        boundingRect.Top = location.Y + 800000;
                                        boundingRect.Bottom = location.Y;
                                        boundingRect.Right = location.X + 200000;
                                        boundingRect.Left = location.X - 200000;
                                        break;
                                    }
                                case TRotationBy90.e180Degrees:
                                    {
                                        boundingRect.Top = location.Y + 200000;
                                        boundingRect.Bottom = location.Y - 200000;
                                        boundingRect.Right = location.X;
                                        boundingRect.Left = location.X - 800000;
                                        break;
                                    }
                                case TRotationBy90.e270Degrees:
                                    {
                                        boundingRect.Top = location.Y;
                                        boundingRect.Bottom = location.Y - 800000;
                                        boundingRect.Right = location.X + 200000;
                                        boundingRect.Left = location.X - 200000;
                                        break;
                                    }
                            }
                            break;
                        }
                }
            }
            return boundingRect;
        }

        /// <summary>
        /// The set is identified by its name.
        /// </summary>
        public override string GetState_IdentifierString()
        {
            return DataObject.GetName();
        }

        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.eParameterSet;
        }
    }
}
