/*
 * Builds note behavior on a text frame: an author string and a collapsed flag kept in the
 * SchDataNote. When collapsed, the note reports a fixed-size square box, and its collapse button
 * rectangle is cut from whichever bounding box is current. Popup text is produced only while
 * collapsed, and the border is always forced on whatever value is passed.
 */
using System;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Objects;
using Basic;
using DXP.Workspace.Helper;
using rt_basic;
using Rt_Schematic;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchNote : SchTextFrame, ISch_Note, INote
    {
        private SchDataNote DataObject { get; }
        protected SchNote(SchDataNote dataObject) : base(dataObject)
        {
            // When null is passed, the base class's DataObject is cast instead and stays null if
            // it is not a SchDataNote.
            DataObject = dataObject ?? base.DataObject as SchDataNote;
        }

        public static SchNote Create(SchDataNote dataObject)
        {
            var collapsableRectangle = new SchNote(dataObject);
            collapsableRectangle.Init();
            return collapsableRectangle;
        }

        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.eNote;
        }

        public void SetState_Author(string value)
        {
            DataObject.SetAuthor(value);
        }

        public void SetState_Collapsed(bool value)
        {
            DataObject.SetCollapsed(value);
        }

        public string GetState_Author()
        {
            return DataObject.GetAuthor();
        }

        public bool GetState_Collapsed()
        {
            return DataObject.GetCollapsed();
        }

        /// <summary>
        /// Cuts a 400000 by 400000 square inset 100000 from the left and top edges of the current
        /// bounding box. For example, Left 0 and Top 5000000 give Left 100000, Right 500000, Top
        /// 4900000 and Bottom 4500000.
        /// </summary>
        public TCoordRect GetState_CollapseButtonRectangle()
        {
            var notePositionBounds = GetState_OwnBoundingRectangle();

            var collapseButtonRectangle = notePositionBounds;
            // Bottom and Right are computed from the original Top and Left, so they must come
            // before those two are shifted.
            collapseButtonRectangle.Bottom = collapseButtonRectangle.Top - 100000 - 400000;
            collapseButtonRectangle.Right = collapseButtonRectangle.Left + 100000 + 400000;
            collapseButtonRectangle.Left += 100000;
            collapseButtonRectangle.Top -= 100000;
            return collapseButtonRectangle;
        }

        /// <summary>
        /// Returns an empty string while expanded. When collapsed, it shows the text, prefixed by
        /// the author, a colon and a newline if an author is set.
        /// </summary>
        public override string GetState_PopupString()
        {
            if (!DataObject.GetCollapsed())
                return string.Empty;

            var author = DataObject.GetAuthor();
            if (!string.IsNullOrEmpty(author))
                return author + ":" + Environment.NewLine + GetState_Text();

            return GetState_Text();
        }

        /// <summary>
        /// When expanded, the base text-frame box is used. When collapsed, the box is a
        /// 1000000-unit square whose left edge is the ordered location1.X and whose top edge is the
        /// ordered location2.Y. The ordering is applied to local copies, so the stored location and
        /// corner stay as they are.
        /// </summary>
        public override TCoordRect GetState_OwnBoundingRectangle()
        {
            if (!DataObject.GetCollapsed())
            {
                return base.GetState_OwnBoundingRectangle();
            }

            var location1 = GetState_Location();
            var location2 = GetState_Corner();
            GeometryUtils.ConvertToPositiveSlope(ref location1, ref location2);
            var collapsedSize = 1000000;
            return new TCoordRect
            {
                Left = location1.X,
                Bottom = location2.Y - collapsedSize,
                Right = location1.X + collapsedSize,
                Top = location2.Y,
            };
        }

        public override void SetState_ShowBorder(bool value)
        {
            // The argument is ignored, and the border is always set to shown.
            base.SetState_ShowBorder(true);
        }

        /// <summary>
        /// Writes the author and text, then each of the two stored points, as separate debug lines.
        /// </summary>
        public override void ExportToDebug()
        {
            var location1 = GetState_Location();
            var location2 = GetState_Corner();
            OutputDebug(DataObject.GetAuthor() + " " + GetState_Text());
            OutputDebug($"{location1.X}, {location1.Y}");
            OutputDebug($"{location2.X}, {location2.Y}");
        }
    }
}
