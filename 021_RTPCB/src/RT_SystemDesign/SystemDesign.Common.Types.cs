/*
 * Defines plain value structs for the system designer: position, font, line and fill styles, line
 * presets, a key-value pair and an assembly revision. They hold data in auto-properties with no
 * validation. Colors are uints, and the line preset ids are typed as object.
 */
using System.Collections.Generic;

using Rt_SystemDesign.Interfaces;
using RT_Supplier;

namespace Rt_SystemDesign
{
	public struct Position
	{
		public double X { get; set; }
		public double Y { get; set; }
		public bool Autoposition { get; set; }
	}

	public struct FontStyle
	{
		public string FamilyName { get; set; }
		public double Size { get; set; }
		public uint Color { get; set; }
		public uint Decorations { get; set; }
	}

	public struct LineStyle
	{
		public uint Color { get; set; }
		public double Thickness { get; set; }
		/// <summary>
		/// Both preset ids are typed object, so any value can be stored and callers must cast when
		/// they read it.
		/// </summary>
		public object ThicknessPresetId { get; set; }
		public object DashPatternPresetId { get; set; }
		/// <summary>
		/// Arrays in these structs are references, so copying the struct shares the same array.
		/// </summary>
		public double[] DashPattern { get; set; }
	}

	public struct FillStyle
	{
		public uint Color { get; set; }
		public uint HatchBackColor { get; set; }
		public double HatchLineThickness { get; set; }
		public double Rotation { get; set; }
		public double HatchSpacingScale { get; set; }
	}

	public struct LineDashPatternPreset
	{
		public int Id { get; set; }
		public double[] DashPattern { get; set; }
		public string Name { get; set; }
		public bool IsSystem { get; set; }
	}

	public struct LineThicknessPreset
	{
		public int Id { get; set; }
		public double Thickness { get; set; }
		public string Name { get; set; }
		public bool IsSystem { get; set; }
	}

	public struct LineStyleSettings
	{
		public LineDashPatternPreset[] DashPatternPresets { get; set; }

		public LineThicknessPreset[] ThicknessPresets { get; set; }
	}

	/// <summary>
	/// Non-generic pair with an int key, separate from
	/// System.Collections.Generic.KeyValuePair&lt;TKey, TValue&gt;. ToString gives "Key : Value";
	/// for example, key 3 and value "abc" give "3 : abc".
	/// </summary>
	public struct KeyValuePair
	{
		public int Key { get; set; }
		public string Value { get; set; }
		public override string ToString()
		{
			return $"{Key} : {Value}";
		}
	}

	public struct AssemblyRevision
	{
		public string Guid { get; set; }
		public string DisplayName { get; set; }
		public System.DateTime ReleaseDate { get; set; }
	}
}
