using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MELMELIA.LayoutViewer.Controllers;
using MELMELIA.ProjectClasses;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>Implemented by Selector.</summary>
    internal interface ISelector
    {
        void AddToSelection(IEnumerable<NetRef> nets, bool displayComponents);
        void ClearSelection(string boardName);
        void Deselect(IEnumerable<PinRef> pins);
        void ResetColorSettings(string boardName, bool clearHighlights);
        void Select(IEnumerable<PinRef> pins);
        Task SetPinColoursAsync(string boardName, IEnumerable<NetClasses.NCPin> ncPins, System.Drawing.Color colour, bool highlight, DFTView view);
        Task SetNetColourAsync(string boardName, IEnumerable<NetRef> nets, System.Drawing.Color colour, bool displayComponents, bool activateLayers, bool highlight);
        void SetComponentColours(string boardName, string layer, System.Drawing.Color colour);
    }
}
