using System;
using System.Linq.Expressions;
using Melnotro.Infrastructure;

namespace Melnotro.LayerStackManager.Module.IppIntegration
{
    /// <summary>
    /// IPP intergration service transaction context
    /// </summary>
    public class IppTransactionContext
    {
        /// <summary>
        /// Source property that changed on drill or via span
        /// </summary>
        public string SourcePropertyChanged { get; }

        /// <summary>
        /// Object type that initialize data changes
        /// </summary>
        public Integrations.ObjectType SourceObjectType { get; }

        /// <summary>
        /// Private so instances come only from CreateFromPropertyChanged.
        /// </summary>
        private IppTransactionContext(string sourcePropertyChanged, Integrations.ObjectType sourceObjectType)
        {
            SourcePropertyChanged = sourcePropertyChanged;
            SourceObjectType = sourceObjectType;
        }

        /// <summary>
        /// Create instance of <see cref="IppTransactionContext"/> on property changed
        /// </summary>
        /// <param name="objectType">Object type that initialize data changes</param>
        /// <param name="propertyName">Name of the property changed on source</param>
        /// <returns>Instance of <see cref="IppTransactionContext"/></returns>
        public static IppTransactionContext CreateFromPropertyChanged(
            Integrations.ObjectType objectType, string propertyName)
        {
            // The span editors compare SourcePropertyChanged to "IsSymmetric" by exact text, so
            // the name passed here must match that case.
            return new IppTransactionContext(propertyName, objectType);
        }
    }
}
