using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Melnotro.BOM.Schema;

namespace Melnotro.BOM.Proxy
{
    /// <summary>
    /// Proxy object for bom manager provided externally.
    /// </summary>
    public class ProxyBomManager : IProxyBomManager
    {
        /// <summary>
        /// Failures of these types, raised from supplier data updates, are passed to ThrowOrIgnore
        /// as types to ignore.
        /// </summary>
        private static readonly Type[] ExceptionsToIgnoreOnUpdate =
        {
            typeof(BomServerException),
            typeof(DisabledNetworkActivityException),
            typeof(NoSuppliersInstalledException),
            typeof(SupplyChainException)
        };

        /// <summary>
        /// Maps the host-visible enum onto framework encodings; a value missing here makes the
        /// lookup in ExportSchemaEncoding throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<BomExportEncoding, Encoding> BomExportEncodingToEncoding = new Dictionary<BomExportEncoding, Encoding>
        {
            {BomExportEncoding.Default, Encoding.Default},
            {BomExportEncoding.ASCII, Encoding.ASCII},
            {BomExportEncoding.Unicode, Encoding.Unicode},
            {BomExportEncoding.BigEndianUnicode, Encoding.BigEndianUnicode},
            {BomExportEncoding.UTF7, Encoding.UTF7},
            {BomExportEncoding.UTF8, Encoding.UTF8},
            {BomExportEncoding.UTF32, Encoding.UTF32},
        };

        private readonly IBomManager manager;

        /// <summary>
        /// Initializes with the specified values of Ibommanager
        /// </summary>
        /// <param name="manager">IBomManager object</param>
        public ProxyBomManager(IBomManager manager) => this.manager = manager;

        /// <summary>
        /// To Get the BomManagerOptions
        /// </summary>
        /// <returns>Details of bom manager options</returns>
        public IProxyBomManagerOptions GetOptions() => new ProxyBomManagerOptions(this.manager.Options);

        /// <summary>
        /// To Get the BomSchema
        /// </summary>
        /// <returns>Details of BomSchema</returns>
        public IProxyBomSchema GetSchema() => new ProxyBomSchema(this.manager.Schema);

        /// <summary>
        /// To update schema
        /// </summary>
        /// <param name="deferredUpdate">bool value of deferredUpdate</param>
        /// <param name="updateSupplierData">bool value of updatesupplierdata</param>
        public void Update(bool deferredUpdate, bool updateSupplierData) => this.manager.Update(deferredUpdate, updateSupplierData);

        /// <summary>
        /// To Update Schema
        /// </summary>
        /// <param name="deferredUpdate">bool value of deferredupdate</param>
        public void UpdateSchema(bool deferredUpdate) => this.manager.UpdateSchema(deferredUpdate);

        /// <summary>
        /// To Update Supplier Data
        /// </summary>
        public void UpdateSupplierData()
        {
            // The supplier update reports failure through its result rather than by throwing.
            var result = this.manager.UpdateSupplierData();
            if (!result.Success)
            {
                // Only the first error is considered; any later errors in the result are dropped.
                var error = result.Errors.FirstOrDefault();
                // With no errors listed, a failed result is passed over silently.
                error?.ThrowOrIgnore(ExceptionsToIgnoreOnUpdate);
            }
        }

        /// <summary>
        /// Exporting the Schema
        /// </summary>
        /// <param name="exporterName">name of exporter</param>
        /// <param name="fileName">name of the file</param>
        public void ExportSchema(string exporterName, string fileName) => this.manager.Export(exporterName, fileName);

        /// <summary>
        /// To Get the currency
        /// </summary>
        /// <returns>Available Currency strings</returns>
        public string GetAvailableCurrencies() => string.Join('|'.ToString(), this.manager.AvailableCurrencies);

        /// <summary>
        /// To Get the suppliers details
        /// </summary>
        /// <returns>Suppliers strings</returns>
        public string GetAllowedSuppliers() => string.Join('|'.ToString(), this.manager.AllowedSuppliers);

        /// <summary>
        /// Exporting the Schema with encoding
        /// </summary>
        /// <param name="exporterName">name of exporter</param>
        /// <param name="fileName">name of file</param>
        /// <param name="encoding">BomExportEncoding value</param>
        public void ExportSchemaEncoding(string exporterName, string fileName, BomExportEncoding encoding)
            => this.manager.Export(exporterName, fileName, BomExportEncodingToEncoding[encoding]);
    }
}
