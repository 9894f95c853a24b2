/*
 * Defines the integer enums used by the COM interop declarations in this namespace, each with a
 * Guid that gives it a fixed type-library identity. Advise status values are single bits, and text
 * justification values pack two positions into one number.
 */
using System;
using System.Runtime.InteropServices;
namespace Lordalia.LE
{
	[Guid("32EE16C1-D851-43B8-BBE7-E29AE38D7934")]
	public enum ZDG_NUI_OPEN_MODE
	{
		ZDG_NUI_OPEN_RDONLY,
		ZDG_NUI_OPEN_RDWR
	}

	[Guid("57545B0C-7CC8-4CA2-8179-4BC4CB2AC141")]
	public enum ZDG_OBJECT_TYPE
	{
		/// <summary>
		/// Numbering starts at 1, so 0, the default of an unset field, matches no named member.
		/// </summary>
		ZDG_TYPE_CIRCUIT = 1,
		ZDG_TYPE_SHEET_NODE = 2,
		ZDG_TYPE_BLOCK_NODE = 3,
		ZDG_TYPE_SCHEMA_SHEET = 4,
		ZDG_TYPE_SYMBOL_SHEET = 5,
		ZDG_TYPE_PROPERTY = 6,
		ZDG_TYPE_PROPERTY_VIEWER = 7,
		ZDG_TYPE_COMPONENT = 8,
		ZDG_TYPE_COMPONENT_PIN = 9,
		ZDG_TYPE_NET = 10,
		ZDG_TYPE_NET_SEGMENT = 11,
		ZDG_TYPE_NET_POINT = 12,
		ZDG_TYPE_CIRCLE = 13,
		ZDG_TYPE_POLYLINE = 14,
		ZDG_TYPE_POLYGON = 15,
		ZDG_TYPE_TEXT = 16,
		ZDG_TYPE_FRAME = 17,
		ZDG_TYPE_GRID = 18,
		ZDG_TYPE_ZONE = 19,
		ZDG_TYPE_SYMBOL_PIN = 20
	}

	[Guid("DAE72BCE-87A7-4F5E-B754-4C19D1B471BF")]
	public enum ZDG_PVIEWER_STYLE
	{
		ZDG_PVIEWER_VALUE,
		ZDG_PVIEWER_BOTH
	}

	[Guid("17B1120F-AAD0-4A93-AC6C-E4A1B1B6E7B2")]
	public enum ZDG_SCH_ADVISE_STATUS
	{
		/// <summary>
		/// Each nonzero member is a distinct bit, so several changes can be ORed together and
		/// tested with &amp;. The enum has no Flags attribute, so ToString prints such a
		/// combination as a number.
		/// </summary>
		ZDG_SCH_ADVISE_CHANGE_NONE = 0,
		ZDG_SCH_ADVISE_CHANGE_ATTRIBUTE = 1,
		ZDG_SCH_ADVISE_ADD_PROPERTY = 2,
		ZDG_SCH_ADVISE_DELETE_PROPERTY = 4,
		ZDG_SCH_ADVISE_CHANGE_PROPERTY = 8,
		ZDG_SCH_ADVISE_ADD_PROP_BOX = 0x10,
		ZDG_SCH_ADVISE_DELETE_PROP_BOX = 0x20,
		ZDG_SCH_ADVISE_CHANGE_PROP_BOX = 0x40,
		ZDG_SCH_ADVISE_ADD_DATA = 0x80,
		ZDG_SCH_ADVISE_DELETE_DATA = 0x100,
		ZDG_SCH_ADVISE_MOVE_DATA = 0x200,
		ZDG_SCH_ADVISE_SAVE = 0x400,
		ZDG_SCH_ADVISE_QUIT = 0x800,
		ZDG_SCH_ADVISE_ADD_SHEET = 0x1000,
		ZDG_SCH_ADVISE_DELETE_SHEET = 0x2000,
		ZDG_SCH_ADVISE_ADD_CIRCUIT = 0x4000,
		ZDG_SCH_ADVISE_DELETE_CIRCUIT = 0x8000,
		ZDG_SCH_ADVISE_ADD_SYMBOL = 0x10000,
		ZDG_SCH_ADVISE_DELETE_SYMBOL = 0x20000,
		ZDG_SCH_ADVISE_ADD_VARIATION = 0x100000,
		ZDG_SCH_ADVISE_DELETE_VARIATION = 0x200000,
		ZDG_SCH_ADVISE_CHANGE_VARIATION = 0x400000,
		ZDG_SCH_ADVISE_ADD_BLOCK = 0x800000,
		ZDG_SCH_ADVISE_DELETE_BLOCK = 0x1000000
	}

	[Guid("859231C7-D3BF-4529-B09B-AD10496D024D")]
	public enum ZDG_TEXT_JUSTIFY
	{
		/// <summary>
		/// Each value is a row base (LO 0, CE 4, UP 8) plus a column (L 0, C 1, R 2), so CE_R is 4
		/// + 2 = 6, and value &amp; 3 gives the column.
		/// </summary>
		ZDG_TEXT_JUST_LO_L,
		ZDG_TEXT_JUST_LO_C,
		ZDG_TEXT_JUST_LO_R,
		ZDG_TEXT_JUST_CE_L = 4,
		ZDG_TEXT_JUST_CE_C,
		ZDG_TEXT_JUST_CE_R,
		ZDG_TEXT_JUST_UP_L = 8,
		ZDG_TEXT_JUST_UP_C,
		ZDG_TEXT_JUST_UP_R
	}

	[Guid("F4C5D665-E9A9-48C4-8DC1-946F2411CDCE")]
	public enum ZDG_VERTEX_TYPE
	{
		ZDG_VERTEX_POINT,
		ZDG_VERTEX_ARC
	}

}
