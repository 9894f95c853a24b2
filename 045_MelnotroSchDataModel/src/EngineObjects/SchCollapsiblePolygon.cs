/*
 * Finds a spot inside the polygon for a collapse button and uses it as the bounding box while the
 * polygon is collapsed. The collapsed flag is read from and written to the typed data object.
 * GetState_CollapseButtonRectangle tries four square slots around each vertex and keeps one whose
 * center falls inside this polygon. GetState_OwnBoundingRectangle pads that slot when collapsed
 * and otherwise defers to the straight polygon. The popup string prefixes the object-id label with
 * the collapsed or active state.
 */
using Autofac;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    /// <summary>
    /// Collapsible Polygon
    /// </summary>
    public abstract class SchCollapsiblePolygon : SchStraightPolygon, Rt_Schematic.ISch_CollapsiblePolygon, SCHInterfaces.ICollapsiblePolygon
    {
        private Melnotro.Sch.DataModel.Objects.SchDataCollapsiblePolygon DataObject { get; }
        /// <summary>
        /// Collapsible Polygon
        /// </summary>
        protected SchCollapsiblePolygon(Melnotro.Sch.DataModel.Objects.SchDataCollapsiblePolygon dataObject) : base(dataObject)
        {
            // If no data object is passed, the base's data object is cast instead; that cast
            // yields null when the base holds a different type.
            DataObject = dataObject ?? base.DataObject as Melnotro.Sch.DataModel.Objects.SchDataCollapsiblePolygon;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="SchCollapsiblePolygon"/>.
        /// See <see cref="SchContainer.Init"/>.
        /// </summary>
        protected override void Init()
        {
            // Only objects built from scratch are forced to expanded; objects loaded from a data
            // object keep their stored flag.
            if (!CreatedByDataObject)
            {
                this.DataObject.SetCollapsed(false);
            }
        }

        /// <summary>
        /// Sets whether the collapsed state of this polygon
        /// </summary>
        public void SetState_Collapsed(bool value)
        {
            this.DataObject.SetCollapsed(value);
        }

        /// <summary>
        /// Gets whether the collapsed state of this polygon
        /// </summary>
        public bool GetState_Collapsed()
        {
            return this.DataObject.GetCollapsed();
        }

        /// <summary>
        /// Returns the collapse button&apos;s rectangle.
        /// </summary>
        /// <returns></returns>
        public Basic.TCoordRect GetState_CollapseButtonRectangle()
        {
            // Stays false until some candidate passes the inside test, so the first passing
            // candidate is taken without comparison.
            var fNeedSet = false;
            // If no vertex yields a slot whose center lies inside the polygon, or there are no
            // vertices, this all-zero rectangle is returned.
            var rtResult = new Basic.TCoordRect()
            {
                Left = 0,
                Bottom = 0,
                Right = 0,
                Top = 0
            };
            // Local function that updates rtResult and fNeedSet in the enclosing method as each
            // candidate is tested.
            void CheckRectangle(Basic.TCoordRect rtResult_rect)
            {
                // Only the midpoint is tested, so a candidate can stick out past an edge as long
                // as its center is inside. The midpoint formula works even when Left exceeds Right
                // or Bottom exceeds Top.
                if (GeometryUtils.LocationInsidePolygon(new rt_basic.TLocation()
                {
                    X = (rtResult_rect.Left + rtResult_rect.Right) / 2,
                    Y = (rtResult_rect.Top + rtResult_rect.Bottom) / 2,
                }, this) == false)
                {
                    return;
                }
                // always seems to pretend position of the lowest button is better, even if no polygon edge crosses it.
                if (fNeedSet == true)
                {
                    // Keeps the current pick when its Bottom is larger, or when Bottoms tie and
                    // its Left is smaller. Any other candidate replaces it, including an exact tie
                    // on both values, where the later one wins.
                    if (rtResult.Bottom > rtResult_rect.Bottom || (rtResult.Bottom == rtResult_rect.Bottom && rtResult.Left < rtResult_rect.Left))
                    {
                        return;
                    }
                }
                {
                    rtResult = rtResult_rect;
                    fNeedSet = true;
                }
            }

            // Each slot sits 100000 from the vertex on both axes and spans 800000. For a vertex at
            // (0,0), the first slot runs X 100000..900000 and Y -900000..-100000, with its center
            // at (500000,-500000).
            int gapFromEdge = 100000;
            int buttonSide = 800000;
            var num = this.GetState_VerticesCount();
            // Vertices are read with 1-based indices from 1 through the count inclusive.
            for (int i = 1; i <= num; i++)
            {
                var rt = new Basic.TCoordRect();
                var vertex = this.GetState_Vertex(i);

                // 1st button
                rt.Left = vertex.X + gapFromEdge;
                rt.Bottom = vertex.Y - (gapFromEdge + buttonSide);
                rt.Right = vertex.X + (gapFromEdge + buttonSide);
                rt.Top = vertex.Y - gapFromEdge;
                CheckRectangle(rt);
                // 2nd button
                rt.Left = vertex.X - gapFromEdge;
                // In this slot Left is X-100000 and Right is X-900000, so it lies left of the
                // vertex while its center is still the true midpoint.
                rt.Bottom = vertex.Y - (gapFromEdge + buttonSide);
                rt.Right = vertex.X - (gapFromEdge + buttonSide);
                rt.Top = vertex.Y - gapFromEdge;
                CheckRectangle(rt);
                // 3rd button
                rt.Left = vertex.X - gapFromEdge;
                // Both slots on this side lie above the vertex, with Bottom numerically greater
                // than Top.
                rt.Bottom = vertex.Y + (gapFromEdge + buttonSide);
                rt.Right = vertex.X - (gapFromEdge + buttonSide);
                rt.Top = vertex.Y + gapFromEdge;
                CheckRectangle(rt);
                // 4th button
                rt.Left = vertex.X + gapFromEdge;
                rt.Bottom = vertex.Y + (gapFromEdge + buttonSide);
                rt.Right = vertex.X + (gapFromEdge + buttonSide);
                rt.Top = vertex.Y + gapFromEdge;
                CheckRectangle(rt);
            }

            return rtResult;
        }

        /// <summary>
        /// Returns the paths for the state string.
        /// </summary>
        public override string GetState_PopupString()
        {
            // The word carries a trailing space so it joins the object label directly.
            string prefix = this.DataObject.GetCollapsed() ? "Collapsed " : "Active ";
            // The label is looked up in a table indexed by the integer value of the object id, so
            // subclasses change it by overriding GetState_ObjectId.
            string stateString = RtSchematicExt.GetStateStringObjectId[(int)GetState_ObjectId()];
            return prefix + stateString;
        }

        public override Basic.TCoordRect GetState_OwnBoundingRectangle()
        {
            // Custom bounding rectangle based on the current state of the collapsible polygon.
            if (this.DataObject.GetCollapsed() == true)
            {
                // Each side grows by 100000, turning the 800000 button into a 1000000 square. The
                // first slot at (0,0) becomes X 0..1000000 and Y -1000000..0.
                var rect = GetState_CollapseButtonRectangle();
                rect.Left -= 100000;
                rect.Bottom -= 100000;
                rect.Right += 100000;
                rect.Top += 100000;

                return rect;
            }
            else
            {
                return base.GetState_OwnBoundingRectangle();
            }
        }
    }
}
