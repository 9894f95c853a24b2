/*
 * Checks the ID codes read from a scan chain against the ID codes that each component's BSDL info
 * expects, and turns any disagreement into messages. Both sequences are copied into lists at
 * construction, and list position stands for chain position. Every error property and report is
 * derived from those two lists. IndexHasError decides whether a position is wrong and IdCodeMatch
 * names the reason. GetFirstError and GetFullReport walk up to the longer list and use both
 * helpers, then format values through FormatIdcode. Callers should test HasError before asking for
 * messages, because the message members throw when there is nothing to report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.NetClasses;

namespace MELMELIA.Common
{
	public class IdcodeChecker
	{
		/// <summary>
		/// Projects each component's IdCode in chain order into a new list on every read.
		/// </summary>
		public IList<NCRegisterMask> ExpectedIdcodes
		{
            get { return m_bsdlInfos.ConvertAll(nc => nc.IdCode); }
		} // ExpectedIdcodes

		/// <summary>
		/// Compares counts only. Equal counts with every ID wrong still give false here.
		/// </summary>
		public bool HasDeviceCountError
		{
			get { return m_idCodesRead.Count != m_bsdlInfos.Count; }
		} // HasDeviceCountError

        /// <summary>
        /// Set only by the three-argument constructor. It is not part of HasError, so callers must
        /// check it separately.
        /// </summary>
        public bool HasDeviceExpectationError
        {
            get { return m_chainHasExternalError; }
        } // HasDeviceExpectationError

		public IEnumerable<uint> IdCodesRead
		{
			get { return m_idCodesRead; }
		} // IdCodesRead

		public string DeviceCountError
		{
			get
            {
                // The message only has meaning when the counts differ, so asking for it otherwise
                // throws.
                if (!HasDeviceCountError)
                {
                    throw new InvalidOperationException();
                } // if

                return string.Format("Expected {0} devices, found {1}",
                    m_bsdlInfos.Count,
                    m_idCodesRead.Count);
            } // get
		} // DeviceCountError

        public string DeviceExpectationError
        {
			get
            {
                if (!HasDeviceExpectationError)
                {
                    throw new InvalidOperationException();
                } // if
                return string.Format("Could not determine expected device count, found {0}",
                    m_idCodesRead.Count);
            } // get
		} // DeviceExpectationError

		public bool HasIdcodeError
		{
			get
            {
                // The comparison by index needs equal lengths. HasError tests HasDeviceCountError
                // first, so it never reaches this throw.
                if (HasDeviceCountError)
                {
                    throw new InvalidOperationException();
                } // if

                for (var i = 0; i < m_idCodesRead.Count; ++i)
                {
                    // Components with a null Filename have no BSDL to compare against, so they are
                    // skipped.
                    if (m_bsdlInfos[i].Filename != null &&
                        !m_bsdlInfos[i].IdCode.Matches(m_idCodesRead[i]))
                    {
                        return true;
                    } // if
                } // for

                return false;
            } // get
		} // HasIdcodeError

		public bool HasError
		{
			get { return HasDeviceCountError || HasIdcodeError; }
		} // HasError

        public IdcodeChecker(IEnumerable<uint> idCodesRead, IEnumerable<ComponentBsdlInfo> bsdlInfos)
        {
            m_idCodesRead = idCodesRead.ToList();
            m_bsdlInfos = bsdlInfos.ToList();
        } // IdcodeChecker

        public IdcodeChecker(IEnumerable<uint> IdCodesRead, IEnumerable<ComponentBsdlInfo> bsdlInfos, bool chainHasExternalError)
            : this(IdCodesRead, bsdlInfos)
        {
            m_chainHasExternalError = chainHasExternalError;
        } // IdcodeChecker

		public string GetFirstError()
		{
			if (!HasError)
			{
				throw new InvalidOperationException();
			} // if

            // Walks to the end of the longer list so that surplus read codes or surplus expected
            // devices are reported. Example: with 3 codes read and 2 infos, index 2 yields "no
            // BSDL file" under the header "Expected 2 devices, found 3".
            for (var i = 0; i < Math.Max(m_idCodesRead.Count, m_bsdlInfos.Count); ++i)
            {
                if (IndexHasError(i))
                {
                    var match = IdCodeMatch(i);
                    // IdCodeMatch returns null only for a match, and IndexHasError has already
                    // ruled that out for flagged indices.
                    if (match != null)
                    {
                        // With a count error, the header carries both totals. Otherwise the first
                        // bad position is labelled a plain ID code mismatch.
                        var header = HasDeviceCountError ? DeviceCountError : "ID code mismatch";
                        var detail = new List<string>
                        {
                            string.Format("Device {0} ({1})", i + 1, match)
                        };
                        if (i < m_bsdlInfos.Count && m_bsdlInfos[i].Filename != null)
                        {
                            var idcode = m_bsdlInfos[i].IdCode;
                            // An expected value of zero is spelled out, since such a component
                            // declares no ID code.
                            if (idcode.Value == 0)
                            {
                                detail.Add(string.Format("Expected: 0 (no ID code)"));
                            }
                            else
                            {
                                detail.Add(string.Format("Expected: {0}", FormatIdcode(idcode, false)));
                            }
                        } // if
                        if (i < m_idCodesRead.Count)
                        {
                            var readIdCode = m_idCodesRead[i];
                            detail.Add(string.Format("Read: {0}", FormatIdcode(readIdCode, false)));
                        } // if
                        // The result is two lines: the header, then the detail parts joined with
                        // ". ".
                        return string.Format("{0}\n{1}", header, string.Join(". ", detail));
                    } // if
                } // if
            } // for

            throw new InvalidOperationException();
		} // GetFirstError

		public IEnumerable<string> GetFullReport()
		{
			if (!HasError)
			{
				throw new InvalidOperationException();
			} // if

            var report = new List<string>();
            // Follows the same walk as GetFirstError but collects every flagged device. It adds
            // indented Expected and Read lines that also show the binary form.
            for (var i = 0; i < Math.Max(m_idCodesRead.Count, m_bsdlInfos.Count); ++i)
            {
                if (IndexHasError(i))
                {
                    var match = IdCodeMatch(i);
                    if (match != null)
                    {
                        report.Add(string.Format("Device {0} ({1})", i + 1, match));
                        if (i < m_bsdlInfos.Count && m_bsdlInfos[i].Filename != null)
                        {
                            var idcode = m_bsdlInfos[i].IdCode;
                            if (idcode.Value == 0)
                            {
                                report.Add(string.Format("  Expected: 0 (no ID code)"));
                            }
                            else
                            {
                                report.Add(string.Format("  Expected: {0}", FormatIdcode(idcode, true)));
                            }
                        } // if
                        if (i < m_idCodesRead.Count)
                        {
                            var readIdCode = m_idCodesRead[i];
                            report.Add(string.Format("  Read:     {0}", FormatIdcode(readIdCode, true)));
                        } // if
                    } // if
                } // if
            } // for
            return report;
		} // GetFullReport

		public static string FormatIdcode(uint idcode, bool includeBinary)
		{
            // Wraps the raw value in an all-ones mask, so it prints without a mask suffix.
            return FormatIdcode(new NCRegisterMask(idcode, 0xffffffff), includeBinary);
		} // FormatIdCode

        public static string FormatIdcode(NCRegisterMask idcode, bool includeBinary)
		{
            // Zero prints as "0" whatever the mask is.
            if (idcode.Value == 0)
            {
                return "0";
            } // if

            string hexFormat;
            // Example: value 0x1234 with a full mask gives "0x00001234". With mask 0x0FFFFFFF it
            // gives "0x00001234 mask 0x0FFFFFFF".
            if (idcode.Mask == 0xffffffff)
            {
                hexFormat = string.Format("0x{0:X8}", idcode.Value);
            } // if
            else
            {
                hexFormat = string.Format("0x{0:X8} mask 0x{1:X8}", idcode.Value, idcode.Mask);
            } // else

            if (includeBinary)
            {
                // The binary text comes from NCRegisterMask.ToString and is placed before the hex,
                // which goes in parentheses.
                return string.Format("{0} ({1})", idcode.ToString(), hexFormat);
            } // if
            else
            {
                return string.Format("{0}", hexFormat);
            } // else
		} // FormatIdcode

		/// <summary>
		/// Gives the reason text for a flagged index. It checks for a missing read code before a
		/// missing BSDL entry.
		/// </summary>
		private string IdCodeMatch(int index)
		{
			if (index >= m_idCodesRead.Count)
            {
                return "ID code not read";
            } // if

			if (index >= m_bsdlInfos.Count)
			{
                return "no BSDL file";
			} // if

            var idcode = m_bsdlInfos[index].IdCode;
            var readidCode = m_idCodesRead[index];
            if (!idcode.Matches(readidCode))
            {
				return "ID code not matched";
            } // if

            return null;
		} // IdCodeMatch

		private bool IndexHasError(int index)
		{
			// A position that exists in only one list always counts as an error.
			if (index >= m_idCodesRead.Count || index >= m_bsdlInfos.Count)
			{
				return true;
			} // if

			var bsdlInfo = m_bsdlInfos[index];
            if (bsdlInfo.Filename == null)
            {
                return false;
            } // if

			var idcode = bsdlInfo.IdCode;
            var readIdCode = m_idCodesRead[index];
            if (!idcode.Matches(readIdCode))
            {
                return true;
            } // if

			return false;
		} // IndexHasError

        // Fields

        private readonly List<uint> m_idCodesRead;
        private readonly List<ComponentBsdlInfo> m_bsdlInfos;
        private readonly bool m_chainHasExternalError;

	} // class IdcodeChecker
}
