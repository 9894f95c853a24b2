/*
 * Declares two room queries: a bool answer and a string id for the room's component class.
 */
using Melnotro.Dxp.Interfaces;
using Melnotro.Sch.Base;
using Melnotro.Sch.Base.Settings;
using Melnotro.Sch.Compilation.Model;
using Melnotro.Sch.Compilation.Strategies;
using Melnotro.Sch.Data.Model;
using Melnotro.Sch.DataModel.VariantManagement;
using Melnotro.Sch.Interfaces;
using Melnotro.Sch.Interfaces.Items;

namespace Melnotro.Sch.Compilation.Adapters.Extension
{
    public interface IRoomExt
    {
        bool HasComponentClass();
        /// <summary>
        /// Nothing in the interface requires HasComponentClass to be called first, so
        /// implementations decide what to return when there is no class.
        /// </summary>
        string GetComponentClassId();
    }
}
