using System.Linq;
using Melnotro.Sch.DataModel;
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using rt_basic;
using SCHInterfaces;

namespace Melnotro.Sch.Core.Interactive
{
    public partial class GraphicallyEditObjectCmd
    {
        /// <summary>
        /// The user picks an object on the sheet, of the kinds the edited object can be cloned
        /// from; its properties are copied onto the edited object, which keeps its own place.
        /// </summary>
        protected virtual void Handle_CopyFromObject()
        {
            if (ObjectHandle == null)
            {
                return;
            }

            TLocation location = LastCursorLocation;
            if (!SchDataModel.Instance.Helper.Document_ChooseLocationInteractively(ref location, "Choose the object to copy from"))
            {
                return;
            }

            var iterator = new SchIterator(SchDocument.GetSchDataContainer(), 0, GetPossibleObjectsToCloneFrom(ObjectHandle));
            iterator.AddFilter_Area(location.X, location.Y, location.X, location.Y);
            var source = iterator.GetObjects<IGraphicalObject>().FirstOrDefault(o => o != ObjectHandle);
            if (source == null)
            {
                return;
            }

            TLocation place = ObjectHandle.GetState_Location();
            source.I_CopyTo_KeepOriginal(ObjectHandle);
            ObjectHandle.SetState_Location(place);
            UpdateCursorFromObject();
        }
    }
}
