/*
 * Builds binary reflected Gray code sequences and caches them by bit count, each one built from
 * the sequence with one fewer bit.
 */
using System.Collections.Generic;

namespace MELMELIA.ConnectionTest
{
	public class GraySequence
	{
		List<int> m_seq;
		int m_nBits;

		public GraySequence(GraySequence prevSequence)
		{
			if (prevSequence != null)
			{
				Size = prevSequence.Size + 1;

				m_seq = new List<int>(prevSequence.m_seq);

				List<int> tmp = new List<int>();

				// Appends the previous sequence in reverse with its new top bit set; for example,
				// {0,1} becomes {0,1,3,2}, so neighbours differ in one bit.
				for (int i = m_seq.Count - 1; i >= 0; i--)
				{
					int tmpVal = m_seq[i];
					tmpVal += 1 << (prevSequence.Size);
					tmp.Add(tmpVal);
				}

				m_seq.AddRange(tmp);
			}
			else
			{
				Size = 1;
				m_seq = new List<int>();
				m_seq.Add(0);
				m_seq.Add(1);
			}
		}

		public int this[int i] => m_seq[i];

		public int Size
		{
			get { return m_nBits; }
			private set { m_nBits = value; }
		}
	}

	public class GraySequenceStore
	{
		SortedList<int, GraySequence> m_sequences;

		public GraySequenceStore()
		{
			m_sequences = new SortedList<int, GraySequence>();
		}

		public GraySequence this[int i]
		{
			get
			{
				// Keys are sizes starting at 1, so asking for size i first builds every missing
				// size up to i.
				if (i >= Count)
				{
					GenerateSequence(i);
				}

				return m_sequences[i];
			}
		}

		public int Count => m_sequences.Count;

		public void GenerateSequence(int i)
		{ 
			m_sequences.TryGetValue(i, out var seqToSave);

			if (seqToSave == null)
			{
				var start = m_sequences.Count;

				// Each step builds size j+1 from size j; for j = 0 no sequence is found, which
				// gives the 1-bit start.
				for (int j = start; j < i; j++)
				{
					m_sequences.TryGetValue(j, out var seqToPass);

					GraySequence newSeq = new GraySequence(seqToPass);
					m_sequences.Add(newSeq.Size, newSeq);
				}
			}
		}
	}
}
