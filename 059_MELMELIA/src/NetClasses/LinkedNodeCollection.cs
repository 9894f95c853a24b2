/*
 * Records directed links between logic block nodes as a multimap kept in both directions: Add(a,
 * b) appends b to a's forward list and a to b's reverse list. Keys are the nodes with outgoing
 * links and Values the nodes with incoming links; a pair added twice is stored twice.
 */
using System.Collections.Generic;

namespace MELMELIA.NetClasses
{
	class LinkedNodeCollection
	{
		/// <summary>
		/// Forward map from each source node to its targets, in the order they were added.
		/// </summary>
		private Dictionary<ILogicBlockNode, List<ILogicBlockNode>> m_dict = new Dictionary<ILogicBlockNode, List<ILogicBlockNode>>();
		/// <summary>
		/// Reverse map from each target node to its sources.
		/// </summary>
		private Dictionary<ILogicBlockNode, List<ILogicBlockNode>> m_revdict = new Dictionary<ILogicBlockNode, List<ILogicBlockNode>>();

		public void Add(ILogicBlockNode node1, ILogicBlockNode node2)
		{
			List<ILogicBlockNode> nodes;
			if (!m_dict.TryGetValue(node1, out nodes))
			{
				nodes = new List<ILogicBlockNode>();
				nodes.Add(node2);
				m_dict.Add(node1, nodes);
			}
			else
			{
				nodes.Add(node2);
			}

			if (!m_revdict.TryGetValue(node2, out nodes))
			{
				nodes = new List<ILogicBlockNode>();
				nodes.Add(node1);
				m_revdict.Add(node2, nodes);
			}
			else
			{
				nodes.Add(node1);
			}
		}

		/// <summary>
		/// Counts distinct source nodes rather than links; after Add(a, b) and Add(a, c), CountKeys
		/// is 1 and CountValues is 2.
		/// </summary>
		public int Count
		{
			get
			{
				return CountKeys;
			}
		}

		public int CountKeys
		{
			get
			{
				return m_dict.Count;
			}
		}

		public int CountValues
		{
			get
			{
				return m_revdict.Count;
			}
		}

		public bool ContainsKey(ILogicBlockNode n)
		{
			return m_dict.ContainsKey(n);
		}

		public bool ContainsValue(ILogicBlockNode n)
		{
			return m_revdict.ContainsKey(n);
		}

		public Dictionary<ILogicBlockNode, List<ILogicBlockNode>>.KeyCollection Keys
		{
			get { return m_dict.Keys; }
		}

		public Dictionary<ILogicBlockNode, List<ILogicBlockNode>>.KeyCollection Values
		{
			get { return m_revdict.Keys; }
		}

		public List<ILogicBlockNode> this[ILogicBlockNode key]
		{
			get
			{
				if (m_dict.ContainsKey(key))
				{
					return m_dict[key];
				}
				else
				{
					// An unknown node gives null instead of throwing or returning an empty list.
					return null;
				}
			}
		}

		public LinkedNodeCollection ReverseCollection
		{
			get 
			{
				// Swaps the two maps without copying them, so the reverse view shares its lists
				// with this collection and later Adds to either one show in both.
				LinkedNodeCollection rc = new LinkedNodeCollection();
				rc.m_dict = m_revdict;
				rc.m_revdict = m_dict;
				return rc;
			}
		}
	}
}
