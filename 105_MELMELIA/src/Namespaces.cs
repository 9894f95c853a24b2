// A namespace that ViewDraw/IVdNet.cs imports but whose types it does not use (no part declares it).
namespace DesignerPluginsCommon { }
