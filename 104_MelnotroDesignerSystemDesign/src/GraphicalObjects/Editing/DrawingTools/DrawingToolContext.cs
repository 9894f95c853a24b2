/*
 * Holds at most one context object per type for a drawing tool. RegisterContext creates and
 * composes each context, Get looks it up, and UpdateContexts pushes a source object to all of
 * them, letting each react through its own handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Melnotro.Infrastructure.Composition;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingTools
{
    public class DrawingToolContext
    {
        private readonly Dictionary<Type, DrawingToolContextBase> contexts = new Dictionary<Type, DrawingToolContextBase>();

        [Import]
        private IComponentCompositionService compositionService;

        public T Get<T>() where T : DrawingToolContextBase
        {
            // Throws KeyNotFoundException when T was never registered.
            return (T)contexts[typeof(T)];
        }

        public bool Has<T>() where T : DrawingToolContextBase
        {
            return contexts.ContainsKey(typeof(T));
        }

        /// <summary>
        /// Calling this again for a type already present keeps the existing instance. New contexts
        /// need a parameterless constructor.
        /// </summary>
        public void RegisterContext<T>() where T : DrawingToolContextBase
        {
            if (contexts.ContainsKey(typeof(T)))
            {
                return;
            }

            contexts[typeof(T)] = Activator.CreateInstance<T>();
            compositionService.SatisfyImportsOnce(contexts[typeof(T)]);
        }

        /// <summary>
        /// Every context receives the source; those with no handler for T ignore it.
        /// </summary>
        public void UpdateContexts<T>(T source)
        {
            foreach (var context in contexts)
            {
                context.Value.Update(source);
            }
        }
    }
}
