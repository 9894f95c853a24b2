/*
 * Gathers the names of nets to recolor, then applies one color to all of them in the project.
 * AddNet follows a net's connection link to each of its occurrences in the project and adds the
 * global net behind each one. For each global net added for the first time, it also adds that
 * net's local nets and their sub-wire nets. visitedNets stops any net id from being processed
 * twice. netNames ignores case, so each name differing only in case is set once. State builds up
 * across AddNet calls until Reset; SetColor reads it but does not clear it.
 */
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.Compilation.Adapters;
using Melnotro.Sch.Compilation.Compiler;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Sch.SignalCreator.Model;
using DMObjectInteraction.Interfaces;
using RT_Workspace;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Sch.Compilation.AdaptersUtils
{
    public class NetColorUtils
    {
        private readonly ProjectAdapter projectAdapter;
        private readonly HashSet<string> netNames;
        private readonly HashSet<Layer3Id> visitedNets;

        public NetColorUtils(ProjectAdapter projectAdapter)
        {
            this.projectAdapter = projectAdapter;
            this.netNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            this.visitedNets = new HashSet<Layer3Id>();
        }

        /// <summary>
        /// A net whose signal has no ConnectionLink object is ignored entirely. If the link has no
        /// occurrence equal to this signal object (ignoring hierarchy), only the net itself is
        /// added.
        /// </summary>
        public void AddNet(NetAdapter netAdapter)
        {
            if (netAdapter == null)
                return;

            ObjectInfo signalObject = netAdapter.Signal.Objects.FirstOrDefault(o => o.Value is ConnectionLink);
            if (signalObject?.Value is ConnectionLink connectionLink)
            {
                List<ObjectInfo> connectionLinkOccurrences = projectAdapter.GetConnectionLinkOccurrences(connectionLink.Id)
                    .Where(o => o.EqualsWithoutHierarchy(signalObject))
                    .ToList();

                if (connectionLinkOccurrences.Count != 0)
                {
                    connectionLinkOccurrences.ForEach(connectionLinkOccurrence =>
                    {
                        GlobalSignalInfo globalSignal = connectionLinkOccurrence.GlobalSignal;
                        // A missing global signal is looked up as Layer3Id.Empty, and a null
                        // result is skipped.
                        NetAdapter linkedNet = projectAdapter.GetNetAdapter(globalSignal?.Id ?? Layer3Id.Empty);
                        // Local nets are expanded only when AddNetToColor returns true, so a
                        // global net reached again through another occurrence is not walked again.
                        if (linkedNet != null && AddNetToColor(linkedNet))
                        {
                            if (projectAdapter.TryGetLocalNets(linkedNet.Id, out List<NetAdapter> localNets))
                            {
                                foreach (NetAdapter localNet in localNets)
                                {
                                    ProcessLocalNet(localNet);
                                }
                            }
                        }
                    });
                }
                else
                {
                    AddNetToColor(netAdapter);
                }
            }
        }

        /// <summary>
        /// Returns without touching the project when no names were collected. The suspension guard
        /// is disposed by the using declaration even on the early return for a null project. The
        /// update bracket sits in try/finally, so Project_EndUpdate runs even if setting a color
        /// throws.
        /// </summary>
        public void SetColor(uint color)
        {
            if (netNames.Count == 0)
                return;

            IDMObjectHelper dmObjectHelper = SchCompilator.Instance?.GetIDMObjectHelper() as IDMObjectHelper;
            using var disposeGuard = new ContinuousCompilationSuspendGuard(projectAdapter.ProjectData.ProjectFilePath);
            IProject project = projectAdapter.ProjectData.Owner.OriginalProject;
            if (project == null)
                return;

            dmObjectHelper?.Project_BeginUpdate(project);
            try
            {
                foreach (string netName in netNames)
                {
                    project.DM_SetNetColorByName(netName, color);
                }
            }
            finally
            {
                dmObjectHelper?.Project_EndUpdate(project);
            }
        }

        public void Reset()
        {
            netNames.Clear();
            visitedNets.Clear();
        }

        private void ProcessLocalNet(NetAdapter localNetAdapter)
        {
            AddNetToColor(localNetAdapter);
            int subWireCount = localNetAdapter.DM_SubWireCount();
            for (int i = 0; i < subWireCount; i++)
            {
                if (localNetAdapter.DM_SubWires(i) is NetAdapter subWireNetAdapter)
                {
                    AddNetToColor(subWireNetAdapter);
                }
            }
        }

        /// <summary>
        /// Returns true only the first time a net id is seen. Only then are that net's names added.
        /// </summary>
        private bool AddNetToColor(NetAdapter netAdapter)
        {
            if (visitedNets.Add(netAdapter.Id))
            {
                netNames.AddRange(GetNetNamesToSetNetColor(netAdapter));
                return true;
            }
            return false;
        }

        private IEnumerable<string> GetNetNamesToSetNetColor(NetAdapter netAdapter)
        {
            SignalFullNameInfo fullNameInfo = netAdapter.Signal.FullNameInfo;
            if (fullNameInfo.HasAutogeneratedFullName)
            {
                yield return netAdapter.DM_FullNetName();
                yield break;
            }

            yield return netAdapter.DM_FullNetName();
            if (fullNameInfo.ChannelDesignatorKeywords.HasValue || fullNameInfo.SheetNumber.Length > 0)
            {
                yield return fullNameInfo.Name;
            }
        }
    }
}
