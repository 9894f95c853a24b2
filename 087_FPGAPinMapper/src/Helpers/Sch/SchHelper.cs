/*
 * Reaches the schematic server and uses it to look up schematic objects by handle, create objects,
 * list implementations and their data file links, and bracket work in pre/post process calls.
 * Process control is fetched once and cached, and nested PreProcess/PostProcess pairs are counted
 * so that only the outermost pair reaches it.
 */
using System.Collections.Generic;
using System.Threading;
using Melnotro.Edp.Classes.Utils;
using FPGA.PinMapper.Infrastructure;
using RT_ClientServerInterface;
using Rt_Schematic;
using Rt_UnifiedDataModel;

namespace FPGA.PinMapper.Helpers.Sch
{
    internal static class SchHelper
    {
        private const string SchServerName = "SCH";

        //--------------------------------------------------------------------
        #region server

        private static IServerModule GetServerModule()
        {
            // Passes true along with the server name to DxpHelper.GetServerModule.
            return DxpHelper.GetServerModule(SchServerName, true);
        }

        /// <summary>
        /// Null when the module is missing or does not expose the schematic server interface.
        /// </summary>
        internal static ISch_ServerInterface GetServer()
        {
            return GetServerModule() as ISch_ServerInterface;
        }

        private static void StartServer()
        {
            DxpHelper.StartServer(SchServerName);
        }

        #endregion

        //--------------------------------------------------------------------
        #region process control

        private static IProcessControl processControl;

        /// <summary>
        /// Cached on first success; while the module cannot be obtained the field stays null and
        /// the lookup is retried on the next access.
        /// </summary>
        private static IProcessControl ProcessControl
        {
            get
            {
                if (processControl == null)
                {
                    IServerModule serverModule = GetServerModule();
                    processControl = serverModule == null ? null : serverModule.GetProcessControl();
                }

                return processControl;
            }
        }

        /// <summary>
        /// Nesting depth of PreProcess calls, changed with Interlocked.
        /// </summary>
        static int inProcess;

        /// <summary>
        /// Only the call that raises the depth from 0 to 1 calls PreProcess on the process control,
        /// and only the one that lowers it back to 0 calls PostProcess, so Pre, Pre, Post, Post
        /// reaches it once each.
        /// </summary>
        internal static void PreProcess()
        {
            if (Interlocked.Increment(ref inProcess) == 1)
                if (ProcessControl != null)
                    ProcessControl.PreProcess(null, null);
        }

        internal static void PostProcess()
        {
            if (Interlocked.Decrement(ref inProcess) == 0)
                if (ProcessControl != null)
                    ProcessControl.PostProcess(null, null);
        }

        #endregion

        //--------------------------------------------------------------------
        #region dataModel

        internal static T GetSchObject<T>(this IUnifiedDataModel dataModel, string sch_handle)
            where T : class
        {
            // The handle is resolved through SupportsInterface and cast with as, so a handle for
            // an object of another type yields null rather than an exception.
            object result;
            dataModel.SupportsInterface(sch_handle, out result);
            return result as T;
        }

        #endregion

        //--------------------------------------------------------------------
        #region SCH_Component
        internal static ISch_Component GetSchComponent(this IUnifiedDataModel dataModel, RT_Workspace.IPart dm_part)
        {
            // Resolves the schematic component behind a workspace part from the part's schematic
            // handle.
            string sch_handle = dm_part.DM_SchHandle();
            return dataModel.GetSchObject<ISch_Component>(sch_handle);
        }
        #endregion

        //--------------------------------------------------------------------
        #region createObject

        internal static ISch_BasicContainer CreateObject(TObjectId objectId, TObjectCreationMode creationMode)
        {
            // Shows an error and returns null when the schematic server cannot be reached.
            ISch_ServerInterface server = GetServer();
            if (server == null)
            {
                Messages.FailedToGetSchServerError();
                return null;
            }

            return server.CreateObject(objectId, creationMode);
        }

        /// <summary>
        /// Returns the result of AddRcwRef for the factory object, and the using block hands the
        /// factory's reference to a ComObjectReleaser that is disposed on return.
        /// </summary>
        internal static ISch_BasicContainer CreateObject(this ISch_ServerInterface server, TObjectId objectId,
                                                         TObjectCreationMode creationMode)
        {
            ISch_BasicContainer sch_object = server.SchObjectFactory(objectId, creationMode);
            using (ComObjectReleaser releaser = new ComObjectReleaser(sch_object))
            {
                return server.GetWrapper(sch_object);
            }
        }

        private static T GetWrapper<T>(this ISch_ServerInterface server, T sch_object)
            where T : ISch_BasicContainer
        {
            return ComObjectReleaser.AddRcwRef(sch_object);
        }
        #endregion

        //--------------------------------------------------------------------
        #region Implementation

        private static IEnumerable<ISch_Implementation> GetImplementations(this ISch_Component sch_component,
            System.Func<ISch_Implementation, bool> predicate = null)
        {
            // Walks only the component's direct children of implementation type and yields those
            // the predicate accepts, or all of them when it is null.
            IEnumerable<ISch_BasicContainer> en = sch_component.GetItems(TIterationDepth.eIterateFirstLevel,
                                                            TObjectId.eImplementation);
            foreach (ISch_BasicContainer container in en)
            {
                ISch_Implementation impl = (ISch_Implementation)container;
                
                if (predicate == null || predicate(impl))
                    yield return impl;
            }
        }

        /// <summary>
        /// A null model type name returns every implementation; otherwise model types are compared
        /// ignoring case.
        /// </summary>
        internal static IEnumerable<ISch_Implementation> GetImplementations(this ISch_Component sch_component, string modelTypeName = null)
        {
            return sch_component.GetImplementations(i => modelTypeName == null ||
                                                         modelTypeName.SameText(i.GetState_ModelType()));
        }
        #endregion

        //--------------------------------------------------------------------
        #region DatafileLink

        internal static IEnumerable<ISch_ModelDatafileLink> GetDatafileLinks(this ISch_Implementation implementation)
        {
            // Lazily yields the implementation's data file links by index up to the count read at
            // the start.
            int count = implementation.GetState_DatafileLinkCount();
            for (int i = 0; i < count; i++)
                yield return implementation.GetState_SchDatafileLink(i);
        }
        #endregion
    }
}
