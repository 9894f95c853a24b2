/*
 * Holds the polylines that make up a review comment's drawing, keeps a cached bounding rectangle
 * for them, and ties the object to a comment thread. Create builds the object and runs Init, which
 * creates the polyline list and applies default state. Callers add lines with AddLine and then
 * call UpdateBounds, because GetState_OwnBoundingRectangle returns only the cached rectangle.
 * SetCommentThread keeps the threads' child lists in step, and visibility is decided by the
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Basic;
using RT_Command;
using RT_SafeInterfaceList;
using RT_SchDataModel;
using Rt_Schematic;
using SCHInterfaces;

using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using Melnotro.Sch.DataModel.EngineObjects.Physical;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences;
using Melnotro.Edp.Classes.Utils;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Sch.DataModel.TimeStamp;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchReviewGraphicalObject : SchGraphicalObject, IReviewGraphicalObject, ICommentThreadChild
    {
        private ICommentThread commentThread;
        private List<IPolyline> polylines;
        /// <summary>
        /// Cached union of the polylines' own rectangles. Only UpdateBounds changes it, so it goes
        /// stale after AddLine until UpdateBounds runs again.
        /// </summary>
        private TCoordRect bounds;

        #region Constructor and Creator Functions
        /// <summary>
        /// Private constructor, called from static constructor functions only
        /// </summary>
        private SchReviewGraphicalObject(SchDataGraphicalObject dataObject)
            : base(dataObject)
        {
        }

        /// <summary>
        /// Creation function
        /// </summary>
        public static SchReviewGraphicalObject Create(SchDataCommentThread dataObject)
        {
            SchReviewGraphicalObject returnObject = new SchReviewGraphicalObject(dataObject);
            returnObject.Init();
            return returnObject;
        }

        /// <summary>
        /// Init
        /// </summary>
        protected override void Init()
        {
            base.Init();

            // Init is the only place the list is created, so it must run before AddLine, GetLines
            // or UpdateBounds are used.
            polylines = new List<IPolyline>();

            SetState_Default(SchDataPreferences.Instance.GetDefaultUnitSystem(), true, CreatedByDataObject);
        }
        #endregion

        #region IDMCommon Members
        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.eReviewGraphicalObject;
        }
        #endregion
        public ISafeInterfaceList GetLines()
        {
            // ToList builds a new list of the current references, so lines added later do not
            // appear in a list that was already returned.
            return new SafeInterfaceList(polylines.Select(l => (object)l).ToList());
        }

        public void UpdateBounds()
        {
            // The first polyline seeds the rectangle and each later one is unioned into it. With
            // no polylines the loop does nothing, so bounds keeps its previous value.
            bool first = true;
            foreach (IPolyline polyline in polylines)
            {
                if (first)
                {
                    bounds = polyline.GetState_OwnBoundingRectangle();
                    first = false;
                    continue;
                }

                bounds = GeometryUtils.UnionCoordRect(bounds, polyline.GetState_OwnBoundingRectangle());
            }
        }

        public void AddLine(IPolyline line)
        {
            polylines.Add(line);
        }

        #region IReviewGraphicalObject Members
        public override TCoordRect GetState_OwnBoundingRectangle()
        {
            return bounds;
        }
        #endregion

        #region ICommentThreadChild Members
        public ICommentThread GetCommentThread()
        {
            return commentThread;
        }

        private SchCommentThread SchCommentThread
        {
            get { return (SchCommentThread)commentThread; }
        }

        public void SetCommentThread(ICommentThread value)
        {
            // Setting the same thread again returns early, so the child is not removed from the
            // thread and then added back.
            if (Object.Equals(commentThread, value))
            {
                return;
            }

            // Detach from the old thread before switching, so this object is never a child of two
            // threads. Through the cast property, any non-null thread must be a SchCommentThread.
            SchCommentThread?.RemoveChild(this);

            commentThread = value;

            SchCommentThread?.AddChild(this);
        }

        public bool GetIsVisible()
        {
            // With no thread the object counts as visible.
            return SchCommentThread?.IsChildVisible(this) ?? true;
        }
        #endregion

        public void UpdateFromObject(IGraphicalObject argObject)
        {
        }
    }
}
