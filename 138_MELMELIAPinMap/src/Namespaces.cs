// Namespace imported by PinMapping.cs whose types it does not use.
namespace MELMELIA.Extensions.Collections { }
