/*
 * Handles one object per call, receiving an ISchDataObjectFilter, which itself extends this
 * interface.
 */
namespace Melnotro.Sch.DataModel.Interfaces {
    using RT_SchDataModel;

    public interface ISchDataObjectProcessor
    {
        void ProcessObject(ISchDataObject obj, ISchDataObjectFilter filter);
    }
}
