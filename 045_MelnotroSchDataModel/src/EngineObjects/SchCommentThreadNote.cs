/*
 * Models a comment thread note as a graphical schematic object. Its corner is stored in the data
 * object, while the collapsed flag, text and colour set index are held in fields of this class.
 * Instances come from Create, which runs the constructor and then Init to apply default state. The
 * own bounding rectangle is rebuilt from location and corner on every call, and it shrinks to a
 * fixed square when the note is collapsed. The collapse button rectangle is then derived from that
 * bounding rectangle.
 */
using Basic;
using rt_basic;
using Rt_Schematic;
using SCHInterfaces;
using System.Collections.Generic;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    /*
     * Note: This class holds information of SchCommentThread.
    */
    public class SchCommentThreadNote : SchGraphicalObject, SCHInterfaces.ICommentThreadNote
    {
        #region Constants
        /// <summary>
        /// Side length of the square bounding rectangle used while the note is collapsed.
        /// </summary>
        private const int CTNCollapsedSize = 1000000;
        /// <summary>
        /// Inset of the collapse button from the left and top edges of the bounding rectangle.
        /// </summary>
        private const int CTNCollapseButtonOffset = 100000;
        /// <summary>
        /// Side length of the square collapse button; inset plus size is 900000, which leaves a
        /// 100000 margin inside a collapsed 1000000 square.
        /// </summary>
        private const int CTNCollapseButtonSize = 800000;
        #endregion
        #region Fields
        /// <summary>
        /// When true, GetState_OwnBoundingRectangle returns the fixed collapsed square instead of
        /// the location-to-corner rectangle.
        /// </summary>
        private bool collapsed;
        private string text;
        private int colorSetIndex;
        #endregion

        /// <summary>
        /// Typed handle to the backing data object; the corner is read from it and written to it.
        /// </summary>
        private Objects.SchDataCommentThreadNote DataObject { get; }

        protected SchCommentThreadNote(Objects.SchDataCommentThreadNote dataObject)
            : base(dataObject)
        {
            // When no data object is passed, this falls back to the base container's data object.
            // The cast to SchContainer is needed to reach that member because this class's private
            // DataObject property hides it.
            DataObject = dataObject ?? ((SchContainer) this).DataObject as Objects.SchDataCommentThreadNote;
        }
        
        public static SchCommentThreadNote Create(Objects.SchDataCommentThreadNote dataObject)
        {
            var sc = new SchCommentThreadNote(dataObject);

            // Init is virtual, so it runs here, after construction has finished, and not inside
            // the constructor.
            sc.Init();

            return sc;
        }

        protected override void Init()
        {
            base.Init();
            // Applies default state using the unit system from the data model preferences.
            SetState_Default(Preferences.SchDataPreferences.Instance.GetDefaultUnitSystem(), true, CreatedByDataObject);
        }

        protected override bool SetFromParameters(Dictionary<string, string> parameters)
        {
            // The non-short-circuit | makes every Process call run even after an earlier one
            // returns true, so all present keys get applied; the result is true if any of them
            // reported true.
            return
                       base.SetFromParameters(parameters)
                       | Utils.ParameterUtils.Process(parameters, "Corner.X", v =>
                       {
                           // Reads the current corner and replaces only X, so Corner.X and
                           // Corner.Y can be applied independently in either order.
                           var corner = DataObject.GetCorner();
                           DataObject.SetCorner(new TLocation { X = v, Y = corner.Y });
                       })
                       | Utils.ParameterUtils.Process(parameters, "Corner.Y", v =>
                       {
                           var corner = DataObject.GetCorner();
                           DataObject.SetCorner(new TLocation { X = corner.X, Y = v });
                       })
                       | Utils.ParameterUtils.Process(parameters, "Collapsed", SetState_Collapsed, GetState_Collapsed)
                       | Utils.ParameterUtils.Process(parameters, "Text", SetState_Text)
                   ;
        }

        # region Interface: IGraphicalObject
        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.RT_OBJECT_ID_COMMENT_THREAD_NOTE;
        }
        #endregion

        # region ICommentThreadNote Interface

        public void SetState_Corner(TLocation value)
        {
            DataObject.SetCorner(value);
        }

        public TLocation GetState_Corner()
        {
            return DataObject.GetCorner();
        }

        public bool GetState_Collapsed()
        {
            return collapsed;
        }
        public void SetState_Collapsed(bool value)
        {
        }


        /// <summary>
        /// The override and the ICommentThreadNote-specific text accessors all share one text
        /// field.
        /// </summary>
        public override string GetState_Text()
        {
            return text;
        }
        public override void SetState_Text(string value)
        {
            text = value;
        }

        public string GetState_Text_ICommentThreadNote()
        {
            return text;
        }

        public void SetState_Text_ICommentThreadNote(string value)
        {
            text = value;
        }

        public TCoordRect GetState_CollapseButtonRectangle()
        {
            // The button is a square inset from the top-left of the bounding rectangle, with Top
            // greater than Bottom. For example, Left 0 and Top 5000000 give Left 100000, Top
            // 4900000, Right 900000 and Bottom 4100000.
            TCoordRect result = GetState_OwnBoundingRectangle();
            result.Left += SchCommentThreadNote.CTNCollapseButtonOffset;
            result.Top -= SchCommentThreadNote.CTNCollapseButtonOffset;
            result.Right = result.Left + SchCommentThreadNote.CTNCollapseButtonSize;
            result.Bottom = result.Top - SchCommentThreadNote.CTNCollapseButtonSize;
            return result;
        }

        public int GetState_ColorSetIndex()
        {
            return colorSetIndex;
        }

        public void SetState_ColorSetIndex(int value)
        {
            colorSetIndex = value;
        }

        /// <summary>
        /// We can't call by this name, because the return type differs from parent-class and it is considered 
        /// another method from type-safety point of view. Method with the same name can be defined only 
        /// when it is the method of different class. 
        /// </summary>
        public SCHInterfaces.ICommentThread GetState_Reference()
        {
            // Returns null when the container is absent or is not an ICommentThread, because the
            // as operator yields null rather than throwing.
            return Container as SCHInterfaces.ICommentThread;
        }
        #endregion
        public override void SetState_Selection(bool b)
        {
            base.SetState_Selection(b);
        }
        public override bool Import_FromUser()
        {
            return false;
        }
        public override TCoordRect GetState_OwnBoundingRectangle()
        {
            // Location and corner are reordered locally on each call; the stored values stay as
            // they are.
            TLocation TopLeft = GetState_Location();
            TLocation BottomRight = GetState_Corner();
            Utils.GeometryUtils.ConvertToPositiveSlope(ref TopLeft, ref BottomRight);

            if (collapsed)
            {
                // A collapsed note keeps its left edge and top reference but gets a fixed size.
                // For example, TopLeft.X 200000 and BottomRight.Y 3000000 give Left 200000, Top
                // 3000000, Right 1200000 and Bottom 2000000.
                return new TCoordRect
                {
                    Left = TopLeft.X,
                    Top = BottomRight.Y,
                    Right = TopLeft.X + CTNCollapsedSize,
                    Bottom = BottomRight.Y - CTNCollapsedSize
                };
            }
            else
            {
                return new TCoordRect
                {
                    Location1 = TopLeft,
                    Location2 = BottomRight
                };
            }
        }
        public override void SetState_Default(TUnitSystem unit)
        {
            // Resets only the note's own fields; location and corner are left unchanged.
            collapsed = false;
            text = string.Empty;
            colorSetIndex = 0;
            return;
        }

        protected override void CopyFieldsTo(SchBasicContainer container)
        {
            base.CopyFieldsTo(container);

            // The three note fields are copied only when the target is also a
            // SchCommentThreadNote; any other target receives just the base fields.
            if(container is SchCommentThreadNote schCommentThreadNote)
            {
                schCommentThreadNote.collapsed = collapsed;
                schCommentThreadNote.text = text;
                schCommentThreadNote.colorSetIndex = colorSetIndex;
            }
        }

        /// <inheritdoc/>
        public override void SetState_xSizeySize()
        {
            // Unlike the bounding rectangle, this writes the reordered location and corner back,
            // so the stored pair itself ends up in positive-slope order.
            var topRight = GetState_Location();
            var bottomLeft = GetState_Corner();
            Utils.GeometryUtils.ConvertToPositiveSlope(ref topRight, ref bottomLeft);
            SetState_Location(topRight);
            SetState_Corner(bottomLeft);
        }

        #region ICommentThreadChild

        /// <inheritdoc/>
        public SCHInterfaces.ICommentThread GetCommentThread()
        {
            throw new System.NotImplementedException();
        }

        /// <inheritdoc/>
        public void SetCommentThread(SCHInterfaces.ICommentThread argValue)
        {
            throw new System.NotImplementedException();
        }

        #endregion
        #region ICommentThreadGraphical

        /// <inheritdoc/>
        public bool GetIsVisible()
        {
            throw new System.NotImplementedException();
        }

        /// <inheritdoc/>
        public void UpdateFromObject(SCHInterfaces.IGraphicalObject argObject)
        {
            throw new System.NotImplementedException();
        }

        #endregion
    }
}
