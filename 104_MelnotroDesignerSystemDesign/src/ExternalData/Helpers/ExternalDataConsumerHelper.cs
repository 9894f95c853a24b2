using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Designer.SystemDesign.ExternalData.Helpers
{
    /// <summary>Helper class that simplifies work with the Source model of external data consumers.</summary>
    internal static class ExternalDataConsumerHelper
    {
        /// <summary>Checks if source project is relative path and returns absolute if needed.</summary>
        /// <param name="consumer">The external data consumer.</param>
        /// <param name="basePath">Document path that will be used for relative path calculation</param>
        /// <returns>Absolute path to source.</returns>
        internal static string GetSourceAsAbsolutePath(this IExternalDataConsumer consumer, string basePath)
        {
            return PathHelper.GetAbsolutePath(basePath, consumer.Source.SourceProject);
        }

        /// <summary>Sets the source project of the consumer.</summary>
        /// <param name="consumer">The external data consumer.</param>
        /// <param name="value">Source project path.</param>
        internal static void SetSource(this IExternalDataConsumer consumer, string value)
        {
            consumer.Source.SourceProject = value;
        }

        /// <summary>
        /// Only modules and connections can be consumers, and only when they have a non-empty
        /// source project; everything else gives null.
        /// </summary>
        internal static IExternalDataConsumer AsExternalDataConsumer(this DrawingDocumentItem drawingDocumentItem)
        {
            IExternalDataConsumer externalDataConsumer = null;
            if (drawingDocumentItem is ModuleDocumentItem)
            {
                externalDataConsumer = ((ModuleDocumentItem)drawingDocumentItem).LogicalObject;
            }
            else if (drawingDocumentItem is ConnectionDocumentItem)
            {
                externalDataConsumer = ((ConnectionDocumentItem)drawingDocumentItem).GetLogicalConnection() as IExternalDataConsumer;
            }
            return (!string.IsNullOrEmpty(externalDataConsumer?.Source.SourceProject)) ? externalDataConsumer : null;
        }

        /// <summary>
        /// predicate, when given, further filters the consumers; evaluation is deferred.
        /// </summary>
        internal static IEnumerable<DrawingDocumentItem> GetExternalDataConsumers(
            this IEnumerable<DrawingDocumentItem> drawingDocumentItems,
            System.Func<IExternalDataConsumer, bool> predicate = null)
        {
            return drawingDocumentItems.Where(item =>
                {
                    var externalDataConsumer = item.AsExternalDataConsumer();
                    return externalDataConsumer != null &&
                        (predicate == null || predicate(externalDataConsumer));
                });
        }

        internal static IEnumerable<DrawingDocumentItem> GetExternalDataConsumers(
            this Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document.DrawingDocument drawingDocument,
            System.Func<IExternalDataConsumer, bool> predicate = null)
        {
            // Searches the items on every page of the document.
            return drawingDocument.Pages.SelectMany(page => page.Items)
                .GetExternalDataConsumers(predicate);
        }
    }
}
