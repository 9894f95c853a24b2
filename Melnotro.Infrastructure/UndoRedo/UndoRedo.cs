using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Extensions;

namespace Melnotro.Infrastructure.Extensions
{
    /// <summary>An object whose (view) state is kept with undo steps and restored on undo and redo.</summary>
    public interface IStateManager
    {
        object GetState();
        void RestoreState(object state);
    }
}

namespace Melnotro.Infrastructure.UndoRedo
{
    /// <summary>A change that can be undone and redone.</summary>
    public interface IUndoUnit
    {
        void Undo();
        void Redo();
    }

    /// <summary>One undo step: the units recorded while its scope was open, and the states around them.</summary>
    public class UndoFrame
    {
        internal UndoFrame(string name)
        {
            Name = name;
        }

        public string Name { get; }
        internal List<IUndoUnit> Units { get; } = new List<IUndoUnit>();
        internal Dictionary<IStateManager, object> StatesBefore { get; } = new Dictionary<IStateManager, object>();
        internal Dictionary<IStateManager, object> StatesAfter { get; } = new Dictionary<IStateManager, object>();
        public bool IsEmpty => Units.Count == 0;
    }

    public interface IUndoScope : IDisposable
    {
        void Complete();
    }

    /// <summary>Records undo steps: changes made while an undo scope is open form one step.</summary>
    public interface IUndoRecorder
    {
        UndoFrame LastFrame { get; }
        IUndoScope BeginScope(string actionName);
        /// <summary>Opens a scope whose changes are added to an existing step.</summary>
        IUndoScope AppendScope(UndoFrame frame);
        void RegisterStateManager(IStateManager stateManager);
        void UnregisterStateManager(IStateManager stateManager);
    }

    public interface IUndoRedoManager
    {
        bool CanUndo { get; }
        bool CanRedo { get; }
        string UndoActionName { get; }
        string RedoActionName { get; }
        void Undo();
        void Redo();
        void Clear();
    }

    /// <summary>
    /// The undo steps of one container (document): both the recorder and the manager made in a
    /// container use it.
    /// </summary>
    public sealed class UndoHistory
    {
        internal List<UndoFrame> UndoStack { get; } = new List<UndoFrame>();
        internal List<UndoFrame> RedoStack { get; } = new List<UndoFrame>();
        internal List<IStateManager> StateManagers { get; } = new List<IStateManager>();

        internal static UndoHistory Of(IDIContainer container)
        {
            if (container == null)
                return new UndoHistory();
            lock (container)
            {
                var history = container.IsRegistered<UndoHistory>() ? container.Resolve<UndoHistory>() : null;
                if (history == null)
                {
                    history = new UndoHistory();
                    container.Configure(config => config.RegisterInstance(history, LifetimePolicy.External));
                }
                return history;
            }
        }

        internal Dictionary<IStateManager, object> CaptureStates() => StateManagers.ToDictionary(m => m, m => m.GetState());

        internal static void RestoreStates(Dictionary<IStateManager, object> states)
        {
            foreach (var pair in states)
                pair.Key.RestoreState(pair.Value);
        }
    }

    /// <summary>
    /// The undo scopes open on the thread. Data sources add the changes of each committed
    /// transaction to the innermost open scope, unless recording is suppressed.
    /// </summary>
    public static class UndoContext
    {
        [ThreadStatic] private static List<UndoFrame> openFrames;
        [ThreadStatic] private static int suppressed;

        private static List<UndoFrame> OpenFrames => openFrames ?? (openFrames = new List<UndoFrame>());

        public static bool IsRecording => suppressed == 0 && OpenFrames.Count > 0;

        /// <summary>Adds a unit to the open undo step; false when none is being recorded.</summary>
        public static bool Record(IUndoUnit unit)
        {
            if (!IsRecording)
                return false;
            OpenFrames[OpenFrames.Count - 1].Units.Add(unit);
            return true;
        }

        internal static void Push(UndoFrame frame) => OpenFrames.Add(frame);
        internal static void Pop(UndoFrame frame) => OpenFrames.Remove(frame);
        internal static void Suppress() => suppressed++;
        internal static void Resume() => suppressed--;
    }

    public class UndoRecorder : IUndoRecorder
    {
        private readonly UndoHistory history;

        public UndoRecorder(IDIContainer container)
        {
            history = UndoHistory.Of(container);
        }

        public UndoFrame LastFrame => history.UndoStack.LastOrDefault();

        public IUndoScope BeginScope(string actionName) => new Scope(history, new UndoFrame(actionName), false);

        public IUndoScope AppendScope(UndoFrame frame) => new Scope(history, frame ?? throw new ArgumentNullException(nameof(frame)), true);

        public void RegisterStateManager(IStateManager stateManager)
        {
            if (!history.StateManagers.Contains(stateManager))
                history.StateManagers.Add(stateManager);
        }

        public void UnregisterStateManager(IStateManager stateManager) => history.StateManagers.Remove(stateManager);

        private sealed class Scope : IUndoScope
        {
            private readonly UndoHistory history;
            private readonly UndoFrame frame;
            private readonly bool append;
            private readonly int unitsBefore;
            private bool completed;
            private bool disposed;

            public Scope(UndoHistory history, UndoFrame frame, bool append)
            {
                this.history = history;
                this.frame = frame;
                this.append = append;
                unitsBefore = frame.Units.Count;
                if (!append)
                {
                    foreach (var pair in history.CaptureStates())
                        frame.StatesBefore[pair.Key] = pair.Value;
                }
                UndoContext.Push(frame);
            }

            public void Complete() => completed = true;

            public void Dispose()
            {
                if (disposed)
                    return;
                disposed = true;
                UndoContext.Pop(frame);
                if (!completed)
                {
                    // The changes of an incomplete scope were rolled back by their transactions,
                    // so the step keeps only what it had before.
                    frame.Units.RemoveRange(unitsBefore, frame.Units.Count - unitsBefore);
                    return;
                }
                foreach (var pair in history.CaptureStates())
                    frame.StatesAfter[pair.Key] = pair.Value;
                if (!append && !frame.IsEmpty)
                {
                    history.UndoStack.Add(frame);
                    history.RedoStack.Clear();
                }
            }
        }
    }

    public class UndoRedoManager : IUndoRedoManager
    {
        private readonly UndoHistory history;

        public UndoRedoManager(IDIContainer container)
        {
            history = UndoHistory.Of(container);
        }

        public bool CanUndo => history.UndoStack.Count > 0;
        public bool CanRedo => history.RedoStack.Count > 0;
        public string UndoActionName => history.UndoStack.LastOrDefault()?.Name;
        public string RedoActionName => history.RedoStack.LastOrDefault()?.Name;

        /// <summary>Undoes the last step: its units newest first, then restores the states from before it.</summary>
        public void Undo()
        {
            if (!CanUndo)
                return;
            var frame = history.UndoStack.Last();
            history.UndoStack.RemoveAt(history.UndoStack.Count - 1);
            UndoContext.Suppress();
            try
            {
                for (int i = frame.Units.Count - 1; i >= 0; i--)
                    frame.Units[i].Undo();
            }
            finally
            {
                UndoContext.Resume();
            }
            history.RedoStack.Add(frame);
            UndoHistory.RestoreStates(frame.StatesBefore);
        }

        public void Redo()
        {
            if (!CanRedo)
                return;
            var frame = history.RedoStack.Last();
            history.RedoStack.RemoveAt(history.RedoStack.Count - 1);
            UndoContext.Suppress();
            try
            {
                foreach (var unit in frame.Units)
                    unit.Redo();
            }
            finally
            {
                UndoContext.Resume();
            }
            history.UndoStack.Add(frame);
            UndoHistory.RestoreStates(frame.StatesAfter);
        }

        public void Clear()
        {
            history.UndoStack.Clear();
            history.RedoStack.Clear();
        }
    }

    /// <summary>Changes made while this scope is open are not recorded for undo.</summary>
    public sealed class SuppressUndoTransactionScope : IDisposable
    {
        private bool disposed;

        public SuppressUndoTransactionScope()
        {
            UndoContext.Suppress();
        }

        public bool IsCompleted { get; private set; }

        public void Complete() => IsCompleted = true;

        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            UndoContext.Resume();
        }
    }
}
