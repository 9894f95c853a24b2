/*
 * Finds a path between two keys by depth-first search over a graph whose edges are fetched lazily
 * from a function the caller supplies. Nodes are created on demand for each key and cached, and
 * each node asks that function for its neighbours only the first time they are needed. FindRoute
 * resets the shared visited set, can pre-mark keys to avoid, and returns the keys from start to
 * end, or an empty list when no path exists. The path is the first one depth-first order reaches,
 * not necessarily the shortest.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.NetClasses
{
    internal class CircuitGraph<T>
    {
        private readonly Dictionary<T, GraphNode> m_nodes = new Dictionary<T, GraphNode>();
        private readonly Func<T, IEnumerable<T>> m_getConnectedNodes;
        /// <summary>
        /// Shared by FindRoute and the recursive FindRouteCore; each FindRoute call replaces it, so
        /// one instance runs one search at a time.
        /// </summary>
        private HashSet<GraphNode> m_visitedNodes;

        public CircuitGraph(Func<T, IEnumerable<T>> getConnectedNodes)
        {
            m_getConnectedNodes = getConnectedNodes;
        }

        private GraphNode GetNode(T key)
        {
            if (!m_nodes.ContainsKey(key)) m_nodes.Add(key, new GraphNode(key, this));
            return m_nodes[key];
        }

        public List<T> FindRoute(T start, T end, IEnumerable<T> visited = null)
        {
            m_visitedNodes = new HashSet<GraphNode>();
            if (visited != null) foreach (T p in visited) m_visitedNodes.Add(GetNode(p));
            // FindRouteCore builds the path end-first, because each level appends its own node
            // after the recursive result; e.g. A->B->C comes back as [C,B,A] and is returned as
            // [A,B,C].
            return FindRouteCore(GetNode(start), GetNode(end)).AsEnumerable().Reverse().Select(n => n.Key).ToList();
        }

        private List<GraphNode> FindRouteCore(GraphNode start, GraphNode end)
        {
            // Reached before the visited check, so equal start and end keys give a one-key route
            // even when that key was passed in visited.
            if (start == end) return new List<GraphNode>() {start};

            m_visitedNodes.Add(start);
            foreach (GraphNode p in start.ConnectedNodes.Where(p => !m_visitedNodes.Contains(p)))
            {
                // Shortcut when the neighbour is the target: [end, start] is returned without
                // recursing.
                if (p == end) return new List<GraphNode>() {end, start};
                List<GraphNode> ret = FindRouteCore(p, end);
                // An empty result means that branch failed; its nodes stay in the visited set, so
                // they are not explored again during this search.
                if (ret.Any())
                {
                    ret.Add(start);
                    return ret;
                }
            }

            return new List<GraphNode>();
        }

        private class GraphNode
        {
            private readonly T m_key;

            private readonly CircuitGraph<T> m_parent;

            private List<GraphNode> m_connectedNodes;

            public GraphNode(T key, CircuitGraph<T> parent)
            {
                m_key = key;
                m_parent = parent;
            }

            public T Key => m_key;

            public IEnumerable<GraphNode> ConnectedNodes
            {
                get
                {
                    // Neighbour keys are fetched once and mapped through GetNode, so a key always
                    // resolves to the same cached node object, and the reference comparisons in
                    // FindRouteCore hold.
                    if (m_connectedNodes == null) m_connectedNodes = m_parent.m_getConnectedNodes(m_key).Select(p => m_parent.GetNode(p)).ToList();

                    return m_connectedNodes;
                }
            }

            public override string ToString()
            {
                return m_key.ToString();
            }
        }
    }
}
