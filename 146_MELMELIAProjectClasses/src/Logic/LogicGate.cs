/*
 * Describes one logic gate: a truth table key and the set of node names it connects. Resolve
 * checks the gate against the project's truth tables and records either a missing-table error or a
 * node-count error in its own error container. Observers are attached to both containers, and
 * Detach clears them. Key, Equals and GetHashCode all depend on the truth table key and the nodes,
 * so changing either one changes the gate's identity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.NetClasses;

namespace MELMELIA.ProjectClasses.Logic
{
    public class LogicGate : IHasKey, IErrorAndWarningObservable
    {
        public string TruthTableKey { get; private set; }
        public IEnumerable<string> Nodes => m_nodes;
        /// <summary>
        /// Set by AddNodes when nodes on other devices are flagged; AddNodes never resets it to
        /// false.
        /// </summary>
        public bool IsMultiDeviceLogic { get; internal set; }

        public LogicGate(string truthTableKey)
        {
            if (truthTableKey == null)
            {
                throw new ArgumentNullException();
            }
            TruthTableKey = truthTableKey;
        }

        public void AddNode(string node)
        {
            if (node == null)
            {
                throw new ArgumentNullException();
            }
            // A duplicate node throws here instead of being silently ignored by the HashSet.
            if (m_nodes.Contains(node))
            {
                throw new ArgumentException($"{node} is already in the collection");
            }
            m_nodes.Add(node);
        }

        public void AddNodes(IEnumerable<string> nodes, bool nodesOnOtherDevicesPresent = false)
        {
            if (nodes == null)
            {
                throw new ArgumentNullException();
            }
            // If a duplicate turns up partway through, the nodes before it stay added when the
            // exception is thrown.
            foreach (var node in nodes)
            {
                AddNode(node);
            }
            if (nodesOnOtherDevicesPresent)
            {
                IsMultiDeviceLogic = true;
            }
        }

        public void ClearNodes()
        {
            m_nodes.Clear();
        }

        public bool Resolved { get; private set; } = false;

        /// <summary>
        /// Both containers start empty; Resolve fills at most one of them, and Detach clears both.
        /// </summary>
        ErrorContainer m_truthTableNotFoundError = new ErrorContainer(null);
        ErrorContainer m_nodeMisMatchError = new ErrorContainer(null);

        public void Resolve(string logicDeviceTypeName, ReadOnlyStringKeyCollection<NCTruthTable> truthTables)
        {
            // Old errors are cleared first, so a problem that has been fixed disappears on the
            // next Resolve. Resolved is then set to true and drops back to false on either
            // failure.
            Detach();
            Resolved = true;

            if (!truthTables.TryGetValue(TruthTableKey, out NCTruthTable tt))
            {
                m_truthTableNotFoundError.Value = new Error(FormattableStringFactory.Create(
                    "A Logic gate on Logic Device Type {0} references truth table {1}. This truth table doesn't exist.", logicDeviceTypeName, TruthTableKey))
                { Screens = new[] { ScreenId.Logic } };
                Resolved = false;
            }
            else
            {
                // For example, a truth table with 3 pins and a gate with nodes A and B report "has
                // 2 nodes rather than 3".
                if (tt.Pins.Count != m_nodes.Count)
                {
                    m_nodeMisMatchError.Value = new Error(FormattableStringFactory.Create(
                        "A Logic gate on Logic Device Type {0} references truth table {1} but has {2} nodes rather than {3}", logicDeviceTypeName, TruthTableKey, m_nodes.Count, tt.Pins.Count))
                    { Screens = new[] { ScreenId.Logic } };
                    Resolved = false;
                }
            }
        }

        public void Detach()
        {
            m_nodeMisMatchError.Value = null;
            m_truthTableNotFoundError.Value = null;
            Resolved = false;
        }

        public void SetTruthTableKey(string key)
        {
            TruthTableKey = key;
        }

        public override bool Equals(object obj)
        {
            var gate = obj as LogicGate;
            if (gate == null)
            {
                return false;
            }

            if (TruthTableKey != gate.TruthTableKey)
            {
                return false;
            }

            // Nodes are compared in the HashSet's enumeration order, the same order Key uses.
            if (!m_nodes.SequenceEqual(gate.m_nodes))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return Key.GetHashCode();
        }

        /// <summary>
        /// For example, truth table "AND" with nodes A, B and Y, enumerated in that order, gives
        /// "AND.A,B,Y".
        /// </summary>
        public string Key => TruthTableKey + "." + String.Join(",", m_nodes.ToArray());

        HashSet<string> m_nodes = new HashSet<string>();

        /// <summary>
        /// The clone gets its own error containers holding the original's current errors, so
        /// resolving either one leaves the other's errors alone.
        /// </summary>
        public LogicGate Clone()
        {
            LogicGate clone = new LogicGate(TruthTableKey)
            {
                Resolved = Resolved,
                IsMultiDeviceLogic = IsMultiDeviceLogic,
                m_nodeMisMatchError = new ErrorContainer(m_nodeMisMatchError.Value),
                m_truthTableNotFoundError = new ErrorContainer(m_truthTableNotFoundError.Value),
            };
            clone.m_nodes.AddRange(m_nodes);
            return clone;
        }

        /// <summary>
        /// The first container is attached either way, but only the second container's Attach
        /// result is returned.
        /// </summary>
        public bool Attach(IErrorAndWarningObserver observer)
        {
            m_nodeMisMatchError.Attach(observer);
            return m_truthTableNotFoundError.Attach(observer);
        }
    }
}
