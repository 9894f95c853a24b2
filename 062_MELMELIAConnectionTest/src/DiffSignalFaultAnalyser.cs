/*
 * Post-processes a connection-test error list for differential signal pairs. SetupDiffSignalError
 * fills an error's ShortNets with both legs of each grouped pin on its net, and
 * IsDiffSignalErrorDuplicate checks for an existing entry with the same nets.
 * AnalyseDiffSignalFaults sorts the list by error type. For each two-net DiffSignalClosed error it
 * looks for an undetected ShortMask between the same legs and, depending on how the legs are
 * terminated, marks a possible open on one leg and removes the errors that this explains.
 * Afterwards, undetected ShortMask errors that share a net with an OpenMask error are removed.
 */
using System.Collections.Generic;
using MELMELIA.NetClasses;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;

namespace MELMELIA.ConnectionTest
{
	public class DiffSignalFaultAnalyser
	{
        /// <summary>
        /// Only RTPins with an input scan cell and a grouped pin contribute. Each leg's coupled net
        /// is used in place of its net, except in Leakage mode or when the leg has no coupled net,
        /// and nets already in ShortNets are not added again.
        /// </summary>
        public void SetupDiffSignalError(CTErrorInfo error)
		{
            foreach (IActivePin pin in error.Net.Pins)
            {
                RTPin rtpin = pin as RTPin;
                if (rtpin != null)
                {
                    if (rtpin.ScanCellI != null || rtpin.ScanCellI_AC != null)
                    {
                        if (rtpin.GroupedPin != null)
                        {
                            if (rtpin.Net.CoupledNet != null && error.ErrorFoundMode != CTMode.Leakage )
                            {
                                if (!error.ShortNets.Contains(rtpin.Net.CoupledNet))
                                {
                                    error.ShortNets.Add(rtpin.Net.CoupledNet);
                                }
                            }
                            else
                            {
                                if (!error.ShortNets.Contains(rtpin.Net))
                                {
                                    error.ShortNets.Add(rtpin.Net);
                                }
                            }
                            // If the grouped pin's net has no coupled net outside Leakage mode,
                            // its own net is added for that leg.
                            if (rtpin.GroupedPin.Net.CoupledNet != null && error.ErrorFoundMode != CTMode.Leakage)
                            {
                                if (!error.ShortNets.Contains(rtpin.GroupedPin.Net.CoupledNet))
                                {
                                    error.ShortNets.Add(rtpin.GroupedPin.Net.CoupledNet);
                                }
                            }
                            else
                            {
                                if (!error.ShortNets.Contains(rtpin.GroupedPin.Net))
                                {
                                    error.ShortNets.Add(rtpin.GroupedPin.Net);
                                }
                            }
                        }
                    }
                }
            }
		}

        /// <summary>
        /// Every DiffSignalClosed entry with the same net count is compared; true is returned as
        /// soon as one holds all the same nets.
        /// </summary>
        public bool IsDiffSignalErrorDuplicate(CTErrorList errors, CTErrorInfo newErr)
        {
            foreach (CTErrorInfo errInfo in errors)
            {
                // Net order does not matter here, only the count and membership.
                if (errInfo.ErrorType == CTErrorType.DiffSignalClosed && errInfo.ShortNets.Count == newErr.ShortNets.Count
                    && errInfo.ShortNets.TrueForAll(newErr.ShortNets.Contains))
                {
                    return true;
                }
            }

            return false;
        }

		/// <summary>
		/// Errors are first sorted into three lists, and the passes that remove entries from errors
		/// walk these lists rather than errors itself.
		/// </summary>
		public void AnalyseDiffSignalFaults(CTErrorList errors)
		{
            List<CTErrorInfo> deferredInvertedShortFaults = new List<CTErrorInfo>();
            List<CTErrorInfo> unterminatedShorts = new List<CTErrorInfo>();
            List<CTErrorInfo> nonSoloUndetErrs = new List<CTErrorInfo>();
            foreach (CTErrorInfo diffErr in errors)
            {
                if (diffErr.ErrorType == CTErrorType.DiffSignalClosed)
                {
                    deferredInvertedShortFaults.Add(diffErr);
                }
                else if (diffErr.ErrorType == CTErrorType.OpenMask)
                {
                    unterminatedShorts.Add(diffErr);
                }
                else if (diffErr.ErrorType == CTErrorType.ShortMask && diffErr.ErrorUndetected)
                {
                    nonSoloUndetErrs.Add(diffErr);
                }
            }
            foreach (CTErrorInfo diffErr in deferredInvertedShortFaults)
            {
                // Only errors that name exactly two nets are treated as a pair of legs.
                if (diffErr.ShortNets != null && diffErr.ShortNets.Count == 2)
                {
                    RTNetBase net1 = diffErr.ShortNets[0];
                    RTNetBase net2 = diffErr.ShortNets[1];
                    CTErrorInfo undetectedShort = null;

                    // Identify positive and negative legs
                    RTNetBase negLegNet = null;
                    RTNetBase posLegNet = null;
                    foreach (IActivePin p in net1.Pins)
                    {
                        RTPin nbip = p as RTPin;
                        // If part of a differential net, it is easiest to use that to determine pos/neg legs
                        if (nbip != null && nbip.GroupedPin != null)
                        {
                            if (nbip.Type == NCPinType.DiffSignalClosed)
                            {
                                negLegNet = net1;
                                posLegNet = net2;
                            }
                            else
                            {
                                negLegNet = net2;
                                posLegNet = net1;
                            }
                            break;
                        }
                    }

                    // The pair is re-analysed only when an undetected ShortMask joins the same two
                    // nets.
                    undetectedShort = IdentifyUndetectedInvertedShort(errors, net1, net2);
                    if (undetectedShort != null)
                    {                       
                        // The termination type, tested from net1 toward net2, decides which rules
                        // place the possible open and which errors are dropped.
                        if (net1.IsDiffTerminatedTo(net2))
                        {
                            ReAnalyseDiffTermNetErrors(errors, posLegNet, negLegNet, diffErr, undetectedShort);
                        }
                        else if (net1.IsBiasTerminatedTo(net2))
                        {
                            ReAnalyseBiasTermNetErrors(errors, posLegNet, negLegNet, diffErr, undetectedShort);
                        }
                        else
                        {
                            ReAnalyseUnterminatedDiffSignalErrors(errors, posLegNet, diffErr);
                        }
                    }
                }
            }

            // An undetected ShortMask is removed if any of its nets matches an OpenMask error's
            // net directly, through either side's coupled net, or by sharing a non-null coupled
            // net; this includes errors already removed in the pass above.
            foreach (CTErrorInfo diffErr in nonSoloUndetErrs)
            {
                if (diffErr.ShortNets != null)
                {
                    foreach (CTErrorInfo error in unterminatedShorts)
                    {
                        foreach (RTNetBase net in diffErr.ShortNets)
                        {
                            RTNetBase shortNet = error.Net;
                            bool netMatch = (net == shortNet)
                                || (net.CoupledNet == shortNet)
                                || (net == shortNet.CoupledNet)
                                || (net.CoupledNet == shortNet.CoupledNet && net.CoupledNet != null);
                            if (netMatch)
                            {
                                errors.Remove(diffErr);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Match rule used in the leg search: the nets are equal, n1's coupled net equals n2 or
        /// n2's coupled net, or n2's coupled net equals n1; a null n1 never matches, and two null
        /// coupled nets do not count as a match.
        /// </summary>
        static bool SoftNetMatchIgnoreTestMode(RTNetBase n1, RTNetBase n2)
        {
            if (n1 == null)
            {
                return false;
            }

            if (n1 == n2)
            {
                return true;
            }

            if (n1.CoupledNet != null)
            {
                if (n1.CoupledNet == n2)
                {
                    return true;
                }

                if (n1.CoupledNet == n2.CoupledNet)
                {
                    return true;
                }
            }

            if (n2.CoupledNet != null && n2.CoupledNet == n1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Handles a differentially terminated pair. One scan over errors looks for a multi-net
        /// Short that touches both legs, which ends the scan, and for Unknown errors on either leg,
        /// where the last one found wins. A matching short takes precedence over an Unknown error,
        /// and an Unknown error takes precedence over the fallback that reads the nets' recorded
        /// test results.
        /// </summary>
        void ReAnalyseDiffTermNetErrors(CTErrorList errors, RTNetBase posLeg, RTNetBase negLeg, CTErrorInfo differentialErr, CTErrorInfo undetectedInvShort)
        {
            // Search in the list of errors for either a short between both legs or an unknown test error on one of these nets
            CTErrorInfo relevantShort = null;
            RTNetBase comparatorErrNet = null;
            CTErrorInfo relevantShortWithEscapee = null;
            foreach (CTErrorInfo error in errors)
            {
                // Without a positive leg nothing is matched, so the method makes no change.
                if (posLeg != null)
                {
                    if (error.ErrorType == CTErrorType.Short)
                    {
                        if (error.ShortNets?.Count > 1)
                        {
                            bool matchPosLeg = false;
                            bool matchNegLeg = false;
                            foreach (RTNetBase net in error.ShortNets)
                            {
                                if (SoftNetMatchIgnoreTestMode(net, posLeg))
                                {
                                    matchPosLeg = true;
                                }

                                if (SoftNetMatchIgnoreTestMode(net, negLeg))
                                {
                                    matchNegLeg = true;
                                }
                            }

                            if (matchPosLeg && matchNegLeg)
                            {
                                relevantShortWithEscapee = error;
                                break;
                            }
                        }
                    }
                    if (error.ErrorType == CTErrorType.Unknown)
                    {
                        if (error.Net == posLeg || error.Net.CoupledNet == posLeg)
                        {
                            relevantShort = error;
                            comparatorErrNet = posLeg;
                        }
                        else if (error.Net == negLeg || error.Net.CoupledNet == negLeg)
                        {
                            relevantShort = error;
                            comparatorErrNet = negLeg;
                        }
                    }
                }
            }

            // The short explains the differential error: the open is placed on posLeg if an
            // OpenMask error names it, otherwise on negLeg, and both the differential error and
            // the inverted-short error are removed.
            if (relevantShortWithEscapee != null)
            {
                bool employingSoloUndetected = false;
                foreach (CTErrorInfo undetectedSameNetErr in errors)
                {
                    if (undetectedSameNetErr.ErrorType == CTErrorType.OpenMask && undetectedSameNetErr.Net == posLeg)
                    {
                        relevantShortWithEscapee.RelatedPossibleOpenPresent = true;
                        relevantShortWithEscapee.RelatedPossibleOpenNet = posLeg;
                        employingSoloUndetected = true;
                        break;
                    }
                }
                if (!employingSoloUndetected)
                {
                    // Don't necessarily know which net is the open one, but can make a guess
                    relevantShortWithEscapee.RelatedPossibleOpenPresent = true;
                    relevantShortWithEscapee.RelatedPossibleOpenNet = negLeg;
                }
                errors.Remove(differentialErr);
                errors.Remove(undetectedInvShort);
            }
            else if (relevantShort != null)
            {
                // An Unknown error on a leg puts the open on that leg; the Unknown and
                // inverted-short errors are removed, while the differential error stays.
                differentialErr.RelatedPossibleOpenPresent = true;
                differentialErr.RelatedPossibleOpenNet = comparatorErrNet;
                errors.Remove(relevantShort);
                errors.Remove(undetectedInvShort);
            }
            else if (posLeg != null)
            {
                // Fallback: the open goes on negLeg only when negLeg alone had an Unknown result,
                // otherwise on posLeg; the inverted short is removed only if either leg had an
                // Unknown result.
                bool negDefectiveProbe = NetHadUnknownError(negLeg);
                bool posDefectiveProbe = NetHadUnknownError(posLeg);

                differentialErr.RelatedPossibleOpenPresent = true;
                if (negDefectiveProbe && !posDefectiveProbe)
                {
                    differentialErr.RelatedPossibleOpenNet = negLeg;
                }
                else
                {
                    differentialErr.RelatedPossibleOpenNet = posLeg;
                }
                if (negDefectiveProbe || posDefectiveProbe)
                {
                    errors.Remove(undetectedInvShort);
                }
            }
        }

        /// <summary>
        /// Tests the Unknown flag bit in the net's recorded error for one mode; a net with no test
        /// data for that mode counts as having no such error.
        /// </summary>
        static bool unknownErrDetected(RTNetBase n, CTMode mode)
		{
			return n.ConnTest[mode] != null && (((int)n.ConnTest[mode].Error & (int)CTErrorType.Unknown) == (int) CTErrorType.Unknown);
		}

		/// <summary>
		/// Looks for an Unknown result in Leakage or DriveHigh mode on the net, in DriveHigh on its
		/// coupled net, and in Leakage on each member net when the net is itself a coupled net; the
		/// first hit returns true.
		/// </summary>
		internal bool NetHadUnknownError(RTNetBase net)
		{
			if (unknownErrDetected(net, CTMode.Leakage))
				return true;
			if (unknownErrDetected(net, CTMode.DriveHigh))
				return true;
			if (net.CoupledNet != null &&
			    unknownErrDetected(net.CoupledNet, CTMode.DriveHigh))
				return true;

			RTCoupledNet cnet = net as RTCoupledNet;
			if (cnet != null)
			{
				foreach (RTNet net1 in cnet.Nets)
				{
					if (unknownErrDetected(net1, CTMode.Leakage))
						return true;
				}				
			}
			return false;
		}

        /// <summary>
        /// For a bias-terminated pair the differential error is kept, and the inverted short is
        /// always removed whenever posLeg is known.
        /// </summary>
        void ReAnalyseBiasTermNetErrors(CTErrorList errors, RTNetBase posLeg, RTNetBase negLeg, CTErrorInfo differentialErr, CTErrorInfo undetectedInvShort)
        {
            // Present a possible open on the leg which had an open error, else on the other leg
            if (posLeg != null)
            {
                bool bErrorDetailed = false;

                foreach (CTErrorInfo undetectedErr in errors)
                {
                    if (undetectedErr.ErrorType == CTErrorType.OpenMask && undetectedErr.Net == posLeg)
                    {
                        differentialErr.RelatedPossibleOpenPresent = true;
                        differentialErr.RelatedPossibleOpenNet = posLeg;
                        bErrorDetailed = true;
                        break;
                    }
                }

                if (!bErrorDetailed)
                {
                    differentialErr.RelatedPossibleOpenPresent = true;
                    differentialErr.RelatedPossibleOpenNet = negLeg;
                }
                errors.Remove(undetectedInvShort);
            }
        }

        /// <summary>
        /// For an unterminated pair the differential error is removed when an OpenMask error names
        /// the positive leg, and the inverted short stays in the list. The method returns right
        /// after the removal, so the scan of errors stops there.
        /// </summary>
        void ReAnalyseUnterminatedDiffSignalErrors(CTErrorList errors, RTNetBase posLeg, CTErrorInfo differentialErr)
        {
            if (posLeg != null)
            {
                foreach (CTErrorInfo error in errors)
                {
                    if (error.ErrorType == CTErrorType.OpenMask
                        && error.Net == posLeg)
                    {
                        errors.Remove(differentialErr);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first undetected ShortMask error with exactly two nets that join net1 and
        /// net2 in either order, or null if there is none. An entry's net matches if it is the
        /// given net or if its coupled net is; the given net's own coupled net is not checked.
        /// </summary>
        CTErrorInfo IdentifyUndetectedInvertedShort(CTErrorList errors, RTNetBase net1, RTNetBase net2)
        {
            CTErrorInfo undectectedShort = null;
            foreach (CTErrorInfo error in errors)
            {
                if (error.ShortNets != null
                    && error.ShortNets.Count == 2
                    && error.ErrorType == CTErrorType.ShortMask
                    && error.ErrorUndetected)
                {
                    if (error.ShortNets[0] == net1 || error.ShortNets[0].CoupledNet == net1)
                    {
                        if (error.ShortNets[1] == net2 || error.ShortNets[1].CoupledNet == net2)
                        {
                            undectectedShort = error;
                            break;
                        }
                    }
                    if (error.ShortNets[0] == net2 || error.ShortNets[0].CoupledNet == net2)
                    {
                        if (error.ShortNets[1] == net1 || error.ShortNets[1].CoupledNet == net1)
                        {
                            undectectedShort = error;
                            break;
                        }
                    }
                }
            }
            return undectectedShort;
        }
    }
}
