/*
 * Holds deferred actions tagged with the project version they belong to and an ActionId, and hands
 * out those at or below a given version once enabled. Every member locks syncObj. While the queue
 * is disabled, actions keep accumulating but Take and HasAny report nothing.
 */
namespace Melnotro.Sch.Compilation.Compiler
{
    using Melnotro.Sch.Core.Model;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class CompileNotifications
    {
        private readonly object syncObj = new object();

        // no need to synchronize - will be handled by syncObj
        private readonly List<Tuple<int, Action, ActionId>> actions = new List<Tuple<int, Action, ActionId>>();

        private bool enabled;

        public CompileNotifications(bool enabled)
        {
            this.enabled = enabled;
        }

        public void Enable()
        {
            lock (this.syncObj)
            {
                this.enabled = true;
            }
        }

        public void Add(Action action, int projectVersion, ActionId actionId)
        {
            lock (this.syncObj)
            {
                this.actions.Add(Tuple.Create(projectVersion, action, actionId));
            }
        }

        /// <summary>
        /// Replaces every queued action that has the same actionId with the new one. The nested Add
        /// re-enters the same lock, which Monitor allows.
        /// </summary>
        public void Update(Action action, int projectVersion, ActionId actionId)
        {
            lock (this.syncObj)
            {
                // remove all already
                for (var i = this.actions.Count - 1; i >= 0; i--)
                {
                    if (this.actions[i].Item3 == actionId)
                    {
                        this.actions.RemoveAt(i);
                    }
                }

                this.Add(action, projectVersion, actionId);
            }
        }

        public IEnumerable<Action> Take(int maxProjectVersion)
        {
            lock (this.syncObj)
            {
                // When disabled or empty, nothing is returned and nothing is removed, so queued
                // actions survive until Enable.
                if (!this.enabled || this.actions.Count == 0)
                {
                    return Enumerable.Empty<Action>();
                }

                var result = new List<Action>();
                // Iterates backwards so RemoveAt does not shift unvisited items; Reverse then
                // restores insertion order. Example: versions [2, 5, 3] with Take(3) return the
                // actions for 2 and 3 in that order and leave 5 queued.
                for (var i = this.actions.Count - 1; i >= 0; i--)
                {
                    if (this.actions[i].Item1 <= maxProjectVersion)
                    {
                        result.Add(this.actions[i].Item2);
                        this.actions.RemoveAt(i);
                    }
                }

                result.Reverse();
                return result;
            }
        }

        public bool HasAny(int maxProjectVersion)
        {
            lock (this.syncObj)
            {
                return this.enabled && this.actions.Any(a => a.Item1 <= maxProjectVersion);
            }
        }
    }
}
