/*
 * Builds Surface features from line records, keeping the surface and polygon being assembled
 * between calls. The caller runs StartNew, then NextRecord for each OB, OS, OC and OE record, then
 * Finish. OB opens a polygon, OS and OC extend it, and OE adds it to the surface. A second
 * StartNew before Finish sets an error state in which records are ignored and Finish returns null.
 */
using MELMELIA.Odb.Features;

namespace MELMELIA.Odb.Parsers.Features
{
    internal class SurfaceParser
    {
        private readonly LineRecordTextParser m_records;
        private Surface m_surface;
        private Polygon m_polygon;
        /// <summary>
        /// Set by a repeated StartNew; only Finish clears it.
        /// </summary>
        private bool m_inError;

        public SurfaceParser(LineRecordTextParser records)
        {
            m_records = records;
        }


        public void StartNew(LineRecordType type)
        {
            if (m_surface == null)
            {
                Polarity polarity;
                // Only an S record carries a polarity, read from field 0 and needing at least two
                // fields; other start types default to positive.
                if (type.Value == 83u) // S
                {
                    m_records.AssertMinimumFieldCount(2);
                    polarity = m_records.ParsePolarity(0);
                }
                else
                {
                    polarity = Polarity.Positive;
                }

                m_surface = new Surface(polarity);
            }
            else
            {
                m_inError = true;
            }
        }

        public Surface Finish()
        {
            if (m_surface == null)
                throw new OdbException(m_records.CurrentFileLocation, "Unexpected record");

            // Clears the error flag and returns null; m_surface is not reset on this path.
            if (m_inError)
            {
                m_inError = false;
                return null;
            }

            var surface = m_surface;
            m_surface = null;
            return surface;
        }

        public void NextRecord(LineRecordType type)
        {
            if (m_inError)
                return;

            switch (type.Value)
            {
                case 16975: // OB
                    if (m_surface != null)
                    {
                        ParsePolygonStart();
                        return;
                    }
                    break;
                case 21327: // OS
                    if (m_polygon != null)
                    {
                        ParsePolygonSegment();
                        return;
                    }
                    break;
                case 17231: // OC
                    if (m_polygon != null)
                    {
                        ParsePolygonCurve();
                        return;
                    }
                    break;
                case 17743: // OE
                    if (m_polygon != null && m_surface != null)
                    {
                        m_surface.Add(m_polygon);
                        m_polygon = null;
                        return;
                    }
                    break;
            }

            // Reached for any other record type or when a record's precondition fails, for example
            // OS before any OB.
            throw new OdbException(m_records.CurrentFileLocation, $"Unexpected {type} record");
        }

        private void ParsePolygonStart()
        {
            // Points span two fields each, as the indices 0, 2 and 4 in ParsePolygonCurve show, so
            // fields 0 and 1 hold the start point and field 2 holds the polygon type.
            m_records.AssertMinimumFieldCount(3);

            m_polygon = new Polygon(m_records.ParsePoint(0), ParsePolygonType(2));
        }

        private PolygonType ParsePolygonType(int fieldIndex)
        {
            const byte islandByte = (byte)'I', holeByte = (byte)'H';

            var type = m_records.FieldAsChar(fieldIndex);
            // Matching is case-sensitive: only 'H' and 'I' are accepted, so 'h' reaches the
            // exception.
            if (type == holeByte)//H
                return PolygonType.Hole;
            else if (type == islandByte) //I
                return PolygonType.Island;

            throw new OdbException(m_records.CurrentFileLocation, $"Invalid polygon type: '{(char)type}'");
        }

        private void ParsePolygonSegment()
        {
            m_records.AssertMinimumFieldCount(2);
            m_polygon.AddSegment(m_records.ParsePoint(0));
        }

        private void ParsePolygonCurve()
        {
            m_records.AssertMinimumFieldCount(5);
            // Needs five fields: two points at fields 0–1 and 2–3, and the curve type at field 4.
            m_polygon.AddCurve(m_records.ParsePoint(0), m_records.ParsePoint(2), m_records.ParseCurveType(4));
        }
    }
}
