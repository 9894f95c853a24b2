/*
 * Wraps a schematic graphical object for painting and caches its state flags, bounds and
 * transparency, so repeated reads during a paint pass use fields instead of querying the object.
 * Instances come from GetObjectInfo, which keeps one per object in the context's
 * DrawProperties.DrawObjectsCache, or builds an uncached one when no context is given. Each
 * property reads the object the first time it is asked and returns the stored value afterwards.
 * Only EnableDraw writes back to the object. NonAccessibleChildrenBounds merges the bounds of the
 * object and its non-accessible first-level children, and falls back to a fixed-size box when
 * nothing contributes.
 */
using Basic;
using Rt_Schematic;
using SCHInterfaces;
using System;
using System.Drawing;

namespace Melnotro.Sch.Painter
{
    public class DrawObjectInfo
    {        
        /// <summary>
        /// Resolved through GetObjTransparent, which runs again only while this field holds
        /// Transparency.Unassigned.
        /// </summary>
        private Transparency transparent;
        /// <summary>
        /// In these nullable fields, null means the value has not yet been read from DrawObj, so
        /// each value is fetched from the object at most once per instance.
        /// </summary>
        private bool? selected;
        private bool? dimmed;
        private bool? enableDraw;
        private bool? disabled;
        private bool? compilationMasked;
        private TCoordRect? ownBoundingRectangle;
        private Rectangle? nonAccessibleChildrenBounds;
        public IGraphicalObject DrawObj { get; }
        public TObjectId ObjectId { get; }

        /// <summary>
        /// Protected, so outside code obtains instances through GetObjectInfo. obj must be non-null
        /// because its object id is read here.
        /// </summary>
        protected DrawObjectInfo(IGraphicalObject obj)
        {
            DrawObj = obj;
            ObjectId = obj.GetState_ObjectId();
        }

        public static DrawObjectInfo GetObjectInfo(ISchPainterContext context, IGraphicalObject obj)
        {
            // A null object yields null rather than an info, so callers must check the result.
            if (obj == null)
            {
                return null;
            }

            // Without a context nothing is cached, and each call returns a new instance.
            if (context == null)
            {
                return new DrawObjectInfo(obj);
            }

            // There is one instance per object per DrawProperties. Contexts made by
            // CloneWithNewGroup share DrawProperties, so they get the same instance and its cached
            // values.
            if (!context.DrawProperties.DrawObjectsCache.ContainsKey(obj))
            {
                context.DrawProperties.DrawObjectsCache.Add(obj, new DrawObjectInfo(obj));
            }

            return context.DrawProperties.DrawObjectsCache[obj];
        }

        public Transparency Transparent
        {
            get
            {
                if (transparent == Transparency.Unassigned)
                {
                    transparent = GetObjTransparent(DrawObj);
                }

                return transparent;
            }
        }

        private Transparency GetObjTransparent(IGraphicalObject obj)
        {
            // Only circles, rectangles and polygons report a transparency flag. Polylines are
            // excluded by object id even when they implement IPolygon, and every other object gets
            // NotPossible.
            if (obj is ICircle circle)
            {
                return circle.GetState_Transparent() ? Transparency.Set : Transparency.NotSet;
            }
            if (obj is IRectangle rect)
            {
                return rect.GetState_Transparent() ? Transparency.Set : Transparency.NotSet;
            }
            if (obj is IPolygon polyObj && ObjectId != TObjectId.ePolyline)
            {
                return polyObj.GetState_Transparent() ? Transparency.Set : Transparency.NotSet;
            }
            return Transparency.NotPossible;
        }

        public bool Selected
        {
            get
            {
                if (selected == null)
                {
                    selected = DrawObj.GetState_Selection();
                }

                return (bool) selected;
            }
        }

        public bool IsEditableInCurrentView(ISchPainterContext context)
        {
            // The object counts as editable when there is no owner document or when painting in
            // editor view; otherwise the document decides. context must be non-null.
            if (context.DrawProperties.OwnerDocument == null || context.DrawProperties.IsInEditorView == true)
            {
                return true;
            }
            return context.DrawProperties.OwnerDocument.IsEditableInCurrentView(DrawObj);
        }

        public string GetUniqueIdentifier(ISchPainterContext context)
        {
            // A missing id is generated and stored on the object itself, so later calls see the
            // same GUID.
            var uniqueId = DrawObj.GetState_UniqueId();

            if (string.IsNullOrEmpty(uniqueId))
            {
                uniqueId = Guid.NewGuid().ToString();
                DrawObj.SetState_UniqueId(uniqueId);
            }

            if (context.Settings.IsMetaFile)
            {
                string metaId = DrawObj.GetState_UniqueId();
                if (!string.IsNullOrEmpty(metaId))
                {
                    return metaId; // We want to keep the ID of the base object when making meta file
                }
            }

            // Outside metafile mode the stored id is prefixed with the object id and an
            // underscore.
            return $"{DrawObj.GetState_ObjectId()}_{uniqueId}";
        }

        public string GetTransparentBackId(ISchPainterContext context)
        {
            // Built from the unique identifier, so the transparent backing gets an id distinct
            // from, but derived from, the object's own.
            var ret = GetUniqueIdentifier(context) + "TransparentBackSuffix";
            return ret;
        }

        public bool Dimmed
        {
            get
            {
                if (dimmed == null)
                {
                    dimmed = DrawObj.GetState_Dimmed();
                }

                return (bool)dimmed;
            }
        }

        public bool EnableDraw
        {
            get
            {
                if (enableDraw == null)
                {
                    enableDraw = DrawObj.GetState_EnableDraw();
                }

                return (bool)enableDraw;
            }
            set
            {
                // Writes to the object only when the cached value is unknown or differs, then
                // caches the new value so the getter does not read the object again.
                if (enableDraw == null || ((bool)enableDraw) != value)
                {
                    DrawObj.SetState_EnableDraw(value);
                }
                enableDraw = value;
            }
        }

        public bool Disabled
        {
            get
            {
                if (disabled == null)
                {
                    disabled = DrawObj.GetState_Disabled();
                }

                return (bool) disabled;
            }
        }

        public bool CompilationMasked
        {
            get
            {
                if (compilationMasked == null)
                {
                    compilationMasked = DrawObj.GetState_CompilationMasked();
                }

                return (bool) compilationMasked;
            }
        }

        public TCoordRect OwnBoundingRectangle
        {
            get
            {
                if (ownBoundingRectangle == null)
                {
                    ownBoundingRectangle = DrawObj.GetState_OwnBoundingRectangle();
                }

                return (TCoordRect) ownBoundingRectangle;
            }
        }

        private void AddNonAccessibleBounds(ISch_BasicContainer container, ref Rectangle bounds, bool all)
        {
            if (!(container is IGraphicalObject obj))
            {
                return;
            }

            // With all false, accessible objects are skipped, so only non-accessible children add
            // bounds. An object without its own bounding rectangle never contributes.
            if (!all && obj.GetState_IsAccessible())
            {
                return;
            }
            if (!obj.HasOwnBoundingRectangle())
            {
                return;
            }

            var objBounds = obj.GetState_OwnBoundingRectangle().ToRectangle();
            var objId = obj.GetState_ObjectId();

            // An empty accumulator, or an eSchImplementation object, replaces the bounds instead
            // of extending them. An implementation child therefore discards whatever was gathered
            // before it.
            if (bounds.IsEmpty || (objId == TObjectId.eSchImplementation))
            {
                bounds = objBounds;
                return;
            }

            // Example: bounds (0,0,10,10) and an object at (5,5,10,10) union to (0,0,15,15).
            bounds = Rectangle.Union(bounds, objBounds);
        }

        protected Rectangle CalcNonAccessibleChildrenBounds(IGraphicalObject obj)
        {
            var ret = Rectangle.Empty;
            if (obj is ISch_BasicContainer container)
            {
                var objId = obj.GetState_ObjectId();
                if ((objId != TObjectId.eSchLibrary) &&
                    (objId != TObjectId.eDocument) &&
                    (objId != TObjectId.eSchLayer))
                {
                    // include this object in bound check to extend bounds
                    AddNonAccessibleBounds(container, ref ret, true);
                }
                
                // Each first-level child in SchematicConstants.SpatialObjectsSet is then offered
                // to AddNonAccessibleBounds with all set to false.
                DrawGraphObjectBase.IterateContainer(container,
                    (subcontainer => AddNonAccessibleBounds(subcontainer, ref ret, false)),
                    SchematicConstants.SpatialObjectsSet, TIterationDepth.eIterateFirstLevel, true);
            }
            // Non-containers, and containers to which nothing contributed, get a 500000 by 500000
            // box placed from the object's location. For example, location (1000, 2000) gives a
            // rectangle at (-499000, 502000).
            if (ret == Rectangle.Empty)
            {               
                var location = obj.GetState_Location();
                location.X -= 500000;
                location.Y += 500000;
                ret = new Rectangle(location.X, location.Y, 500000, 500000);
            }
            return ret;
        }

        public Rectangle NonAccessibleChildrenBounds
        {
            get
            {
                // Computed on first access and then kept; later changes to the children are not
                // picked up by this instance.
                if (nonAccessibleChildrenBounds == null)
                {
                    nonAccessibleChildrenBounds = CalcNonAccessibleChildrenBounds(DrawObj);
                }

                return (Rectangle) nonAccessibleChildrenBounds;
            }
        }
    }
}
