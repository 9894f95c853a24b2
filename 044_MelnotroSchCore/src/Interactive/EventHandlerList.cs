/*
 * Keeps the interactive handlers of one graphical view, found by process launcher ID or by
 * keyboard shortcut. AddHandler looks up the active launcher for the document's kind to learn its
 * keys and description. Any existing entry with the same ID or the same key bindings is replaced.
 * Calls by key or by ID pick the most recently added match and report whether one was found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Melnotro.Sch.Base.Utils;
using DXP;
using rt_basic;
using TShiftState = rt_basic.TShiftState;
using RT_ClientServerInterface;
using SCHInterfaces;

namespace Melnotro.Sch.Core.Interactive
{
	public class EventHandlerList : IEventHandlersList
	{
		private const string InteractiveShortcuts = "Interactive shortcuts";

		private readonly List<IHandlerInfo> handlers = new List<IHandlerInfo>();

		private readonly ISCH_GraphicalViewInterface schView;

		private readonly IServerDocument serverDocument;

		public EventHandlerList(ISCH_GraphicalViewInterface schView)
		{
			this.schView = schView;
			serverDocument = schView.GetOwnerDocument();
		}

		public void AddHandler(string processLauncherId, System.Action<object> handler)
		{
			IGUIManager guiManager = GlobalVars.GUIManager;
			// If there is no GUI manager, or no active launcher for this ID and document kind, the
			// handler is silently not registered.
			IProcessLauncherInfo launcherInfo = guiManager?.GetActivePLByCommand(serverDocument.GetKind(), processLauncherId, string.Empty);
			if (launcherInfo == null)
			{
				return;
			}

			using (new ComWrapperExt<IProcessLauncherInfo>(launcherInfo, guiManager))
			{
				// HandlerInfo reads the launcher's description, keys and shortcut text while the
				// wrapper is still open.
				HandlerInfo info = new HandlerInfo(launcherInfo, processLauncherId, handler);
				AddHandler(info);
			}
		}

		public void AddHandler(string processLauncherId, System.Action handler)
		{
			AddHandler(processLauncherId, _ =>
			{
				handler();
				return;
			});
		}

		public bool CallHandlerByKey(int key, TShiftState shiftState, object handlerArg)
		{
			// LastOrDefault makes the latest registration win when several handlers accept the
			// same key.
			IHandlerInfo chosenOne = handlers.LastOrDefault(h => h.CanHandle(key, shiftState));
			chosenOne?.Invoke(handlerArg);

			return chosenOne != null;
		}

		public bool CallHandlerByPLID(string argProcessLauncherID, object handlerArg)
		{
			// IDs are matched case-insensitively here, while IsSameHandler compares them with ==.
			IHandlerInfo chosenOne = handlers.LastOrDefault(h => string.Equals(h.GetPLID(), argProcessLauncherID, StringComparison.OrdinalIgnoreCase));
			chosenOne?.Invoke(handlerArg);

			return chosenOne != null;
		}

		public void AddHandler(IHandlerInfo argHandlerInfo)
		{
			// Removal is judged by the new entry's IsSameHandler. An equal ID, or identical
			// primary and secondary key pairs, evicts the older entry.
			handlers.RemoveAll(argHandlerInfo.IsSameHandler);
			handlers.Add(argHandlerInfo);
		}

		public bool CallHandlerByKey(int argKey, TShiftState argShift)
		{
			return CallHandlerByKey(argKey, argShift, null);
		}

		public bool CallHandlerByPLID(string argProcessLauncherID)
		{
			return CallHandlerByPLID(argProcessLauncherID, null);
		}

		public string GetAllKeysHelp(bool argAddHeader)
		{
			StringBuilder stringBuilder = new StringBuilder();
			if (argAddHeader)
			{
				stringBuilder.Append(InteractiveShortcuts);
				stringBuilder.Append('=');
				stringBuilder.Append("\r\n");
			}

			foreach (IHandlerInfo handler in handlers)
			{
				stringBuilder.Append(handler.GetShortcutText());
				stringBuilder.Append('=');
				stringBuilder.Append(handler.GetDescription());
				stringBuilder.Append("\r\n");
			}

			if (handlers.Count > 0)
			{
				// Drops the final CRLF, so one handler with shortcut "F2" and description "Rename"
				// gives "F2=Rename". With a header but no handlers, the header keeps its line
				// break.
				stringBuilder.Length -= 2;
			}

			return stringBuilder.ToString();
		}

		public void Clear()
		{
			handlers.Clear();
		}

		public int GetCount()
		{
			return handlers.Count;
		}

		public IHandlerInfo Get(int argIndex)
		{
			// A bad index throws the List indexer's ArgumentOutOfRangeException.
			return handlers[argIndex];
		}
	}
}
