/*
 * Exposes analyser pins as a list model and converts or discards all of them.
 */
using MELMELIA.Controls.Lists.Model;

namespace MELMELIA.AppsCommon.BusinessLayer.Controllers
{
    public interface IConvertAnalyserPinsController
    {
        IListViewModel GetSetOfAnalyserPins();
        void ConvertAll();

        void DiscardAll();
    }
}
