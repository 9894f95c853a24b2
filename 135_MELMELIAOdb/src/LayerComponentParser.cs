/*
 * Reads a components text file record by record and builds components with their pins and BOM
 * data. The line parser calls NextRecord for each record. A CMP record creates a new current
 * component, and the TOP, PRP and BOM records that follow attach to it until the next CMP. Records
 * before the first CMP, and types not handled, are skipped. Parse runs the whole file and returns
 * the collected components; warnings come straight from the line parser.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;
using MELMELIA.NetClasses;
using MELMELIA.NetList;
using MELMELIA.Odb.Eda;
using MELMELIA.Odb.Features;

namespace MELMELIA.Odb
{
	/// <summary>
	/// Parser for 'components' text files containing circuit board component information.
	/// </summary>
	internal class LayerComponentParser : IWarningsSource
	{
		public const string BomCustomerPartNumber = "Customer part number";
		public const string BomInternalPartNumber = "Internal part number";
		public const string BomManufacturerName = "Manufacturer name";

		private readonly IntKeyCollection<Component> m_components = new IntKeyCollection<Component>();
		private readonly BomFieldFactory m_fields = new BomFieldFactory();
		private readonly LineRecordTextParser m_records;
		/// <summary>
		/// The component that pin and BOM records attach to; null until the first CMP record.
		/// </summary>
		private Component m_curComponent;
		private string m_curComponentPrefix;

		public IObservable<Errors.Warning> Warnings => m_records.Warnings;

		public LayerComponentParser(Archive.FileContents data, string filename)
		{
			m_records = new LineRecordTextParser(data, filename) { OnNextRecord = NextRecord };
		}

		/// <summary>
		/// Begins the parsing operation.
		/// </summary>
		/// <returns>The components read from the file.</returns>
		public IReadOnlyList<Component> Parse()
		{
			m_records.Parse();
			return m_components;
		}

		public override string ToString() => m_records.ToString();

		/// <summary>
		/// Returns true for every record, including types not handled here.
		/// </summary>
		private bool NextRecord(LineRecordType type)
		{
			switch (type.Value)
			{
				case LineRecordType.Values.Cmp:
					ParseComponent();
					break;

				case LineRecordType.Values.Top:
					if (m_curComponent != null)
						ParseToeprint();
					break;

				case LineRecordType.Values.Prp:
					if (m_curComponent != null)
						ParseComponentProperty();
					break;

				case LineRecordType.Values.Cpn:
					if (m_curComponent != null)
						ParseComponentBom(BomCustomerPartNumber);
					break;

				case LineRecordType.Values.Pkg:
					if (m_curComponent != null)
						ParseComponentBom(BomField.Footprint);
					break;

				case LineRecordType.Values.Ipn:
					if (m_curComponent != null)
						ParseComponentBom(BomInternalPartNumber);
					break;

				case LineRecordType.Values.Dsc:
					if (m_curComponent != null)
						ParseComponentBomDescription();
					break;

				case LineRecordType.Values.Vnd:
					if (m_curComponent != null)
						ParseComponentBom(BomManufacturerName);
					break;

				case LineRecordType.Values.Mpn:
					if (m_curComponent != null)
						ParseComponentBomManufacturerPartNumber();
					break;
			}

			return true;
		}

		private void ParseComponent()
		{
			// Field layout: 0 package number, 1 and 2 the origin point, 3 angle, 4 mirror flag, 5
			// name, 6 part.
			m_records.AssertMinimumFieldCount(7);

			int packageRef = m_records.FieldAsInt(0);
			if (packageRef < 0)
				throw new OdbException($"Invalid package reference number: {packageRef}");

			var origin = m_records.ParsePoint(1);
			float angle = m_records.FieldAsFloat(3);
			bool mirrorAlongY = ParseMirrored(4);
			string name = m_records.FieldAsString(5);
			string legacyPart = m_records.FieldAsString(6);
			var orientation = new Orientation(angle, mirrorAlongY);

			// Create the component.
			m_curComponent = new Component(name, legacyPart, packageRef, origin, orientation);
			// The component is added before its pins arrive. The prefix stored next is stripped
			// from pin names in ParseToeprint: reference "R1" gives "R1-", so pin "R1-3" is stored
			// as "3", and names without it stay unchanged.
			m_components.Add(m_curComponent);

			// The prefix is used to strip off the component name from the pin names when they're parsed.
			m_curComponentPrefix = m_curComponent.Reference + "-";
		}

		private void ParseToeprint()
		{
			// Fields 0 to 4 follow the CMP layout, then 5 net number, 6 subnet number, 7 pin name;
			// negative net or subnet numbers are kept, and Layer treats them as unconnected.
			m_records.AssertMinimumFieldCount(8);

			int pinNum = m_records.FieldAsInt(0);
			if (pinNum < 0)
				throw new OdbException($"Invalid package pin number: {pinNum}");

			var position = m_records.ParsePoint(1);
			float angle = m_records.FieldAsFloat(3);
			bool mirrorAlongY = ParseMirrored(4);
			int netNum = m_records.FieldAsInt(5);
			int subnetNum = m_records.FieldAsInt(6);
			string pinName = m_records.FieldAsString(7);
			var orientation = new Orientation(angle, mirrorAlongY);

			// The part reference is part of the pin naming (they can't always be relied on being correct in the
			// top-level EDA file) so strip it off here, rather than in the EDA parser.
			if (pinName.StartsWith(m_curComponentPrefix))
				pinName = pinName.Substring(m_curComponentPrefix.Length);

			// Create the pin.
			var pin = new ComponentPin(pinNum, netNum, subnetNum, pinName, position, orientation);
			m_curComponent.Add(pin);
		}

		private void ParseComponentProperty()
		{
			m_records.AssertMinimumFieldCount(2);
			string value = m_records.FieldAsString(1);
			// Field 0 names the property and is looked up in the field factory, and field 1 holds
			// its value; an empty value adds nothing.
			var field = m_fields[m_records.FieldAsString(0)];
			AddComponentBomField(field, value);
		}

		private void ParseComponentBom(string fieldName) => ParseComponentBom(m_fields[fieldName]);

		private void ParseComponentBom(BomField field)
		{
			// A record with no fields is skipped silently instead of failing the parse.
			if (m_records.CurrentRecordFieldCount > 0)
				AddComponentBomField(field, m_records.FieldAsString(0));
		}

		private void ParseComponentBomDescription()
		{
			if (m_records.CurrentRecordFieldCount <= 0)
				return;

			string value = m_records.FieldAsString(0);
			// Each DSC record is passed to AppendBomDescription instead of being added as a BOM
			// field.
			m_curComponent.AppendBomDescription(value);
		}

		private void ParseComponentBomManufacturerPartNumber()
		{
			m_records.AssertMinimumFieldCount(3);

			// Field 1 is a yes/no flag and field 2 the part number; field 0 is not read.
			bool standard = m_records.ParseYesNo(1);
			string value = m_records.FieldAsString(2);

			m_curComponent.SetBomPartNumber(value, standard);
		}

		private void AddComponentBomField(BomField field, string value)
		{
			// Empty values are ignored, so blank PRP or BOM records add no field.
			if (value.Length <= 0)
				return;

			m_curComponent.AddBomField(field, value);
		}

		private bool ParseMirrored(int fieldIndex)
		{
			// 'M' means mirrored and 'N' not; any other character throws and fails the parse.
			switch ((char)m_records.FieldAsChar(fieldIndex))
			{
				case 'M':
					return true;

				case 'N':
					return false;
			}

			throw new OdbException($"Invalid mirror value: '{(char)m_records.FieldAsChar(fieldIndex)}'");
		}
	}
}
