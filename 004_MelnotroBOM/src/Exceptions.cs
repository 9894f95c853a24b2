namespace Melnotro.BOM
{
    /// <summary>The BOM server or a data server it needs failed.</summary>
    public class BomServerException : BomException
    {
        public BomServerException(string message) : base(message) { }
        public BomServerException(string message, System.Exception innerException) : base(message, innerException) { }
    }

    /// <summary>The supply chain (supplier data) service failed.</summary>
    public class SupplyChainException : BomException
    {
        public SupplyChainException(string message) : base(message) { }
        public SupplyChainException(string message, System.Exception innerException) : base(message, innerException) { }
    }

    /// <summary>A supplier part number was not found at its supplier.</summary>
    public class SupplierPartNotFoundException : SupplyChainException
    {
        public SupplierPartNotFoundException(string message) : base(message) { }
        public SupplierPartNotFoundException(string supplierName, string supplierPartNumber)
            : base($"Supplier part '{supplierPartNumber}' was not found at '{supplierName}'.") { }
    }

    /// <summary>The part catalog server reported a failure.</summary>
    public class PartCatalogException : SupplyChainException
    {
        public PartCatalogException(string message) : base(message) { }
    }

    /// <summary>A vault (Workspace) request failed.</summary>
    public class VaultException : BomServerException
    {
        public VaultException(string message) : base(message) { }
    }

    /// <summary>The server the items come from (a vault) is not available or not enabled.</summary>
    public class ItemSourceServerNotAvailableException : BomServerException
    {
        public ItemSourceServerNotAvailableException() : base("The item source server is not available.") { }
    }

    /// <summary>An item asked for is not on the server it is linked to.</summary>
    public class ItemNotFoundAtServerException : BomServerException
    {
        public ItemNotFoundAtServerException(string serverName) : base($"The item was not found at '{serverName}'.") { }
    }

    /// <summary>Network activity is disabled, so supplier data cannot be fetched.</summary>
    public class DisabledNetworkActivityException : BomException
    {
        public DisabledNetworkActivityException() : base("Network activity is disabled.") { }
        public DisabledNetworkActivityException(string message) : base(message) { }
    }

    /// <summary>No supplier is installed, so supplier data cannot be fetched.</summary>
    public class NoSuppliersInstalledException : BomException
    {
        public NoSuppliersInstalledException() : base("No suppliers are installed.") { }
        public NoSuppliersInstalledException(string message) : base(message) { }
    }
}
