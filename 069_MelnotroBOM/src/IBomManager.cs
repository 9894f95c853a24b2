using System;
using System.Collections.Generic;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Options;
using Melnotro.BOM.Repository;
using Melnotro.BOM.Schema;
using Melnotro.BOM.Validation;
using System.Threading;
using System.Threading.Tasks;

namespace Melnotro.BOM
{
    /// <summary>Manager class that holds together all the parts.</summary>
    /// <remarks>It provides access to repository, catalog and options,
    /// and uses the ProjectParameterSource and ComponentPricingSource to construct a BOM model.
    /// The manager logic also takes the Options into account.
    /// </remarks>
    public interface IBomManager
    {

        // Access to lower level components
        /// <summary>Repository (schematic side, i.e. OwnerDocuments) component of this manager.</summary>
        IBomRepository Repository { get; }

        /// <summary>Catalog (supplier side, i.e. price features) component of this manager.</summary>
        IBomCatalog Catalog { get; }

        /// <summary>Schema (final BOM model, including physical variations) component of this manager.</summary>
        IBomSchema Schema { get; }

        /// <summary>Options that control the behavior of the manager.</summary>
        IBomManagerOptions Options { get; }

        /// <summary>Names of physical variants on this project.</summary>
        IEnumerable<string> Variants { get; }

        /// <summary>
        /// Currency codes offered by the catalog data.
        /// </summary>
        IEnumerable<string> AvailableCurrencies { get; }

        /// <summary>
        /// Allowed suppliers, with a membership test beside enumeration.
        /// </summary>
        IContainsCollection<string> AllowedSuppliers { get; }

        // Manipulation methods

        string DocumentFileName { get; set; }

        // Generate/update model
        /// <summary>Display file name of the PCB board document connected to this project.</summary>
        string PcbDocumentFileName { get; }

        /// <summary>Test if the schema is out of date and needs updating.</summary>
        bool UpdateRequired { get; }

        /// <summary>Update project model and rebuild the BOM representation or queue a deferred update.</summary>
        /// <param name="deferredUpdate">Defer the actual update until the last schematic document has been compiled.</param>
        /// <param name="updateSupplierData">Query new supplier data from the service provider.</param>
        void Update(bool deferredUpdate = false, bool updateSupplierData = true);

        /// <summary>Rebuild the BOM representation or queue a deferred update.</summary>
        /// <param name="deferredUpdate">Defer the actual update until the last schematic document has been compiled.</param>
        void UpdateSchema(bool deferredUpdate = false);

        /// <summary>Check if there are any issues to indicate to the user.</summary>
        bool IssuesAvailable();

        /// <summary>Get all issues related to the project.</summary>
        IBomIssueSet GetIssues();

        // Catalog interface
        /// <summary>Update supplier data in all catalog items.</summary>
        /// <param name="fullUpdate">Re-query all items or just ones that appear to be unknown.</param>
        /// <returns>Result with the success (or failure) status of the operation, and any accumulated errors from individual queries. Check the Success property and the Errors collection.</returns>
        IAggregateResult UpdateSupplierData(bool fullUpdate = true);
        /// <summary>
        /// The async forms return an update result, so callers can also tell whether any items
        /// changed.
        /// </summary>
        Task<IAggregateUpdateResult> UpdateSupplierDataAsync(bool fullUpdate = true);
        Task<IAggregateUpdateResult> UpdateSupplierDataAsync(CancellationToken cancellationToken, bool fullUpdate = true);

        // Schema interface

        /// <summary>Notifies changes in the schema.</summary>
        event EventHandler SchemaChanged;

        /// <summary>Export the schema into a file using given exporter and encoding.</summary>
        /// <param name="exporterName">Name of the exporter as registered in ExporterRegistry.</param>
        /// <param name="fileName">File to save the export result to.</param>
        /// <param name="encoding">Text encoding to use, or null for default.</param>
        void Export(string exporterName, string fileName, System.Text.Encoding encoding = null);
    }
}
