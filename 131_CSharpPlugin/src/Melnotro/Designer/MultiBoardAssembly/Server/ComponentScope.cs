/*
 * Pairs one lazily created MEF export with the container that produced it. The holder reads the
 * instance through Value and gives it back to the container by disposing the scope.
 */
using Melnotro.Designer.MultiBoardAssembly.Contracts;
using System;

using System.ComponentModel.Composition.Hosting;
using System.Diagnostics;


namespace Melnotro.Designer.MultiBoardAssembly.Server
{
    internal sealed class ComponentScope<T> : IComponentScope<T>, IDisposable where T : class
    {
        #region Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Lazy<T> export;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly CompositionContainer container;

        #endregion 
    
        #region Constructors
        public ComponentScope(Lazy<T> export, CompositionContainer container)
        {
            this.export = export;
            this.container = container;
        }
        #endregion 
    
        #region Public members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public T Value
        {
            get { return this.export.Value; }
        }

        /// <summary>
        /// Releases the export to the container. For a non-shared part, the container may dispose
        /// the instance.
        /// </summary>
        public void Dispose()
        {
            this.container.ReleaseExport(this.export);
        }

        #endregion //Public members
    }
}
