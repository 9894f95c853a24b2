/*
 * Picks a model builder for a document view and runs it. Only views that implement
 * ISCH_GraphicalViewInterface get a PinMapperModelBuilder, which also receives the parameters
 * StringBuilder. Any other view yields null.
 */
using System.Text;
using FPGA.PinMapper.Model;
using FPGA.PinMapper.ModelBuilder.Sch;
using RT_ClientServerInterface;
using SCHInterfaces;

namespace FPGA.PinMapper.ModelBuilder
{
    internal static class PinMapperModelFactory
    {
        private static PinMapperModelBuilderBase GetModelBuilder(IServerDocumentView serverDocumentView, StringBuilder parameters)
        {
            ISCH_GraphicalViewInterface schGraphicalViewInterface = serverDocumentView as ISCH_GraphicalViewInterface;
            return (schGraphicalViewInterface != null) 
                ? new PinMapperModelBuilder(schGraphicalViewInterface, parameters) as PinMapperModelBuilderBase 
                : null;
        }

        internal static PinMapperModel BuildModel(IServerDocumentView serverDocumentView, StringBuilder parameters)
        {
            // The null-conditional call turns an unsupported view into a null model instead of a
            // NullReferenceException.
            return GetModelBuilder(serverDocumentView, parameters)?.BuildModel();
        }
    }
}
