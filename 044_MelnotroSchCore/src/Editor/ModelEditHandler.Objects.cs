using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Core.Design;

namespace Melnotro.Sch.Core.Editor
{
    public partial class ModelEditHandler
    {
        /// <summary>The objects of the given type, each in its current (possibly changed) version.</summary>
        public IEnumerable<T> GetObjects<T>() where T : CoreObject =>
            dataProvider.GetCoreObjectsByType<T>().Select(obj => GetObject(obj.Id) as T ?? obj);

        public void DeleteObject(CoreObject obj) => DeleteObject(obj.Id);
    }
}
