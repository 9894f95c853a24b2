/*
 * Declares a memberless Consts class in the PadViaLibraryDragDrop namespace.
 */
using Basic;
using GeometryWithFiltering;
using PCBDataModel.Interfaces.PrimitiveObject;

namespace PadViaLibraryDragDrop
{
    public class Consts
    {
    }
}
