/*
 * Shows one point snap marker at the host connect position through an injected snap highlighting
 * service, and clears it on Release. The two contexts are read once in the constructor.
 * highlightingService is filled by MEF import, so composition must run before HighlightSnapPoint
 * or Release is called.
 */
using System.ComponentModel.Composition;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingTools;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingTools.Contexts;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.DrawingTools
{
    public class HightlightSnapPointBehavior : DrawingToolBehaviour
    {
        private readonly DocumentEditingDrawingToolContext documentEditingContext;
        [Import]
        private ISnapHighlightingService highlightingService;
        private ItemHostDrawingToolContext hostContext;
        private DrawingDocumentPage page;
        /// <summary>
        /// One array holding one primitive with one point is reused. Each highlight overwrites that
        /// point instead of allocating a new one.
        /// </summary>
        private readonly DrawingSnapPrimitive[] snapHighlightPrimitive = new[] { new DrawingSnapPrimitive { Points = new System.Windows.Point[1], SnapType = DrawingSnapType.Point } };

        #region constructors and destructors

        public HightlightSnapPointBehavior(DrawingToolContext context, DrawingDocumentPage page)
        {
            this.page = page;
            this.documentEditingContext = context.Get<DocumentEditingDrawingToolContext>();
            this.hostContext = context.Get<ItemHostDrawingToolContext>();
        }

        #endregion constructors and destructors

        #region public methods

        public void HighlightSnapPoint()
        {
            // Without an editing document or a page nothing happens, and any shown marker is not
            // cleared either.
            if (this.documentEditingContext?.DocumentEditing == null || this.page == null)
            {
                return;
            }

            // Leaving a valid host removes the marker instead of keeping it at a stale position.
            if (!this.hostContext.ValidHost)
            {
                Release();
                return;
            }

            // This relies on a valid host always having a connect position.
            this.snapHighlightPrimitive[0].Points[0] = this.hostContext.HostConnectPosition.Value;
            this.highlightingService.HighlightSnaps(this.documentEditingContext.DocumentEditing, this.page, this.snapHighlightPrimitive);
        }

        public override void Release()
        {
            // Highlighting with an empty primitive set is how this class takes its marker away.
            this.highlightingService.HighlightSnaps(this.documentEditingContext.DocumentEditing, this.page, CollectionHelper.Empty<DrawingSnapPrimitive>());
        }

        #endregion public methods
    }
}
