// The previews call the host's servers through static helpers of the older host SDK; these join them to the
// host API interfaces (the helpers pass the calls to the servers' own members).
namespace RT_PCB
{
    public static class IPCB_ServerInterfaceHelper
    {
        public static IPCB_ComponentPainterView CreateComponentPainter(IPCB_ServerInterface server) => server?.CreateComponentPainter();

        public static IPCB_LayerStackupDocumentPainterView CreateLayerStackupPainter(IPCB_ServerInterface server) => server?.CreateLayerStackupPainter();

        /// <summary>Paints the library component into the painter: the PCB server module does the export.</summary>
        public static void PcbApi_Export_ToPainter(this IPCB_ServerInterface server, ref object painter, string libReference, string libraryPath)
        {
            ((PCBInterfaces.IPCBServerModule)server).PcbApi_Export_ToPainter(ref painter, libReference, libraryPath);
        }
    }
}

namespace Rt_Schematic
{
    public static class ISch_ServerInterfaceHelper
    {
        public static IComponentPainterView CreateComponentPainter(ISch_ServerInterface server) => server?.CreateComponentPainter();

        public static IDocumentPainterView CreateDocumentPainter(ISch_ServerInterface server) => server?.CreateDocumentPainter();

        public static ISch_Document GetSchDocumentByPath(ISch_ServerInterface server, string path) => server?.GetSchDocumentByPath(path);

        public static ISch_Component LoadComponentFromLibrary(ISch_ServerInterface server, string libReference, string libraryPath)
            => server?.LoadComponentFromLibrary(libReference, libraryPath);

        /// <summary>Frees a schematic object the server made (null is left alone).</summary>
        public static void DestroySchObject(this ISch_ServerInterface server, ref object schObject)
        {
            if (schObject is ISch_BasicContainer container)
            {
                server.DestroySchObject(ref container);
                schObject = container;
            }
        }
    }
}
