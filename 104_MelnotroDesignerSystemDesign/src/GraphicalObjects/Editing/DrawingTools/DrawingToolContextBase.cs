/*
 * Base for tool contexts that keep one handler per source type; Update dispatches a source to the
 * handler registered for exactly that type.
 */
using System;
using System.Collections.Generic;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingTools
{
    public abstract class DrawingToolContextBase
    {
        private readonly Dictionary<Type, Delegate> sources = new Dictionary<Type, Delegate>();

        /// <summary>
        /// Matching uses the static type T, not the runtime type. A handler registered as
        /// Action&lt;object&gt; does not fire for Update&lt;string&gt;.
        /// </summary>
        public void Update<T>(T source)
        {
            Delegate @delegate;
            if (sources.TryGetValue(typeof(T), out @delegate))
            {
                ((Action <T>)@delegate)(source);
            }
        }

        /// <summary>
        /// A later handler for the same type replaces the earlier one.
        /// </summary>
        protected void RegisterSourceHandler<T>(Action<T> handler)
        {
            sources[typeof(T)] = handler;
        }
    }
    
}
