// Namespaces that importers import but whose types they do not use; declared here so the imports resolve.
namespace MELMELIA.ExternalHardware { }
namespace MELMELIA.IO.CsvExtensions { }
