/*
 * Abstract base for serialized page and item records that gives each one a numeric Id. The
 * protected FillToObject hook does nothing unless it is overridden.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    [JsonObject(MemberSerialization.OptOut)]
    public abstract class BaseObjectData
    {
        public int Id { get; set; }
        protected virtual void FillToObject(DrawingObject obj)
        {
        }
    }
}
