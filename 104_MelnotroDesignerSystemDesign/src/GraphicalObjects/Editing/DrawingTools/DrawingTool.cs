/*
 * Base for editing tools that work on one item of type T. StartTool creates and composes a fresh
 * DrawingToolsBuilder and then sets IsStarted from the subclass's StartToolInternal. CancelTool
 * restores whatever the builder saved, and GetResult snapshots what it recorded. ReleaseTool ends
 * a started tool, then releases the registered behaviours, the builder and finally the subclass
 * hook. Behaviours are composed through MEF and kept one per type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingTools
{
    using Behaviours;
    using Implementation;
    using Implementation.Page;
    using Melnotro.Infrastructure.Composition;
    using Interfaces.Editing;
using IGridSnappingSevice = Melnotro.Designer.SystemDesign.Interfaces.Editing.IGridSnappingSevice;

    public abstract class DrawingTool<T> : IDrawingTool
    {
        /// <summary>
        /// Keyed by behaviour type, so registering the same type again replaces the earlier
        /// instance, and only the current one is released.
        /// </summary>
        private readonly Dictionary<Type, DrawingToolBehaviour> drawingToolBehaviours =
            new Dictionary<Type, DrawingToolBehaviour>();

        [Import]
        private IGridSnappingSevice gridSnappingSevice;

        protected DrawingTool(DrawingDocumentPage page, DrawingToolContext context)
        {
            Page = page;
            Context = context;
        }

        public DrawingToolContext Context { get; private set; }

        public bool IsCanceled { get; private set; }

        /// <summary>
        /// Starts as true; subclasses may lower it.
        /// </summary>
        public bool IsChanged { get; protected set; } = true;

        public bool IsCompleted { get; private set; }

        public bool IsStarted { get; private set; }

        protected DrawingToolsBuilder DrawingToolsBuilder { get; set; }

        protected T Item { get; set; }

        protected DrawingDocumentPage Page { get; set; }

        [Import]
        protected IComponentCompositionService CompositionService { get; private set; }

        /// <summary>
        /// The subclass hook runs first, then the flags, then the restore; the null check covers a
        /// tool that was never started.
        /// </summary>
        public void CancelTool()
        {
            CancelToolInternal();
            IsCanceled = true;
            IsCompleted = false;
            DrawingToolsBuilder?.RestoreItems();
        }

        public void EndTool()
        {
            EndToolInternal();
            IsCompleted = true;
            IsCanceled = false;
        }

        /// <summary>
        /// Builds a new snapshot on every call, so it reflects the builder's state at that moment.
        /// It needs StartTool to have created the builder.
        /// </summary>
        public DrawingToolResult GetResult()
        {
            return new DrawingToolResult(DrawingToolsBuilder);
        }

        /// <summary>
        /// EndTool runs only for a started tool. Behaviours and the builder are released before
        /// ReleaseToolInternal, so subclasses see them already released.
        /// </summary>
        public void ReleaseTool()
        {
            if (IsStarted)
            {
                EndTool();
            }
            IsStarted = false;
            ReleaseBehaviors();
            DrawingToolsBuilder?.ReleaseDrawingTools();
            ReleaseToolInternal();
        }

        public void StartTool()
        {
            InitTool();
            IsStarted = StartToolInternal();
        }

        protected virtual void CancelToolInternal()
        {
        }

        protected virtual void EndToolInternal()
        {
        }

        protected TBehaviour RegisterBehaviour<TBehaviour>()
            where TBehaviour : DrawingToolBehaviour
        {
            return RegisterBehaviourInternal(Activator.CreateInstance<TBehaviour>());
        }

        /// <summary>
        /// Passes p to the matching constructor of TBehaviour; composition and registration are the
        /// same as in the parameterless overload.
        /// </summary>
        protected TBehaviour RegisterBehaviour<TBehaviour>(params object[] p)
          where TBehaviour :DrawingToolBehaviour{
          return RegisterBehaviourInternal((TBehaviour)Activator.CreateInstance(typeof(TBehaviour),p));
        }

        protected virtual void ReleaseToolInternal()
        {
        }

        /// <summary>
        /// Repaints only direct children of type TChild, not deeper descendants.
        /// </summary>
        protected void InvalidateChildren<TChild>(ItemsHostDrawingDocumentItem point)
            where TChild : DrawingDocumentItem
        {
            foreach (var point1 in point.Children.OfType<TChild>())
            {
                point1.InvalidateVisual();
            }
        }

        public virtual bool IsValid()
        {
            return true;
        }

        protected virtual bool StartToolInternal()
        {
            return true;
        }

        /// <summary>
        /// Uses the document's current grid size and the page's sheet properties, so the same point
        /// can snap differently on different pages.
        /// </summary>
        protected Point SnapToGrid(Point point)
        {
            return gridSnappingSevice.GetPointOnGrid(point, Page.Document.DocumentOptions.GridSize, Page.SheetProperties);
        }

        /// <summary>
        /// A new builder on every start discards any state saved by a previous run of the same
        /// tool.
        /// </summary>
        private void InitTool()
        {
            DrawingToolsBuilder = new DrawingToolsBuilder(Page);
            CompositionService.SatisfyImportsOnce(DrawingToolsBuilder);
        }

        private TBehaviour RegisterBehaviourInternal<TBehaviour>(TBehaviour behaviour) where TBehaviour : DrawingToolBehaviour
        {
            CompositionService.SatisfyImportsOnce(behaviour);
            drawingToolBehaviours[typeof(TBehaviour)] = behaviour;
            return behaviour;
        }

        private void ReleaseBehaviors()
        {
            foreach (KeyValuePair<Type, DrawingToolBehaviour> behaviour in drawingToolBehaviours)
            {
                behaviour.Value.Release();
            }
        }
    }
}
