/*
 * Named library source located by Uri; the parameterized constructor defaults IsReadOnly to true,
 * while the parameterless one leaves it false.
 */
using System;

namespace Melnotro.ExtensibleLibraries
{
	public class SourceDefinition : ISourceDefinition
	{
		public SourceDefinition()
		{
		}

		public SourceDefinition(string name, Uri uri, bool isReadOnly = true)
		{
			Name = name;
			Uri = uri;
			IsReadOnly = isReadOnly;
		}

		public string Name { get; set; }

		public Uri Uri { get; set; }

		public bool IsReadOnly { get; set; }
	}
}
