/*
 * Lists the lifecycle states of a project, from unknown through open, loading and loaded to
 * closed.
 */
using Melnotro.Dxp.Interfaces;
using Melnotro.Edp.Interfaces;
using Melnotro.Sch.Data.Model;
using Melnotro.Sch.Compilation.Model;
using Melnotro.Sch.Interfaces;
using NLog;
using Melnotro.Core.Logging;
using Autofac;
using Melnotro.Sch.SignalCreator;
using Melnotro.Sch.Base.Interfaces;
using Melnotro.Dxp.Classes;
using Melnotro.Sch.Base.Components;
using Melnotro.Sch.DataModel.VariantManagement;

namespace Melnotro.Sch.Compilation.Compiler
{
    public enum ProjectState
    {
        /// <summary>
        /// As the first member, eUnknown has the value 0, so it is the default for any unassigned
        /// ProjectState field.
        /// </summary>
        eUnknown,
        eOpen,
        eLoading,
        eLoaded,
        eClosed
    }
}
