/*
 * Picks an editor for a drawing item and returns a new instance whose imports are filled. It
 * resolves every IDrawingItemEditor export, keeps those whose CanEdit accepts the data, and takes
 * the one with the lowest Priority as a template. The template's parameterless constructor is
 * compiled into a delegate, cached, and invoked to build the returned editor. When no editor
 * accepts the data, null is returned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Melnotro.Infrastructure.Composition;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;

namespace Melnotro.Designer.SdDrawing.Implementation.Editing
{
    [Export(typeof(IDrawingItemEditorFactory))]
    class DrawingItemEditingService : IDrawingItemEditorFactory
    {
        /// <summary>
        /// Used twice per call: once to find the candidate templates and once to fill the imports
        /// of the instance that is built.
        /// </summary>
        [Import]
        private IComponentCompositionService componentCompositionService;

        /// <summary>
        /// The key is the resolved template instance, so a cached delegate is reused only when the
        /// composition service hands back that same instance again.
        /// </summary>
        private Dictionary<IDrawingItemEditor, Func<IDrawingItemEditor>> creators =
            new Dictionary<IDrawingItemEditor, Func<IDrawingItemEditor>>();

        public IDrawingItemEditor TryGetItemEditor(DrawingDocumentEditingData data)
        {
            var editor = componentCompositionService.ResolveAll<IDrawingItemEditor>()
                .Where(x => x.CanEdit(data))
                .OrderBy(x => x.Priority)
                .FirstOrDefault();

            if (editor == null)
            {
                return null;
            }

            if (!creators.TryGetValue(editor, out var creator))
            {
                // Cache the compiled constructor call.
                creator = System.Linq.Expressions.Expression.Lambda<Func<IDrawingItemEditor>>(System.Linq.Expressions.Expression.New(editor.GetType().GetConstructor(Type.EmptyTypes))).Compile();
                creators.Add(editor, creator);
            }

            var result = creator();

            // The editor is built with a plain constructor, so this call is the only thing that
            // fills its imports before it is returned.
            componentCompositionService.SatisfyImportsOnce(result);

            return result;
        }
    }
}
