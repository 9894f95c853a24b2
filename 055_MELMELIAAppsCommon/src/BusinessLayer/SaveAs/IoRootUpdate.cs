/*
 * Repoints a tree of IO roots at their copy destinations and restores them on Undo. The
 * constructor mirrors the project model's submodel tree and captures each root's original Io
 * before anything changes. Update sets a root's context before its children, so a child without
 * its own destination inherits its parent's new context.
 */
using System.Collections.Generic;
using MELMELIA.Collections;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;
using System.Linq;
using System.IO;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
	internal class IoRootUpdate : IUndoable
	{
		private readonly IIoRoot m_ioRoot;
		private readonly IReadOnlyDictionary<IIoRoot, string> m_destinationProvider;
		private readonly IIoRoot m_parent;
		private readonly IIoContext m_originalIo;
		private readonly IReadOnlyList<IoRootUpdate> m_submodelUpdates;

		public static IUndoable Update(ProjectFileModel fileModel, IReadOnlyDictionary<IIoRoot, string> destinationProvider)
		{
			var retVal = new IoRootUpdate(fileModel, destinationProvider);
			retVal.Update();
			return retVal;
		}

		private IoRootUpdate(ProjectFileModel fileModel, IReadOnlyDictionary<IIoRoot, string> destinationProvider, IIoRoot parent = null)
		{
			m_ioRoot = fileModel.IoRoot;
			m_destinationProvider = destinationProvider;
			m_parent = parent;
			m_originalIo = m_ioRoot.Io;
			// The whole tree is built eagerly here, so each original Io is captured before any
			// Update runs.
			m_submodelUpdates = fileModel.SubModels.Select(x => new IoRootUpdate(x, destinationProvider, m_ioRoot)).ToList().AsReadOnly();
		}

		private void Update()
		{
			m_ioRoot.Io = GetNewIoContext();
			// Children run after the parent is set, so their m_parent.Io already returns the new
			// context.
			m_submodelUpdates.ForEach(x => x.Update());
		}

		private IIoContext GetNewIoContext()
		{
			// A missing or invalid destination inherits the parent's current context.
			if (m_destinationProvider.TryGetValue(m_ioRoot, out var destination) && PathUtils.IsPathValid(destination))
			{
				return GetNewIoContext(destination);
			}
			else
			{
				return m_parent.Io;
			}
		}

		private IIoContext GetNewIoContext(string destination)
		{
			// The parent context is asked first for a context at the destination; without a parent
			// or result, a base context on the destination's folder is used, e.g. C:\out\p\m.x
			// gives C:\out\p.
			var retVal = m_parent?.Io?.GetIoContext(destination);
			if (retVal == null)
			{
				retVal = new BaseIoContext(Path.GetDirectoryName(destination));
			}

			return retVal;
		}

		/// <summary>
		/// Each node restores the value it captured at construction, then its children do.
		/// </summary>
		public void Undo()
		{
			m_ioRoot.Io = m_originalIo;
			m_submodelUpdates.ForEach(x => x.Undo());
		}
	}
}
