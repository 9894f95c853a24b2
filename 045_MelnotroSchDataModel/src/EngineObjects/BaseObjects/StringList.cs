/*
 * Keeps a set of unique strings in sorted order and renders them as quoted, delimited text; the
 * values of the backing SortedList are unused. Indexes from Find, IndexOf and Delete are sorted
 * positions, so they shift whenever an entry is added or removed.
 */
using System.Collections.Generic;
using System.Text;
using Melnotro.Sch.DataModel.EngineObjects.Interfaces;

namespace Melnotro.Sch.DataModel.EngineObjects.BaseObjects
{
    public class StringList : IStringList
    {
        const char DelimiterChar = '|';
		const char QuoteChar = '\'';
		readonly SortedList<string, object> list = new SortedList<string, object>();

        public int Add(string argS)
        {
            // A duplicate or null string makes SortedList.Add throw; the return value is always 0,
            // not the new position.
            list.Add(argS, null);
            return 0;
        }

        public void Clear()
        {
            list.Clear();
        }

        public void Delete(int argIndex)
        {
            list.RemoveAt(argIndex);
        }

        public bool Find(string argS, ref int argIndex)
        {
            // A missing string yields -1, which the caller also receives through argIndex.
            argIndex = list.IndexOfKey(argS);
            return (argIndex != -1);
        }

        public int IndexOf(string argS)
        {
            return list.IndexOfKey(argS);
        }

        public void Insert(int argIndex, string argS)
        {
            // Like Add, the string goes to its sorted position whatever argIndex holds.
            list.Add(argS, null);
        }

        public string DelimitedText()
        {
            var builder = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in list)
            {
                // The first entry is written without a leading delimiter, so "b" and "a" give
                // 'a'|'b'.
                if (builder.Length != 0)
                {
                    builder.Append(DelimiterChar);
                }

                builder.Append(QuoteChar).Append(pair.Key).Append(QuoteChar);
            }

            return builder.ToString();
        }

        public int Count()
        {
            return list.Count;
        }
    }
}
