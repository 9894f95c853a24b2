/*
 * Holds one layer's matrix entry, fixed at construction; Layer reads its name, row, type and
 * polarity from it, and ToMatrixObject writes it back as named fields.
 */
using System;
using System.Drawing;

namespace MELMELIA.Odb
{
	internal class LayerDefinition
	{
		public uint Row { get; }
		public string Name { get; }
		public LayerContext Context { get; }
		public LayerType Type { get; }
		public LayerSubType SubType { get; }
		public Polarity Polarity { get; }
		public Color? Colour { get; }

		public LayerDefinition(
			uint row,
			string name,
			LayerContext context,
			LayerType type,
			LayerSubType subType = LayerSubType.None,
			Polarity polarity = Polarity.Positive,
			Color? colour = null
			)
		{
			Row = row;
			Name = name;
			Context = context;
			Type = type;
			SubType = subType;
			Polarity = polarity;
			Colour = colour;
		}

		/// <summary>
		/// Fields are written in a fixed order; the three name fields are always empty, and a
		/// missing colour is written as "0".
		/// </summary>
		public OdbMatrixObject ToMatrixObject()
		{
			return new OdbMatrixObject(new[] {
				("ROW", Row.ToString()),
				("NAME", Name),
				("CONTEXT", Context.ToOutputString()),
				("TYPE", Type.ToOutputString()),
				("ADD_TYPE", SubType.ToOutputString()),
				("POLARITY", Polarity.ToOutputString()),
				("START_NAME", ""),
				("END_NAME", ""),
				("OLD_NAME", ""),
				("COLOR", Colour?.ToOutputString() ?? "0")
			});
		}

		public override string ToString()
		{
			return $"{Row}={Name} [{Type}/{SubType}]";
		}
	}
}
