/*
 * Analyses the recorded connection-test reads and writes for one test mode and turns the faults it
 * finds on each active net into CTErrorInfo entries. DetectFaults is the entry point. It stores
 * the mode in a shared field and folds each pin's reads into per-net stuck flags and Error and
 * ErrorTests bits. It then calls AnalyseFaults to classify each flagged net and CombineShorts to
 * merge linked short reports. Read and Write arrays hold one entry per subtest, four per test,
 * while Driven and ErrorTests hold one entry per test, so index 4 * test + subtest links them.
 * Short candidates are re-tested on hardware by ConfirmShort, which draws fresh analysis test
 * numbers from a counter that AnalyseFaults passes through every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonCS;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.NetAssembly;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;

namespace MELMELIA.ConnectionTest
{
   /// <summary>
   /// Built around one ConnTestCommon. DetectFaults reads its recorded per-net and per-pin data,
   /// and ConfirmShort changes its pin enables and outputs and runs its scans. Errors are returned
   /// only through the CTErrorList passed in.
   /// </summary>
   public class FaultAnalyser
   {
      /// <summary>
      /// The shared test engine. It supplies the active net lists, test counts, configuration flags
      /// and terminated-reference test range, and it is the means by which ConfirmShort sets pins
      /// and reads them back.
      /// </summary>
      private ConnTestCommon m_core;
      /// <summary>
      /// Used only for nets that carry an LVDS error. It fills in the differential error and says
      /// whether an equal one is already in the list.
      /// </summary>
      private DiffSignalFaultAnalyser m_diffSignalAnalyser;
      /// <summary>
      /// Set by DetectFaults before anything else runs, and every ConnTest[m_mode] lookup here
      /// depends on it. Internal methods called from outside therefore see whatever mode the last
      /// DetectFaults call left, or the enum default before any call.
      /// </summary>
      private CTMode m_mode;

      /// <summary>
      /// List of the short errors due to testing detected so far.
      /// </summary>
      internal List<CTErrorInfo> TestDetectShorts;

      /// <summary>
      /// Number of analysis test numbers that ConfirmShort consumed during the last Dot1 analysis;
      /// AnalyseFaults writes it once at its end. Worked: two confirmations that each run all eight
      /// passes leave it at 16.
      /// </summary>
      internal int TotalDot1AnalysisTests { get; private set; }
      /// <summary>
      /// The same count for the last Dot6 analysis.
      /// </summary>
      internal int TotalDot6AnalysisTests { get; private set; }


      /// <summary>
      /// Does not set the mode, so DetectFaults must run before the other methods give results for
      /// a consistent mode.
      /// </summary>
      public FaultAnalyser(ConnTestCommon connTestObject, DiffSignalFaultAnalyser diffSignalAnalyser)
      {
         m_core = connTestObject;
         m_diffSignalAnalyser = diffSignalAnalyser;
      }

      /// <summary>
      /// If the pin is an internal pin break it into downstream Mcd external pins
      /// so that when they are reported they will not be internal pins.
      /// </summary>
      private IActivePin HideInternalMcdPin(IActivePin pin)
      {
         // Only RTPin instances are remapped to their external Mcd pin. Any other IActivePin, and
         // a null argument, is returned unchanged.
         RTPin pinAsRTPin = pin as RTPin;
         if(pinAsRTPin != null)
         {
            // Below may return IActivePin not RTPin.
            return pinAsRTPin.GetExternalMcdPin();
         }
         return pin;
      }

      /// <summary>
      /// Decides where an open sits on a net by splitting its active pins into sets of pins whose
      /// data agree. Returns true once it has decided, even when OpenPin is left null or PinNotSure
      /// is set. Returns false when the net has at most one active pin, when all pins stay mutually
      /// consistent, or when pruning leaves no set that can show the open.
      /// </summary>
      internal bool LocateOpen(RTNetBase net, CTErrorInfo errorStruct)
      {
         List<IActivePin> activePinsConnected = new List<IActivePin>();
         int i;
         int testCount;
         uint test;
         List<List<IActivePin>> equivSets = new List<List<IActivePin>>();
         bool result = false;

         // Imported power and ground nets are judged by their pins' stuck flags alone, not by
         // comparing reads between pins.
         if (net.Category == NetCategory.IMPORTED_PWR_NET || net.Category == NetCategory.IMPORTED_GND_NET)
         {
            result = LocateOpenOnPowerGroundNet(net, errorStruct);
            return result;
         }

         // Only pins that can read or drive take part. Each one gets a fresh ConnectedTo list that
         // serves as scratch space and is reset to null before the normal return.
         foreach(IActivePin pin in net.Pins)
         {
            if(pin.IsInputReady || pin.IsOutputReady)
            {
               activePinsConnected.Add(pin);
               pin.ConnTest[m_mode].ConnectedTo = new List<IActivePin>();
            }
         }

         // With a single active pin there is nothing to compare against, so the method returns
         // false. It still records a logic-involved open when the net's first driver is a logic
         // block and its current input is a pin, taking the first pin of the net's active pin set
         // as the open pin.
         if(activePinsConnected.Count == 1)
         {
            // See if the reading pin is tied to a logic block output and it is the only pin.
            // If it is then it's logic involved in the error, which is this case is an Open.
            RTNet rtNet = net as RTNet;
            if (rtNet != null && rtNet.NetDrivers.Count > 0 && rtNet.NetDrivers[0].IsBlock &&
                  rtNet.CurrentInput != null && rtNet.CurrentInput.IsPin)
            {
               errorStruct.LogicInvolvedInOpenError = true;
               foreach(IActivePin pin in rtNet.ConnTest[m_mode].ActivePins)
               {
                  errorStruct.OpenPin = HideInternalMcdPin(pin);
                  break;
               }
            }
            return false;
         }

         // Starts by assuming every pin is connected to every pin, itself included, and the
         // pruning below removes pairs whose data contradict that. Keeping each pin in its own
         // list matters: pins whose surviving lists are identical fall into the same set below.
         foreach(IActivePin actPin in activePinsConnected)
         {
            foreach (IActivePin actPinInner in activePinsConnected)
            {
               actPin.ConnTest[m_mode].ConnectedTo.Add(actPinInner);
            }
         }

         // This is a count of subtests, because the loop indexes the per-subtest Write and Read
         // arrays with it.
         testCount = m_mode == CTMode.Dot6 ? m_core.TotalDot6Tests : m_core.TotalDot1Tests;

         // Prune invalid pin data. Invalid indicates:
         // 1) Both pins were written differently, so any faults inbetween were due to faults on the data, not the connection test.
         // 2) Different readings on free pins (driven bit says no driver), so short in offboard between pins.
         for(test = 0; test < testCount; test++)
         {
            // Tests in which no pin drove give no evidence and are skipped. The loop stops at the
            // first writer, so the count is only ever 0 or 1.
            int writtenPinCount = 0;
            foreach(IActivePin activePin in activePinsConnected)
            {
               CTPinInfo pinInfo = activePin.ConnTest[m_mode];
               if(pinInfo.Write != null && pinInfo.Write[test] != CTValue.FLOAT_VALUE)
               {
                  writtenPinCount++;
                  break;
               }
            }
            if (writtenPinCount != 0)
            {
               // Sorting into "Stuck" type groups based on written values.
               for (i = 0; i < activePinsConnected.Count - 1; i++)
               {
                  // Only pairs with i < j are visited, so each pair is handled once. The pin at
                  // the lower index decides whether it is treated as the writer or the reader of
                  // the pair.
                  CTPinInfo data1 = activePinsConnected[i].ConnTest[m_mode];
                  if (data1.Write != null && data1.Write[test] != CTValue.FLOAT_VALUE)
                  {
                     for (int j = i + 1; j < activePinsConnected.Count; j++)
                     {
                        CTPinInfo data2 = activePinsConnected[j].ConnTest[m_mode];
                        // A later pin that read a value other than the one pin i wrote cannot be
                        // on the same side of the open. Worked: A writes DETECT1 and C reads
                        // DETECT0, so A and C drop each other.
                        if (data2.Read != null && data2.Read[test] != CTValue.FLOAT_VALUE &&
                           data2.Read != null && data1.Write != null && data2.Read[test] != data1.Write[test])
                        {
                           data1.ConnectedTo.Remove(activePinsConnected[j]);
                           data2.ConnectedTo.Remove(activePinsConnected[i]);
                        }
                     }
                  }
                  else if (data1.Read != null && data1.Read[test] != CTValue.FLOAT_VALUE)
                  {
                     // Pin i read but did not write. It is separated from any later pin that wrote
                     // a different value. It is also separated from a later pin that only read,
                     // when the two reads differ and the net's Driven entry for this test (index
                     // test / 4) is nonzero.
                     for (int j = i + 1; j < activePinsConnected.Count; j++)
                     {
                        CTPinInfo data2 = activePinsConnected[j].ConnTest[m_mode];
                        if (data2.Write != null && data2.Write[test] != CTValue.FLOAT_VALUE)
                        {
                           if (data1.Read[test] != data2.Write[test])
                           {
                              data1.ConnectedTo.Remove(activePinsConnected[j]);
                              data2.ConnectedTo.Remove(activePinsConnected[i]);
                           }
                        }
                        else if (net.ConnTest[m_mode].Driven[test / 4] != 0 && data2.Read != null && data1.Read[test] != data2.Read[test])
                        {
                           data1.ConnectedTo.Remove(activePinsConnected[j]);
                           data2.ConnectedTo.Remove(activePinsConnected[i]);
                        }
                     }
                  }
               }
            }
         }

         // Break List into sublists according to data.
         for (i = 0; i < activePinsConnected.Count; i++)
         {
            // Each pin's surviving ConnectedTo list is compared with the sets gathered so far by
            // size and membership, ignoring order. A list not seen yet becomes a new set, so pins
            // with identical lists share one set.
            bool match = false;
            List<IActivePin> equivSet;
            CTPinInfo data = activePinsConnected[i].ConnTest[m_mode];
            foreach (List<IActivePin> listCheck in equivSets)
            {
               if (listCheck.Count == data.ConnectedTo.Count)
               {
                  match = true;
                  foreach (IActivePin actPin in data.ConnectedTo)
                  {
                     bool found = false;
                     foreach (IActivePin actPinInner in listCheck)
                     {
                        if (actPinInner == actPin)
                        {
                           found = true;
                           break;
                        }
                     }
                     if (!found)
                     {
                        match = false;
                     }
                  }
                  if (match)
                  {
                     break;
                  }
               }
            }
            if (!match)
            {
               equivSet = new List<IActivePin>(data.ConnectedTo);
               equivSets.Add(equivSet);
            }
         }

         // More than one set means the pins do not all agree. A single set means the data show no
         // open, and result stays false.
         if (equivSets.Count > 1)
         {
            // Every pin appears in at least one set, the one equal to its own list, so sizes that
            // sum to the pin count mean the sets do not overlap. serialPin ends up as the last
            // single-pin set found.
            int totalCount = 0;
            IActivePin serialPin = null;
            foreach (List<IActivePin> listCheck in equivSets)
            {
               totalCount += listCheck.Count;
               if (listCheck.Count == 1)
               {
                  serialPin = listCheck[0];
               }
            }

            // Worked: pins A, B and C, with A writing 1, B reading 1 and C reading 0 in a driven
            // test, leave the lists {A,B}, {A,B} and {C}. The sets {A,B} and {C} sum to 3 with C
            // alone, so C is reported as the open pin.
            if (totalCount == activePinsConnected.Count)
            {
               // Nothing detected by connection test between these sets, so can't say where the open is.
               // Report something close to the appropriate one (lets not go down to the precision level of this
               // test's usual approximation code).
               // 1) There are three pins, two on each side of an open. - say the open is where the pair of pins is.
               if (serialPin != null && totalCount > 2)
               {
                  // Split off each set of totally unconnected sets of pins --> which previous pin out of a set is connected to the surviving pin.
                  errorStruct.OpenPin = HideInternalMcdPin(serialPin);
                  result = true;
               }
               else
               {
                  // There are just two extra sets the pins on the left and right hand sides of the open.
                  // This doesn't give us information about where to put the open, so just report it somewhere.
                  errorStruct.OpenPin = null;
                  result = true;
               }
            }
            else
            {
               // Remove sets of equiv classes with no pins for the faulty net that can detect the open.
               for (i = 0; i < equivSets.Count; i++)
               {
                  if (equivSets[i].Count == activePinsConnected.Count)
                  {
                     // Contains all pins, meaning no information to determine its origin.
                     equivSets.RemoveAt(i--);
                  }
                  else
                  {
                     // If there are no output pins, set cannot be faulty.
                     bool noInput = true;
                     // A set survives only if it holds at least one input-ready pin and at least
                     // one output-ready pin; a single pin may satisfy both.
                     bool noOutput = true;
                     foreach (IActivePin pin in equivSets[i])
                     {
                        if (pin.IsInputReady)
                        {
                           noInput = false;
                        }
                        if (pin.IsOutputReady)
                        {
                           noOutput = false;
                        }
                     }
                     if (noInput || noOutput)
                     {
                        equivSets.RemoveAt(i--);
                     }
                  }
               }

               if (equivSets.Count > 0)
               {
                  // The open is reported at the pin missing from the one set that holds all other pins.
                  List<IActivePin> equivSetWithOneRemainingPin = null;
                  // Counts the sets that miss exactly one active pin. The missing pin is a clear
                  // answer only when there is exactly one such set.
                  int setLengthTwoCount = 0;
                  foreach (List<IActivePin> set in equivSets)
                  {
                     if (set.Count == activePinsConnected.Count - 1)
                     {
                        equivSetWithOneRemainingPin = set;
                        setLengthTwoCount++;
                     }
                  }
                  if (setLengthTwoCount == 1)
                  {
                     bool found = false;
                     // Stops at the first active pin that is absent from that set, and that pin is
                     // the one reported.
                     for (i = 0; i < activePinsConnected.Count; i++)
                     {
                        found = false;
                        foreach (IActivePin pin in equivSetWithOneRemainingPin)
                        {
                           if (activePinsConnected[i] == pin)
                           {
                              found = true;
                              break;
                           }
                        }
                        if (!found)
                        {
                           break;
                        }
                     }
                     errorStruct.OpenPin = HideInternalMcdPin(activePinsConnected[i]);
                     result = true;
                  }
                  else
                  {
                     // Report an open somewhere regardless.
                     errorStruct.OpenPin = null;
                     errorStruct.PinNotSure = true;
                     result = true;
                  }
               }
            }
         }
         // Resets the scratch lists so that later calls start from fresh ConnectedTo data.
         for(i = 0; i < activePinsConnected.Count; i++)
         {
            activePinsConnected[i].ConnTest[m_mode].ConnectedTo = null;
         }
         return result;
      }

      /// <summary>
      /// Looks for the open pin on a net that has a pull value. In any test where the net was
      /// undriven and its DC or AC read was DISABLE, or the two reads disagreed, the first readable
      /// pin that read the pull level is reported. Returns false for nets that are not RTNet, have
      /// no pull type, or have no such pin. AnalyseFaults ignores the return value and reports PULL
      /// either way.
      /// </summary>
      private bool LocateOpenOnPulledNet(RTNetBase net, CTErrorInfo errorStruct, CTMode mode)
      {
         List<IActivePin> activePinsConnected = new List<IActivePin>();
         FloatValue pullType = FloatValue.None;
         if (net is RTNet)
         {
            pullType = net.Float;
         }
         else
         {
            return false;
         }
         if (pullType == FloatValue.None)
         {
            return false;
         }
         foreach (IActivePin pin in net.Pins)
         {
            if (pin.IsInputReady || pin.IsOutputReady)
            {
               activePinsConnected.Add(pin);
            }
         }
         CTNetInfo netCT = net.ConnTest[mode];
         // Driven has one entry per test. The four subtests of test testNo sit at 4 * testNo +
         // subTest in the net's Read and ReadAC arrays and in each pin's Read array.
         for (int testNo = 0; testNo < netCT.Driven.Length; testNo++)
         {
            if(netCT.Driven[testNo] == CTNetDrive.UNDRIVEN)
            {
               for(int subTest = 0; subTest < 4; subTest++)
               {
                  int index = 4 * testNo + subTest;
                  if(netCT.Read[index] == CTValue.DISABLE || netCT.ReadAC[index] == CTValue.DISABLE || (netCT.Read[index] != netCT.ReadAC[index] &&
                      netCT.Read[index] != CTValue.FLOAT_VALUE && netCT.ReadAC[index] != CTValue.FLOAT_VALUE))
                  {
                     foreach(IActivePin pin in activePinsConnected)
                     {
                        // Pins that cannot read are skipped. A self-monitoring output counts as a
                        // reader only when it is output-ready.
                        if ((pin.IsInputReady || (pin.IsSelfMonitoringOutput && pin.IsOutputReady)))
                        {
                           // Because && binds tighter, the test reads as (DETECT1 on a pull-up
                           // net) or (DETECT0 on a pull-down net). Worked: on a pull-up net, the
                           // first pin that read DETECT1 in a flagged subtest is returned at once,
                           // even if later pins also match.
                           if ((pin.ConnTest[mode].Read[4 * testNo + subTest] == CTValue.DETECT1 && pullType == FloatValue.PullUp) ||
                                 pin.ConnTest[mode].Read[4 * testNo + subTest] == CTValue.DETECT0 && pullType == FloatValue.PullDown)
                           {
                              // Another pin is reading the opposite value, thus this pin is broken.
                              errorStruct.OpenPin = HideInternalMcdPin(pin);
                              return true;
                           }
                        }
                     }
                  }
               }
            }
         }
         return false;
      }

      /// <summary>
      /// Collects, as external Mcd pins, every pin with data whose own stuck flag shows it did not
      /// stay at the supply level: not Stuck1 on power, not Stuck0 on ground. One such pin becomes
      /// OpenPin. Several leave OpenPin null and are listed in OpenPinsInPwrGndNetOpen. None gives
      /// false.
      /// </summary>
      private bool LocateOpenOnPowerGroundNet(RTNetBase net, CTErrorInfo errorStruct)
      {
         List<IActivePin> activePinsConnected = new List<IActivePin>();
         foreach (IActivePin pin in net.Pins)
         {
            if (pin.ConnTest[m_mode] != null)
            {
               if(net.Category == NetCategory.IMPORTED_PWR_NET && pin.ConnTest[m_mode].Stuck1 == false)
               {
                  activePinsConnected.Add(HideInternalMcdPin(pin));
               }
               else if(net.Category == NetCategory.IMPORTED_GND_NET && pin.ConnTest[m_mode].Stuck0 == false)
               {
                  activePinsConnected.Add(HideInternalMcdPin(pin));
               }
            }
         }
         if (activePinsConnected.Count == 1)
         {
            errorStruct.OpenPin = activePinsConnected[0];
            return true;
         }
         else if(activePinsConnected.Count > 1)
         {
            errorStruct.OpenPin = null;
            errorStruct.OpenPinsInPwrGndNetOpen = activePinsConnected;
            return true;
         }
         return false;
      }

      /// <summary>
      /// Reports which levels were written onto the net across the four subtests of test testNo;
      /// FLOAT_VALUE, DISABLE and any other value set neither flag. Callers receive drove0 into
      /// nonFloaterDriven and drove1 into floaterDriven.
      /// </summary>
      private void GetNetDriveValues(CTNetInfo netCT, int testNo, out bool drove0, out bool drove1)
      {
         drove0 = false;
         drove1 = false;
         for(int subTest = 0; subTest < 4; subTest++)
         {
            if (netCT.Write[testNo * 4 + subTest] == CTValue.DETECT1)
            {
               drove1 = true;
            }
            else if(netCT.Write[testNo * 4 + subTest] == CTValue.DETECT0)
            {
               drove0 = true;
            }
         }
      }

      /// <summary>
      /// Inverts only DETECT0 and DETECT1. DISABLE and FLOAT_VALUE map to themselves, so
      /// comparisons against them are unchanged. Any other CTValue throws
      /// InvalidOperationException, which propagates out of the short search that called it.
      /// </summary>
      private CTValue OppositeValue(CTValue writeValue)
      {
         switch (writeValue)
         {
            case CTValue.DETECT0:
               return CTValue.DETECT1;
            case CTValue.DETECT1:
               return CTValue.DETECT0;
            case CTValue.DISABLE:
               return CTValue.DISABLE;
            case CTValue.FLOAT_VALUE:
               return CTValue.FLOAT_VALUE;
            default:
               throw new InvalidOperationException("Invalid write value.");
         }
      }

      /// <summary>
      /// This is not a 100% answer, because it is not certain the short
      /// was active at netcheck check time, but it is a good indicator at least.
      /// </summary>
      internal bool CheckNetReadsSameAsOtherDuringErrorAtLeastOnce(RTNetBase net1, RTNetBase net2)
      {
         RTNetBase net1a, net2a;
         net1a = net1;
         net2a = net2;

         for (int i = 0; i < 2; i++)
         {
            CTNetInfo net1aCT = net1a.ConnTest[m_mode];
            CTNetInfo net2aCT = net2a.ConnTest[m_mode];
            // Each write test.
            for (int writeTest = 0; writeTest < net1aCT.ErrorTests.Length; writeTest++)
            {
               if (net1aCT.ErrorTests[writeTest] > 0)
               {
                  bool networksNotDiff = true;
                  bool evidenceToBelieveNetsAreDifferent = false; // If they don't read any values corresponding to subtest writes all the time,
                                                                  // they can't be telling us anything.
                  for (int subTest = 0; subTest < 4; subTest++)
                  {
                     // A net whose DC and AC reads are both FLOAT_VALUE falls back to its own
                     // written value. Worked: net 1 reads DETECT1 while net 2 reads nothing but
                     // wrote DETECT1, so net 2 counts as DETECT1, the two agree and the subtest
                     // gives evidence.
                     CTValue readAndCheck1 = net1aCT.Read[writeTest * 4 + subTest],
                        readAndCheck1ac = net1aCT.ReadAC[writeTest * 4 + subTest],
                        readAndCheck2 = net2aCT.Read[writeTest * 4 + subTest],
                        readAndCheck2ac = net2aCT.ReadAC[writeTest * 4 + subTest];

                     if (readAndCheck1 == CTValue.FLOAT_VALUE && readAndCheck1ac == CTValue.FLOAT_VALUE)
                     {
                        readAndCheck1 = net1aCT.Write[writeTest * 4 + subTest];
                     }
                     if (readAndCheck2 == CTValue.FLOAT_VALUE && readAndCheck2ac == CTValue.FLOAT_VALUE)
                     {
                        readAndCheck2 = net2aCT.Write[writeTest * 4 + subTest];
                     }

                     bool net1IsReadable = readAndCheck1 != CTValue.FLOAT_VALUE;
                     bool net1IsReadableAC = readAndCheck1ac != CTValue.FLOAT_VALUE;
                     bool net2IsReadable = readAndCheck2 != CTValue.FLOAT_VALUE;
                     bool net2IsReadableAC = readAndCheck2ac != CTValue.FLOAT_VALUE;
                     if (net1IsReadable)
                     {
                        // Net 1's DC value, when readable, is compared with both of net 2's
                        // values. Net 1's AC value takes over only when net 1 has no DC value.
                        if ((net2IsReadable && readAndCheck1 != readAndCheck2) || (net2IsReadableAC && readAndCheck1 != readAndCheck2ac))
                        {
                           networksNotDiff = false;
                        }
                     }
                     else if (net1IsReadableAC)
                     {
                        if ((net2IsReadableAC && readAndCheck1ac != readAndCheck2ac) || (net2IsReadable && readAndCheck1ac != readAndCheck2))
                        {
                           networksNotDiff = false;
                        }
                     }
                     if (((net1IsReadable | net1IsReadableAC) && (net2IsReadable | net2IsReadableAC)))
                     {
                        evidenceToBelieveNetsAreDifferent = true;
                     }
                  }
                  if (evidenceToBelieveNetsAreDifferent && networksNotDiff)
                  {
                     return true;
                  }
               }
            }
            net1a = net2;
            net2a = net1;
         }
         return false;
      }

      /// <summary>
      /// Check if the valuse the read with iteration differ depending
      /// on whether there is an inverted error or not,
      /// Warning: This assumes that iteration numbers where readVal
      /// was not DET0/1 pulled have already been eliminated.
      /// </summary>
      private static bool CheckNetIterationValue(CTValue readValue, int iteration, bool inverted)
      {
         bool readVal1 = (readValue == CTValue.DETECT1);
         if (inverted)
         {
            // Eliminate same vals. DET0 == 0. DET1 == 1.
            if (readVal1 == ((iteration & 1) > 0))
            {
               return false;
            }
         }
         else
         {
            // Eliminate opposite vals.
            if (readVal1 == (((iteration + 1) & 1) > 0))
            {
               return false;
            }
         }
         return true;
      }

      /// <summary>
      /// Sets readNet once any readable pin has analysis data for testNo with a non-float read, and
      /// returns whether that read fits the pass. Pins that cannot read, or have no usable data for
      /// testNo, return true so they never count against the short. Since &amp;&amp; binds first,
      /// an input-ready pin qualifies on its own, while a self-monitoring output must also be
      /// output-ready.
      /// </summary>
      private bool ReadShortNetIterationValue(IActivePin pin, int i, int testNo, bool inverted, ref bool readNet)
      {
         if (pin.IsInputReady || pin.IsSelfMonitoringOutput && pin.IsOutputReady)
         {
            CTStepData data;
            if (pin.ConnTest[m_mode].AnalysisData.TryGetValue(testNo, out data) && data.ReadVal != CTValue.FLOAT_VALUE)
            {
               readNet = true;
               return CheckNetIterationValue(data.ReadVal, i, inverted);
            }
         }
         { // If the pin was not read, then that iteration value cannot possibly be the cause of that pin's error.
            return true;
         }
      }

      /// <summary>
      /// May get multiple net short errors, this detects which are legit.
      /// If there are three nets called A, B, C, this is the analysis used:
      /// Assuming short has been detected across A at bit 387, and some time after.
      /// 
      /// Iteration:       Write  Read
      /// Checking for shorts PROPAGATING TO A:
      /// 0      B              A
      /// 1      C              A
      /// 2                     B
      /// 
      /// Attempted check for shorts PROPAGATING FROM A (may often be eliminated):
      /// 3            A        C
      /// 4                     B
      /// 5      not(A)         A
      /// 6                     C
      ///
      /// Checking for multiple short content WIRED OR BACKWARDS on short nets:
      /// 7            A        
      /// 8                     B
      /// 9                     A
      /// </summary>
      private bool ConfirmShort(RTNetBase outputNet, RTNetBase inputNet, bool inverted, ref int testNo)
      {
         // Re-tests a suspected short on hardware. The output net's pins are driven alternately 0
         // and 1 for up to eight passes while the input net is read. The short is confirmed only
         // if some read was seen and every read fitted its pass. testNo is shared with the caller
         // and advances by one per pass, so each pass gets its own analysis test number and later
         // calls continue from there.
         int i, pass;
         CTNetInfo outputNetCT = outputNet.ConnTest[m_mode];
         CTNetInfo inputNetCT = inputNet.ConnTest[m_mode];
         RTNetBase checkWireOrOtherNet = null;
         bool driveOtherShortedNets = true;
         bool readOutputNet = true;
         bool outputPinsEnabled = false;
         bool readNet = false;
         bool otherNetsInvolved = false;

         if (outputNet.IsConstantNet || outputNet.IsCategorised)
         {
            // A constant net could only be the result of an offboard drive short, which we
            // avoid reporting.
            // Also a categorised net cannot drive another net.
            return false;
         }

         if (!inverted && !CheckNetReadsSameAsOtherDuringErrorAtLeastOnce(outputNet, inputNet))
         {
            // Never tested together during a push or pull error. Can't have driven once, so is a false positive.
            return false;
         }

         // As well as pull pin detect sequence, in case any pins are enabled.
         m_core.SetAllPinsDisableNoConstant();

         // i.e. Not done for inputs.
         List<IActivePin> constNetPins = m_mode == CTMode.Dot6 ? m_core.Dot6ConstNetDrivers : m_core.ConstNetDrivers;

         // We need to account for logic driving constant networks, which will be faulty in some cases.
         // We should first set every driver to the driving value.
         for (i = 0; i < constNetPins.Count; i++)
         {
            // Constant-net drivers are set to their net's constant value, which is 1 unless it is
            // LogicLow, and enabled, so constant nets keep their level during the passes.
            IActivePin curr = constNetPins[i];
            RTNet net = curr.Net;
            curr.SetOutput(net.ConstantValue != DriveValue.LogicLow);
            m_core.SetPinEnable(curr, true, m_mode);
         }

         // Prepares the rest of the hardware before any pass runs: the AC selection cells,
         // buffered nets driven low, and every logic block put in its default state with its
         // values placed on its nets.
         m_core.SetACSelectionCells(m_mode);

         m_core.SetBufNets(DriveValue.LogicLow, m_mode);
         foreach (RTLogicBlock block in m_core.LogicBlocks)
         {
            block.PickDefaultState();
            m_core.SetBlockValuesOntoNets(block, false, m_mode, 0);
         }

         // For a differential net, the partner half is driven in antiphase during the passes. It
         // is either the dictionary value stored under outputNet or, when outputNet is itself a
         // value, the net FindPosNet returns. If outputNet is both a key and a value, the
         // FindPosNet result wins because it is assigned second.
         Dictionary<RTNetBase, RTNetBase> diffNets = (m_mode == CTMode.Dot1 ? m_core.DiffInputNets : m_core.DiffInputDot6Nets);
         if (m_core.Config.ForceComCtrlDifferentialSignals)
         {
            if (diffNets.ContainsKey(outputNet))
            {
               checkWireOrOtherNet = diffNets[outputNet];
            } // If it is the positive half of a differential signal, then it may be possible to test by using the otherway through the differential net.
            if (diffNets.ContainsValue(outputNet))
            {
               checkWireOrOtherNet = m_core.FindPosNet(outputNet, diffNets, m_mode);
            }
         }

         // By forcing values past this point, we will be testing the network including the fault.
         foreach (IActivePin pin in outputNetCT.ActivePins)
         {
            // A tristate output is enabled only if CheckCommonControl reports has as true for its
            // control cell; otherwise it is skipped. Limited-concurrency pins and pins that are
            // not output-ready are never enabled here.
            if (pin.IsTristateOutputPin)
            {
               RTPin rtPin = pin as RTPin;
               if(rtPin != null)
               {
                  bool has;
                  bool usePolarity;
                  m_core.CheckCommonControl(rtPin.ScanCellC, out has, out usePolarity, -1, m_mode);
                  if(!has)
                  {
                     continue;
                  }
               }
            }

            if (!pin.IsLimitedConcurrencyPin && pin.IsOutputReady)
            {
               m_core.SetPinEnable(pin, true, m_mode);
               outputPinsEnabled = true;
            }
         }

         // The partner net's default driver sets two flags: readOutputNet, which enables it now,
         // and driveOtherShortedNets, which disables it after the passes. A driver that is not an
         // RTPin, such as one on a power net, leaves both flags true. No partner at all clears
         // both.
         IActivePin otherDrivePin = checkWireOrOtherNet == null ? null : checkWireOrOtherNet.ConnTest[m_mode].DefaultDriver;
         RTPin defaultDrivePin = otherDrivePin as RTPin;
         // May be non RTPin sources such as power nets.
         if(defaultDrivePin != null)
         {
            if(defaultDrivePin.ScanCellC != null)
            {
               m_core.CheckCommonControl(defaultDrivePin.ScanCellC, out readOutputNet, out driveOtherShortedNets, -1, m_mode);
            }
            else
            {
               driveOtherShortedNets = false;
            }
            if (defaultDrivePin.ScanCellO == null)
            {
               readOutputNet = false;
            }
         }
         else if(otherDrivePin == null)
         {
            readOutputNet = false;
            driveOtherShortedNets = false;
         }
         if (readOutputNet)
         {
            m_core.SetPinEnable(otherDrivePin, true, m_mode);
         }

         // With no output pin enabled, nothing can drive the short, so it cannot be confirmed.
         // testNo is left unchanged on this path.
         if (!outputPinsEnabled)
         {
            return false;
         }

         // Pass p drives the output net to p % 2 (0, 1, 0, and so on) and the partner net to the
         // inverse. External pins are checked against the current testNo right after the scan.
         // JTAG reads are checked as belonging to pass p - 1 and testNo - 1, so pass 0 checks only
         // external pins, and the last pass's JTAG data are read after the loop.
         for (pass = 0; pass < 8; pass++)
         {
            m_core.SetInputValueOnAllReadableACPins(testNo, m_mode);
            foreach (IActivePin pin in outputNetCT.ActivePins)
            {
               if (pin.IsOutputReady)
               {
                  pin.SetOutput((pass % 2) == 1);
               }
            }
            if (checkWireOrOtherNet != null)
            {
               foreach (IActivePin pin in checkWireOrOtherNet.ConnTest[m_mode].ActivePins)
               {
                  if (pin.IsOutputReady)
                  {
                     pin.SetOutput((pass % 2) == 0);
                  }
               }
            }

            // Output recording is skipped only when OutputFullData is NO.
            if (m_core.Config.OutputFullData != ConditionalDecision.NO)
            {
               m_core.RecordOutputs(testNo, true, m_mode);
            }
            m_core.ScanForcedAndUpdateExternalHardware();
            m_core.ReadFullFuncExternalPinInputs(testNo, true, m_mode);

            if (pass > 0)
            {
               m_core.ReadInputs(testNo-1, true, m_mode);
               // Every net other than the pair has its analysis entries for the previous test
               // marked FaultDisproven.
               MarkShortSurroundingNetsNotFaulty(inputNet, outputNet, (testNo - 1), false);
            }
            foreach (IActivePin pin in inputNetCT.ExternalPins)
            {
               // Limited-concurrency external pins are not checked. Any read that contradicts the
               // pass sets otherNetsInvolved, which ends the passes early.
               if (!pin.IsLimitedConcurrencyPin &&
                     !ReadShortNetIterationValue(pin, pass, testNo, inverted, ref readNet))
               {
                  otherNetsInvolved = true;
               }
            }
            if(pass > 0)
            {
               // The output net's pins have their entries for the previous test marked disproven.
               // Input-net JTAG pins are marked only once a contradiction has been seen, and from
               // then on every remaining pin in this loop is marked too.
               ClearMarkedFaultOnNet(outputNetCT, (testNo - 1));
               foreach (IActivePin pin in inputNetCT.JtagPins)
               {
                  if (!ReadShortNetIterationValue(pin, (pass - 1), (testNo - 1), inverted, ref readNet))
                  {
                     otherNetsInvolved = true;
                  }
                  if (otherNetsInvolved)
                  {
                     ClearMarkedFaultOnPin(pin, (testNo - 1));
                  }
               }
            }
            // Incremented before the break, so the number of the failing pass still counts toward
            // the caller's total.
            testNo++;
            if (otherNetsInvolved)
            {
               break;
            }
         }
         // The partner driver is disabled only when driveOtherShortedNets is true. One more scan
         // follows so that the last pass's JTAG reads can be collected.
         if(driveOtherShortedNets)
         {
            m_core.SetPinEnable(otherDrivePin, false, m_mode);
         }
         m_core.ScanForcedAndUpdateExternalHardware();

         // Combination has to read same at least once as error for it to be included.
         m_core.ReadInputs(testNo-1, true, m_mode);

         foreach (IActivePin readPin in inputNetCT.JtagPins)
         {
            // Checks the final pass's JTAG reads. Unlike the loop above, it stops at the first
            // contradiction.
            if (!ReadShortNetIterationValue(readPin, (pass - 1), (testNo - 1), inverted, ref readNet))
            {
               otherNetsInvolved = true;
               ClearMarkedFaultOnPin(readPin, (testNo - 1));
               break;
            }
         }

         // With nextTestToo set, surrounding nets are also disproven at testNo, one past the last
         // number a pass used.
         MarkShortSurroundingNetsNotFaulty(inputNet, outputNet, (testNo - 1), true);
         ClearMarkedFaultOnNet(outputNetCT, (testNo - 1));
         // Test for fault still having driven/ read at least once earlier to justify fault's existence.
         if (!readNet || otherNetsInvolved)
         {
            return false;
         }
         else
         {
            return true;
         }
      }

      /// <summary>
      /// Sets FaultDisproven on the pin's analysis entry for testNo. A pin with no entry for that
      /// number is left alone.
      /// </summary>
      private void ClearMarkedFaultOnPin(IActivePin pin, int testNo)
      {
         CTStepData pinData;
         if (pin.ConnTest[m_mode].AnalysisData.TryGetValue(testNo, out pinData))
         {
            pinData.FaultDisproven = true;
         }
      }

      private void ClearMarkedFaultOnNet(CTNetInfo netInfo, int testNo)
      {
         foreach (IActivePin pin in netInfo.ActivePins)
         {
            ClearMarkedFaultOnPin(pin, testNo);
         }
      }

      /// <summary>
      /// Walks every active net of the current mode, using the Dot6 list in Dot6, and sets
      /// FaultDisproven on each active pin's entry for testNo, and also for testNo + 1 when
      /// nextTestToo is set. The two nets under test are skipped, so their entries stay as they
      /// are.
      /// </summary>
      private void MarkShortSurroundingNetsNotFaulty(RTNetBase inputNet, RTNetBase outputNet, int testNo, Boolean nextTestToo)
      {
         List<RTNetBase> activeNets;
         // Clear other net faults
         if(m_mode != CTMode.Dot6)
         {
            activeNets = m_core.AllActiveNets;
         }
         else
         {
            activeNets = m_core.AllActiveNetsInDot6Tests;
         }
         foreach (RTNetBase net in activeNets)
         {
            if (net != outputNet && net != inputNet)
            {
               foreach (IActivePin pin in net.ConnTest[m_mode].ActivePins)
               {
                  CTStepData pinData;
                  if (pin.ConnTest[m_mode].AnalysisData.TryGetValue(testNo, out pinData))
                  {
                     pinData.FaultDisproven = true;
                  }
                  if (nextTestToo && pin.ConnTest[m_mode].AnalysisData.TryGetValue((testNo + 1), out pinData))
                  {
                     pinData.FaultDisproven = true;
                  }
               }
            }
         }
      }

      /// <summary>
      /// Filters shortedNets in place, which also changes the caller's list. A candidate is
      /// examined only if it shares the net's non-null terminated-reference net and a
      /// terminated-reference range is set (first number &gt; 0). It is taken out if
      /// RefTermTestingDataValid fails for the pair, or if the two nets read differing values on
      /// any test in the range. Returns true exactly when no candidates are left; candidates that
      /// were not examined stay in the list.
      /// </summary>
      internal bool IsShortIgnorable(RTNetBase net, List<RTNetBase> shortedNets)
      {
         CTNetInfo netData = net.ConnTest[m_mode];
         RTNetBase inputTerminatedTo = net.RefTerminatedTo;

         List<RTNetBase> nonIgnorables = new List<RTNetBase>();
         foreach (RTNetBase testNet in shortedNets)
         {
            CTNetInfo testNetData = testNet.ConnTest[m_mode];
            if (testNet.RefTerminatedTo != null && inputTerminatedTo == testNet.RefTerminatedTo)
            {
               if (testNet.RefTerminatedTo == null || testNet.RefTerminatedTo.Category == NetCategory.UNTESTED)
               {
                  if (m_core.FirstTermRefTestNo[(int)m_mode] > 0)
                  {
                     if (!netData.RefTermTestingDataValid(testNetData, m_core.FirstTermRefTestNo[(int)m_mode], m_core.LastTermRefTestNo[(int)m_mode]))
                     {
                        nonIgnorables.Add(testNet);
                        continue;
                     }

                     // The range is inclusive at both ends. A candidate can be added to
                     // nonIgnorables once per differing test, and the extra Remove calls below
                     // then find nothing to remove.
                     for (int testNo = m_core.FirstTermRefTestNo[(int)m_mode]; testNo <= m_core.LastTermRefTestNo[(int)m_mode]; testNo++)
                     {
                        if (netData.NetsReadDifferingValueOnTest(testNetData, testNo))
                        {
                           nonIgnorables.Add(testNet);
                        }
                     }
                  }
               }
            }
         }
         foreach (RTNetBase removeNet in nonIgnorables)
         {
            shortedNets.Remove(removeNet);
         }
         if (shortedNets.Count == 0)
         {
            return true;
         }
         return false;
      }

      /// <summary>
      /// Fills both candidate lists with the same nets and clears their CausedError and
      /// CausedInvertedError flags, so flags set while analysing an earlier net do not carry over.
      /// </summary>
      private void GetNetsToConsiderForShorts(RTNetBase net, List<RTNetBase> shortedNets, List<RTNetBase> invertedShortNets, bool findDominant)
      {
         List<RTNetBase> activeNets = new List<RTNetBase>();
         // Unless interboard shorts are checked, a candidate must share the net's board name, and
         // a null name on either side passes. The source list is ActiveNets in Dot1 and
         // AllActiveNetsInDot6Tests in Dot6.
         if (!m_core.Config.CheckInterboardShorts)
         {
            if (m_mode == CTMode.Dot1)
            {
               foreach (RTNetBase testNet in m_core.ActiveNets)
               {
                  if (testNet.BoardName == null || net.BoardName == null || testNet.BoardName == net.BoardName)
                  { // Offboard nets not removed from active nets structure.
                     activeNets.Add(testNet);
                  }
               }
            }
            else
            {
               foreach (RTNetBase testNet in m_core.AllActiveNetsInDot6Tests)
               {
                  if (testNet.BoardName == null || net.BoardName == null || (testNet.BoardName == net.BoardName))
                  {
                     activeNets.Add(testNet);
                  }
               }
            }
         }
         else
         {
            // All nets being considered.
            if (m_mode == CTMode.Dot1)
            {
               activeNets = m_core.ActiveNets;
            }
            else
            {
               activeNets = m_core.AllActiveNetsInDot6Tests;
            }
         }

         // Keeps only nets with more than one pin on a board whose type is not OFFBOARD.
         if (m_core.Config.IgnoreShortsOnUnconnectedPins)
         {
            activeNets = activeNets.Where(n =>
               n.Pins.Where(p => p.Component.Board.Type != BoardType.OFFBOARD).Count() > 1)
               .ToList();
         }

         for (int i = 0; i < activeNets.Count; i++)
         {
            RTNetBase testNet = activeNets[i];
            if (testNet != net)
            {
               // In the recessive search (findDominant false), a candidate is kept only when
               // CheckAllNets is set, or either net is a super net, or either net has grouped
               // output pins. The dominant search keeps every other net.
               if (!(findDominant || m_core.Config.CheckAllNets || testNet.IsSuperNet || net.IsSuperNet || net.GroupedOutputPinCount != 0 || testNet.GroupedOutputPinCount != 0))
               {
                  continue;
               }
               CTNetInfo testNetCT = testNet.ConnTest[m_mode];

               testNetCT.CausedError = false;
               testNetCT.CausedInvertedError = false;
               shortedNets.Add(testNet);
               invertedShortNets.Add(testNet);
            }
         }
      }

      /// <summary>
      /// Looks for another net shorted to this one. Over each subtest outside the
      /// terminated-reference range, candidates whose writes or reads contradict this net's data
      /// are dropped. Survivors that showed a link are re-tested by ConfirmShort, and a confirmed
      /// SHORT beats an INVERTED_SHORT. Returns true with ErrorType set for a short, an ignorable
      /// short or an open; ignorable is true only in the ignorable case.
      /// </summary>
      private bool FindRecessiveShort(RTNetBase net, CTErrorInfo errorStruct, out bool ignorable, ref int analysisTestNo)
      {
         uint subTest;
         int testCount;
         List<RTNetBase> shortedNets = new List<RTNetBase>();
         List<RTNetBase> invertedShortNets = new List<RTNetBase>();
         ignorable = false;

         // When IgnoreShortsOnUnconnectedPins is set, a net with exactly one pin on a non-offboard
         // board is not searched.
         if (m_core.Config.IgnoreShortsOnUnconnectedPins)
         {
            if (net.Pins.Where(p => p.Component.Board.Type != BoardType.OFFBOARD ).Count() == 1)
            {
               return false;
            }
         }

         // Recessive nets are those that drive to zeroes a lot.
         GetNetsToConsiderForShorts(net, shortedNets, invertedShortNets, false);

         testCount = m_mode == CTMode.Dot1 ? m_core.TotalDot1Tests : m_core.TotalDot6Tests;
         for (subTest = 0; subTest < testCount; subTest++)
         {
            CTNetInfo netCT = net.ConnTest[m_mode];
            // When the first terminated-reference number is positive, subtests from
            // FirstTermRefTestNo through LastTermRefTestNo are skipped here; IsShortIgnorable
            // examines them instead.
            if ((m_core.FirstTermRefTestNo[(int)m_mode] <= 0 || m_core.FirstTermRefTestNo[(int)m_mode] > subTest ||
               subTest > m_core.LastTermRefTestNo[(int)m_mode]))
            {
               // An open found at any subtest ends the search at once. CheckForOpenPinError has
               // already set ErrorType to OPEN and located the open.
               if (CheckForOpenPinError(netCT, subTest, errorStruct, net))
               {
                  shortedNets.Clear();
                  invertedShortNets.Clear();
                  return true;
               }

               // This net did not drive in this subtest, so it was only read. A candidate that
               // wrote stays only if its value shows on this net's DC or AC read. Worked: this net
               // reads DETECT0 and candidate B wrote DETECT0, so B stays with CausedError;
               // candidate C wrote DETECT1, so C leaves shortedNets.
               if (netCT.Write[subTest] == CTValue.FLOAT_VALUE)
               {
                  // If nets are restricted to driving to other nets that never come floatable, then remove them from the list.
                  for (int i = 0; i < shortedNets.Count; i++)
                  {
                     RTNetBase loopNet = shortedNets[i];
                     CTNetInfo loopNetCT = loopNet.ConnTest[m_mode];

                     // FAULT: A driving where B is driving to an incompatible value. Therefore there cannot be a short.
                     if (loopNetCT.Write[subTest] != CTValue.FLOAT_VALUE)
                     {
                        // Check to see if and short causing the driven lines to not react as the incompatible driven value.
                        if (loopNetCT.Write[subTest] != netCT.Read[subTest]
                           && loopNetCT.Write[subTest] != netCT.ReadAC[subTest])
                        {
                           shortedNets.RemoveAt(i--);
                        }
                        else
                        {
                           loopNetCT.CausedError = true;
                        }
                     }
                     else if (!m_core.Config.CheckAllNets)
                     {
                        // FAULT: A driven where B is a tested line.
                        if (loopNetCT.Read[subTest] != CTValue.FLOAT_VALUE
                            && netCT.Read[subTest] != CTValue.FLOAT_VALUE
                             && loopNetCT.Read[subTest] != netCT.Read[subTest])
                        {
                           shortedNets.RemoveAt(i--);
                        }
                        else if (loopNetCT.ReadAC[subTest] != CTValue.FLOAT_VALUE
                            && netCT.ReadAC[subTest] != CTValue.FLOAT_VALUE
                            && loopNetCT.ReadAC[subTest] != netCT.ReadAC[subTest])
                        {
                           shortedNets.RemoveAt(i--);
                        }
                     }
                  }
                  // The inverted list applies the same checks against the opposite value. Worked,
                  // continued: C wrote DETECT1, whose opposite DETECT0 matches this net's read, so
                  // C stays here with CausedInvertedError. The read-against-read check runs only
                  // when neither net has grouped output pins.
                  for (int i = 0; i < invertedShortNets.Count; i++)
                  {
                     RTNetBase loopNet = invertedShortNets[i];
                     CTNetInfo loopNetCT = loopNet.ConnTest[m_mode];

                     // FAULT: A driving where B is driving to an incompatible value. Therefore there cannot be a short.
                     if (loopNetCT.Write[subTest] != CTValue.FLOAT_VALUE)
                     {
                        // Check to see if and short causing the driven lines to not react as the incompatible driven value.
                        if (netCT.Read[subTest] != OppositeValue(loopNetCT.Write[subTest])
                              && netCT.ReadAC[subTest] != OppositeValue(loopNetCT.Write[subTest]))
                        {
                           invertedShortNets.RemoveAt(i--);
                        }
                        else
                        {
                           loopNetCT.CausedInvertedError = true;
                        }
                     }
                     else if (!m_core.Config.CheckAllNets && net.GroupedOutputPinCount == 0 && loopNet.GroupedOutputPinCount == 0)
                     {
                        // FAULT: A driven where B is a tested line.
                        if (loopNetCT.Read[subTest] != CTValue.FLOAT_VALUE
                              && netCT.Read[subTest] != CTValue.FLOAT_VALUE
                              && loopNetCT.Read[subTest] != OppositeValue(netCT.Read[subTest]))
                        {
                           invertedShortNets.RemoveAt(i--);
                        }
                        else if (loopNetCT.ReadAC[subTest] != CTValue.FLOAT_VALUE
                           && netCT.ReadAC[subTest] != CTValue.FLOAT_VALUE
                           && loopNetCT.ReadAC[subTest] != OppositeValue(netCT.ReadAC[subTest]))
                        {
                           invertedShortNets.RemoveAt(i--);
                        }
                     }
                  }
               }
               else if(!m_core.Config.OneWayShorts)
               {
                  // Checking for sorts DRIVEN FROM net.
                  for (int i = 0; i < shortedNets.Count; i++)
                  {
                     // Reached when this net drove and OneWayShorts is off. An undriven candidate
                     // must read the value this net wrote, checking DC first and AC only when DC
                     // is float. A candidate with no readable value still gets CausedError.
                     // Candidates that also drove are left untouched in this subtest.
                     RTNetBase loopNet = shortedNets[i];
                     CTNetInfo loopNetCT = loopNet.ConnTest[m_mode];
                     // A driven B tested is not allowed as a response to a dominant error from A.
                     // This is noted as B to A situation.
                     if (loopNetCT.Write[subTest] == CTValue.FLOAT_VALUE)
                     {
                        if (loopNetCT.Read[subTest] != CTValue.FLOAT_VALUE)
                        {
                           if (loopNetCT.Read[subTest] != netCT.Write[subTest])
                           {
                              shortedNets.RemoveAt(i--);
                              continue;
                           }
                        }
                        else if (loopNetCT.ReadAC[subTest] != CTValue.FLOAT_VALUE)
                        {
                           if (loopNetCT.ReadAC[subTest] != netCT.Write[subTest])
                           {
                              shortedNets.RemoveAt(i--);
                              continue;
                           }
                        }
                        loopNetCT.CausedError = true;
                     }
                  }
                  // Same check for inverted shorts: the undriven candidate's read must be the
                  // opposite of this net's write.
                  for (int i = 0; i < invertedShortNets.Count; i++)
                  {
                     RTNetBase loopNet = invertedShortNets[i];
                     CTNetInfo loopNetCT = loopNet.ConnTest[m_mode];
                     // A driven B tested is not allowed as a response to a dominant error from A.
                     // This is noted as B to A situation.
                     if (loopNetCT.Write[subTest] == CTValue.FLOAT_VALUE)
                     {
                        if (loopNetCT.Read[subTest] != CTValue.FLOAT_VALUE)
                        {
                           if (loopNetCT.Read[subTest] != OppositeValue(netCT.Write[subTest]))
                           {
                              invertedShortNets.RemoveAt(i--);
                              continue;
                           }
                        }
                        else if (loopNetCT.ReadAC[subTest] != CTValue.FLOAT_VALUE)
                        {
                           if (loopNetCT.ReadAC[subTest] != OppositeValue(netCT.Write[subTest]))
                           {
                              invertedShortNets.RemoveAt(i--);
                              continue;
                           }
                        }
                        loopNetCT.CausedInvertedError = true;
                     }
                  }
               }
            }
         }

         // The ignorable check runs before any hardware confirmation, and only for nets with a
         // terminated-reference net. Nets it removes from shortedNets are never passed to
         // ConfirmShort.
         if(net.RefTerminatedTo != null && shortedNets.Count > 0 && IsShortIgnorable(net, shortedNets))
         {
            ignorable = true;
            return true;
         }

         // Check for shorts propagating toward net.
         for (int i = 0; i < shortedNets.Count; i++)
         {
            RTNetBase loopNet = shortedNets[i];
            CTNetInfo loopNetCT = loopNet.ConnTest[m_mode];
            // Candidates whose CausedError was never set had no subtest linking them to this net,
            // so they are dropped without a hardware run. The rest go to ConfirmShort with the
            // candidate as driver and this net as reader.
            if (!loopNetCT.CausedError)
            {
               // May have been removed since first run.
               shortedNets.RemoveAt(i--);
            }
            else if (!ConfirmShort(loopNet, net, false, ref analysisTestNo))
            {
               shortedNets.RemoveAt(i--);
            }
         }

         if (shortedNets.Count > 0)
         {
            // A confirmed direct short wins: inverted candidates are discarded without being
            // confirmed. ShortNets then holds the confirmed drivers followed by this net.
            errorStruct.ErrorType = CTErrorType.SHORT;
            shortedNets.Add(net); // User should be given the error net first: this is not always done before
                                            // the main check for shorts propagating toward.
            errorStruct.ShortNets = shortedNets;
            invertedShortNets.Clear();
            return true;
         }

         shortedNets.Clear();

         // Check for shorts propagating from net.
         for (int i = 0; i < invertedShortNets.Count; i++)
         {
            // Inverted candidates are confirmed only when no direct short survived, and only those
            // with CausedInvertedError set.
            RTNetBase loopNet = invertedShortNets[i];
            CTNetInfo loopNetCT = loopNet.ConnTest[m_mode];
            if (!loopNetCT.CausedInvertedError)
            {
               // May have been removed since first run.
               invertedShortNets.RemoveAt(i--);
            }
            else if (!ConfirmShort(loopNet, net, true, ref analysisTestNo))
            {
               invertedShortNets.RemoveAt(i--);
            }
         }
         if (invertedShortNets.Count > 0)
         {
            // Same as code which confirms no driven reading.
            errorStruct.ErrorType = CTErrorType.INVERTED_SHORT;
            invertedShortNets.Add(net);
            errorStruct.ShortNets = invertedShortNets;
            return true;
         }

         invertedShortNets.Clear();
         return false;
      }

      /// <summary>
      /// Detects an open at subtest testNo: the net was written there but its DC or AC read is
      /// DISABLE, or the error is already marked open. It then sets ErrorType to OPEN and, for each
      /// test from testNo / 4 onward, calls LocateOpen. It sets that test's ErrorTests to OPEN when
      /// a written subtest read DISABLE or its DC and AC reads disagree. Returns true whenever it
      /// marks the open.
      /// </summary>
      internal bool CheckForOpenPinError(CTNetInfo netCT, uint testNo, CTErrorInfo errorStruct, RTNetBase net)
      {
         // Check for open where the value is expected to be read
         if (((netCT.Read[testNo] == CTValue.DISABLE) && (netCT.Write[testNo] != CTValue.FLOAT_VALUE)) ||
            ((netCT.ReadAC[testNo] == CTValue.DISABLE) && (netCT.Write[testNo] != CTValue.FLOAT_VALUE)) || errorStruct.IsOpen == true)
         {
            // Open support, mark the tests with open data not pull 0 data, in case they collide.
            uint testNo2;
            int testCount = m_mode == CTMode.Dot6 ? m_core.TotalDot6Tests : m_core.TotalDot1Tests;
            // Worked: testNo 9 with 32 subtests starts at test 2 and runs through test 7.
            // testCount / 4 rounds down, so subtests beyond the last full test of four are not
            // covered.
            for (testNo2 = testNo / 4; testNo2 < testCount / 4; testNo2++)
            {
               errorStruct.ErrorType = CTErrorType.OPEN;
               LocateOpen(net, errorStruct);

               for (int subTest = 0; subTest < 4; subTest++)
               {
                  int index = 4 * (int)testNo2 + subTest;
                  if (netCT.Read[index] == CTValue.DISABLE || 
                     netCT.ReadAC[index] == CTValue.DISABLE ||
                     ((netCT.Read[index] != CTValue.FLOAT_VALUE &&
                     netCT.ReadAC[index] != CTValue.FLOAT_VALUE) && netCT.ReadAC[index] != netCT.Read[index]))
                  {
                     if(netCT.Write[index] != CTValue.FLOAT_VALUE)
                     {
                        // Plain assignment, so any other bits recorded for that test are replaced
                        // by OPEN alone.
                        netCT.ErrorTests[testNo2] = CTErrorType.OPEN;
                     }
                  }
               }
            }
            return true;
         }
         return false;
      }

      /// <summary>
      /// Looks for shorts against every other candidate net, filtering over all subtests outside
      /// the terminated-reference range. Unlike the recessive search, every surviving candidate is
      /// confirmed whatever its CausedError flag. A confirmed SHORT is reported in preference to a
      /// confirmed INVERTED_SHORT.
      /// </summary>
      private bool FindDominantShort(RTNetBase net, CTErrorInfo errorStruct, out bool ignorable, ref int analysisTestNo)
      {
         int testNo2;
         uint testNo;
         int testCount;
         CTNetInfo netCT = net.ConnTest[m_mode];
         List<RTNetBase> shortedNets = new List<RTNetBase>();
         List<RTNetBase> shortedNetsInverted = new List<RTNetBase>();
         ignorable = false;

         if (m_core.Config.IgnoreShortsOnUnconnectedPins)
         {
            if (net.Pins.Where(p => p.Component.Board.Type != BoardType.OFFBOARD).Count() == 1)
            {
               return false;
            }
         }

         GetNetsToConsiderForShorts(net, shortedNets, shortedNetsInverted, true);

         testCount = m_mode == CTMode.Dot1 ? m_core.TotalDot1Tests : m_core.TotalDot6Tests;
         for (testNo = 0; testNo < testCount; testNo++)
         {
            // Open checks run on every subtest, including those inside the terminated-reference
            // range, before the range filter below.
            if (CheckForOpenPinError(netCT, testNo, errorStruct, net))
            {
               shortedNets.Clear();
               shortedNetsInverted.Clear();
               return true;
            }

            // Subtests in the terminated-reference range are excluded from candidate filtering, as
            // in the recessive search.
            if ((m_core.FirstTermRefTestNo[(int)m_mode] <= 0 || m_core.FirstTermRefTestNo[(int)m_mode] > testNo ||
               testNo > m_core.LastTermRefTestNo[(int)m_mode]))
            {
               // Checking for shorts causing A to behave badly
               for (testNo2 = 0; testNo2 < shortedNets.Count; testNo2++)
               {
                  RTNetBase loopNet = shortedNets[(int)testNo2];
                  CTNetInfo loopNetCT = loopNet.ConnTest[m_mode];

                  if (loopNetCT.Write[testNo] == CTValue.FLOAT_VALUE)
                  {
                     // Check to see if the net being checked for was driven.
                     if (netCT.ErrorTests[testNo / 4] != CTErrorType.NONE && netCT.ErrorTests[testNo / 4] != CTErrorType.FLOATING)
                     {
                        shortedNets.RemoveAt((int)testNo2--);
                     }
                     // Check to see if the undriven net followed the value driven onto this net.
                     else if (netCT.Write[testNo] != CTValue.FLOAT_VALUE)
                     {
                        if (loopNetCT.Read[testNo] != CTValue.FLOAT_VALUE
                              && loopNetCT.Read[testNo] != netCT.Write[testNo])
                        {
                           shortedNets.RemoveAt((int)testNo2--);
                        }
                        else if (loopNetCT.ReadAC[testNo] != CTValue.FLOAT_VALUE
                           && loopNetCT.ReadAC[testNo] != netCT.Write[testNo])
                        {
                           shortedNets.RemoveAt((int)testNo2--);
                        }
                     }
                     else if (!m_core.Config.CheckAllNets)
                     {
                        // FAULT: A driven where B is a tested line.
                        if (loopNetCT.Read[testNo] != CTValue.FLOAT_VALUE
                              && netCT.Read[testNo] != CTValue.FLOAT_VALUE
                              && loopNetCT.Read[testNo] != netCT.Read[testNo])
                        {
                           shortedNets.RemoveAt((int)testNo2--);
                        }
                        else if (loopNetCT.ReadAC[testNo] != CTValue.FLOAT_VALUE
                           && netCT.ReadAC[testNo] != CTValue.FLOAT_VALUE
                           && loopNetCT.ReadAC[testNo] != netCT.ReadAC[testNo])
                        {
                           shortedNets.RemoveAt((int)testNo2--);
                        }
                     }
                  } // Checking for shorts (A to B) where A does not read the value B drove.
                  else if (netCT.Read[testNo] != CTValue.FLOAT_VALUE  && netCT.Read[testNo] != loopNetCT.Write[testNo])
                  {
                     // When the candidate drove, this net's DC read must equal the candidate's
                     // write. Its AC read must also equal it whenever the DC read matched or was
                     // float.
                     shortedNets.RemoveAt((int)testNo2--);
                     continue;
                  }
                  else if (netCT.ReadAC[testNo] != CTValue.FLOAT_VALUE && netCT.ReadAC[testNo] != loopNetCT.Write[testNo])
                  {
                     shortedNets.RemoveAt((int)testNo2--);
                     continue;
                  }
               }
               // Checking for shorts causing A to behave badly with inverted writes
               for (testNo2 = 0; testNo2 < shortedNetsInverted.Count; testNo2++)
               {
                  RTNetBase loopNet = shortedNetsInverted[(int)testNo2];
                  CTNetInfo loopNetCT = loopNet.ConnTest[m_mode];

                  if (loopNetCT.Write[testNo] == CTValue.FLOAT_VALUE)
                  {
                     // Check to see if the net being checked for was driven.
                     if (netCT.ErrorTests[testNo / 4] != CTErrorType.NONE && netCT.ErrorTests[testNo / 4] != CTErrorType.FLOATING)
                     {
                        shortedNetsInverted.RemoveAt((int)testNo2--);
                     }
                     // Check to see if the undriven net followed the inverse of the value driven onto this net.
                     else if (netCT.Write[testNo] != CTValue.FLOAT_VALUE)
                     {
                        if (loopNetCT.Read[testNo] != CTValue.FLOAT_VALUE
                              && loopNetCT.Read[testNo] != OppositeValue(netCT.Write[testNo]))
                        {
                           shortedNetsInverted.RemoveAt((int)testNo2--);
                        }
                        else if (loopNetCT.ReadAC[testNo] != CTValue.FLOAT_VALUE
                        && loopNetCT.ReadAC[testNo] != OppositeValue(netCT.Write[testNo]))
                        {
                           shortedNetsInverted.RemoveAt((int)testNo2--);
                        }
                     }
                     else if (!m_core.Config.CheckAllNets)
                     {
                        // FAULT: A driven where B is a tested line.
                        if (loopNetCT.Read[testNo] != CTValue.FLOAT_VALUE
                              && netCT.Read[testNo] != CTValue.FLOAT_VALUE
                              && loopNetCT.Read[testNo] != netCT.Read[testNo])
                        {
                           shortedNetsInverted.RemoveAt((int)testNo2--);
                        }
                        else if (loopNetCT.ReadAC[testNo] != CTValue.FLOAT_VALUE
                        && netCT.ReadAC[testNo] != CTValue.FLOAT_VALUE
                        && loopNetCT.ReadAC[testNo] != netCT.ReadAC[testNo])
                        {
                           shortedNetsInverted.RemoveAt((int)testNo2--);
                        }
                     }
                  }
                  else if (netCT.Read[testNo] != CTValue.FLOAT_VALUE && netCT.Read[testNo] != OppositeValue(loopNetCT.Write[testNo]))
                  {
                     shortedNetsInverted.RemoveAt((int)testNo2--);
                     continue;
                  }
                  else if (netCT.ReadAC[testNo] != CTValue.FLOAT_VALUE && netCT.ReadAC[testNo] != OppositeValue(loopNetCT.Write[testNo]))
                  {
                     shortedNetsInverted.RemoveAt((int)testNo2--);
                     continue;
                  }
               }
            }
         }

         if(net.RefTerminatedTo != null && shortedNets.Count > 0 && IsShortIgnorable(net, shortedNets))
         {
            ignorable = true;
            return true;
         }

         // Both lists are confirmed before one is chosen, so every surviving candidate consumes
         // analysis test numbers even when a direct short is then reported.
         for (testNo2 = 0; testNo2 < shortedNets.Count; testNo2++)
         {
            RTNetBase loopNet = shortedNets[(int)testNo2];
            if (!ConfirmShort(loopNet, net, false, ref analysisTestNo))
            {
               shortedNets.RemoveAt((int)testNo2--);
            }
         }
         for (testNo2 = 0; testNo2 < shortedNetsInverted.Count; testNo2++)
         {
            RTNetBase loopNet = shortedNetsInverted[(int)testNo2];
            if (!ConfirmShort(loopNet, net, true, ref analysisTestNo))
            {
               shortedNetsInverted.RemoveAt((int)testNo2--);
            }
         }
         if (shortedNets.Count > 0)
         {
            errorStruct.ErrorType = CTErrorType.SHORT;
            shortedNets.Add(net);
            errorStruct.ShortNets = shortedNets;
            shortedNetsInverted.Clear();
            return true;
         }
         else if (shortedNetsInverted.Count > 0)
         {
            errorStruct.ErrorType = CTErrorType.INVERTED_SHORT;
            shortedNetsInverted.Add(net);
            errorStruct.ShortNets = shortedNetsInverted;
            return true;
         }
         return false;
      }

      /// <summary>
      /// Decides whether two differential halves that read the same value saw a real drive. It
      /// takes the first RTPin on n that wrote at subtest currSubTest, either itself or through its
      /// grouped pin. That pin's grouped pin must share a coupled net, or a plain net when it has
      /// no coupled net, with the reading pin's grouped pin, which callers always supply. Returns
      /// true when the driver is on the reading pin's net, or in Dot6 when it is an AC pin.
      /// </summary>
      private bool IsDrivingPinViableAndDifferentialOnThisNet(RTNetBase n, uint currSubTest, RTPin readingPin)
      {

         RTPin drivingPin = null;
         foreach (IActivePin pin in n.Pins)
         {
            RTPin rtpin = pin as RTPin;
            if (rtpin != null && ((rtpin.ConnTest[m_mode] != null && rtpin.ConnTest[m_mode].Write != null && rtpin.ConnTest[m_mode].Write[currSubTest] != CTValue.FLOAT_VALUE) ||
                  (rtpin.GroupedPin != null && rtpin.GroupedPin.ConnTest[m_mode].Write != null && rtpin.GroupedPin.ConnTest[m_mode].Write[currSubTest] != CTValue.FLOAT_VALUE)))
            {
               drivingPin = rtpin;
               break;
            }
         }
         if (drivingPin != null && drivingPin.GroupedPin != null)
         {
            if (drivingPin.GroupedPin.CoupledNet != null)
            {
               if (drivingPin.GroupedPin.CoupledNet != readingPin.GroupedPin.CoupledNet)
               {
                  return false;
               }
            }
            else if (drivingPin.GroupedPin.Net != readingPin.GroupedPin.Net)
            {
               return false;
            }
            if (readingPin.Net == drivingPin.Net)
            {
               return true;
            }
            else if (m_mode == CTMode.Dot6 && drivingPin.IsAcPin)
            {
               // For the AC pins, because of the way AC is driven, the driver nets will not be
               // the same net, but that is what the differential is changing.
               return true;
            }
         }
         return false;
      }

      /// <summary>
      /// Decides, in Dot6, whether a leftover error on a net is worth locating. Fewer than two JTAG
      /// pins never qualify. A coupled net qualifies if every pair of its JTAG pins is connected;
      /// otherwise only when its default driver is an AC RTPin. Any other net with two or more JTAG
      /// pins qualifies.
      /// </summary>
      private bool IsNetViableForACFaultDetection(RTNetBase n, CTMode testMode)
      {
         CTNetInfo netCT = n.ConnTest[testMode];
         if (netCT.JtagPins.Count < 2)
         {
            return false;
         }
         RTCoupledNet coupledNetAsRTCoupledNet = n as RTCoupledNet;
         if (coupledNetAsRTCoupledNet != null )
         {
            // Can we test all through the default driver on this net.
            // Can we test the positive half of this net through its coupled net?
            bool allPinsAreDriveable = true;
            // Each unordered pair is checked once (j > i). The scan continues after a failure,
            // which does not change the result.
            for(int i = 0; i < netCT.JtagPins.Count; i++)
            {
               for (int j = i + 1; j < netCT.JtagPins.Count; j++)
               {
                  if (!netCT.JtagPins[i].Net.IsPinConnected(netCT.JtagPins[j]))
                  {
                     allPinsAreDriveable = false;
                  }
               }
            }
            if(allPinsAreDriveable)
            {
               return true;
            }
            if (netCT.DefaultDriver == null)
            {
               return false;
            }
            RTPin defaultDrivePin = netCT.DefaultDriver as RTPin;
            if (defaultDrivePin == null || !defaultDrivePin.IsAcPin)
            {
               return false;
            }
         }
         return true;
      }

      /// <summary>
      /// Turns each active net's accumulated Error bits into at most one CTErrorInfo, and the order
      /// of checks sets the precedence. It tries exactly PULL, exactly LVDS, any OPEN bit,
      /// stuck-at, recessive short, dominant short, then floating with pull, any LVDS bit and any
      /// SHORT bit. Leftover nets are held back and, after every net has been seen, reported as
      /// OPEN or DRIVE only if no reported short includes them.
      /// </summary>
      private void AnalyseFaults(CTErrorList errors)
      {
         int i;
         CTErrorInfo loopError;
         CTErrorList nonFatalShorts = new CTErrorList();
         List<RTNetBase> activeNets = m_mode == CTMode.Dot1 ? m_core.AllActiveNets : m_core.AllActiveNetsInDot6Tests;
         // Shared by every ConfirmShort call across all nets of this mode, so analysis test
         // numbers never repeat within one analysis. The final value becomes the mode's analysis
         // test total.
         int analysisTestNo = 0;

         for (i = 0; i < activeNets.Count; i++)
         {
            CTErrorType error;
            RTNetBase net = activeNets[i];
            CTNetInfo netCT = net.ConnTest[m_mode];
            // Nets with no data for this mode, or with no error bits, are skipped.
            if (netCT == null || netCT.Error == CTErrorType.NONE)
            {
               continue;
            }
            error = netCT.Error;

            loopError = new CTErrorInfo();
            loopError.ErrorFoundMode = m_mode;
            loopError.Net = net;
            loopError.ShortNets = new List<RTNetBase>();

            // Error specific multihit nets.
            if(error == CTErrorType.PULL)
            {
               // An error equal to PULL alone is reported as PULL. LocateOpenOnPulledNet may fill
               // in OpenPin, but its result does not change the report.
               LocateOpenOnPulledNet(net, loopError, m_mode);
               loopError.ErrorType = CTErrorType.PULL;
               errors.Add(loopError);
               continue;
            }

            // Exact comparison, so an LVDS bit combined with other bits falls through and is
            // handled further down. Errors that the differential analyser judges duplicates are
            // not added.
            if (netCT.Error == CTErrorType.LVDS)
            {
               loopError.ErrorType = CTErrorType.LVDS;
               m_diffSignalAnalyser.SetupDiffSignalError(loopError);
               if (!m_diffSignalAnalyser.IsDiffSignalErrorDuplicate(errors, loopError))
               {
                  errors.Add(loopError);
               }
               continue;
            }

            // Any OPEN bit takes priority over the stuck and short analysis.
            if ((error & CTErrorType.OPEN) > 0)
            {
               loopError.ErrorType = CTErrorType.OPEN;
               LocateOpen(net, loopError);
               errors.Add(loopError);
               continue;
            }

            // Since DOT5x pins output impedance overwhelms the input when the pin is set to
            // AC mode, stuck at 0 or 1 errors may occur that are not actually stuck faults.

            // FAULT: Some some not all are stuck at 1 or 0 with no faults (stuck faults)
            if (((error & CTErrorType.FLOATING) == 0))
            {
               // Stuck checks apply only without a FLOATING bit, and only when some pin could
               // actually read. That is an input-ready JTAG pin that is not an AC pin on a
               // component ignoring Dot6 stuck errors, or an input-ready external pin without
               // limited concurrency. A net stuck at both levels or at neither goes on to the
               // short searches.
               if (netCT.Stuck0 || netCT.Stuck1)
               {
                  bool valid = false;
                  // Non input pins can still read at test time, for integrated circuits.
                  foreach (IActivePin pin in netCT.JtagPins)
                  {
                     if (pin.IsInputReady)
                     {
                        if (!pin.IsAcPin || !pin.Component.IgnoreDot6StuckErrors)
                        {
                           valid = true;
                           break;
                        }
                     }
                  }
                  foreach (IActivePin pin in netCT.ExternalPins)
                  {
                     // No information avaliable on its drives due to constrained concurrency access.
                     if (!pin.IsLimitedConcurrencyPin && pin.IsInputReady)
                     {
                        valid = true;
                        break;
                     }
                  }
                  // No pin could read, so the net is dropped without any report.
                  if (!valid)
                  {
                     continue;
                  }
                  
                  // FAULT: Floating nets (stuck 0)
                  if (netCT.Stuck0 && !netCT.Stuck1)
                  {
                     loopError.ErrorType = CTErrorType.STUCK0;
                     errors.Add(loopError);
                     continue;
                  }
                  // FAULT: Stuck at 1
                  else if (netCT.Stuck1 && !netCT.Stuck0)
                  {
                     loopError.ErrorType = CTErrorType.STUCK1;
                     errors.Add(loopError);
                     continue;
                  }
               }
            }
            // Checked once per net before the short searches, which can run hardware passes
            // through ConfirmShort.
            m_core.CheckAbort();
            bool ignorable;
            // A short judged ignorable uses up the net without a report.
            if (FindRecessiveShort(net, loopError, out ignorable, ref analysisTestNo))
            {
               if (!ignorable)
               {
                  errors.Add(loopError);
               }
               continue;
            } 

            ignorable = false;
            if (FindDominantShort(net, loopError, out ignorable, ref analysisTestNo))
            {
               if (!ignorable)
               {
                  errors.Add(loopError);
               }
               continue;
            }
            else if((error & ~CTErrorType.PULL) == CTErrorType.FLOATING && ((error & CTErrorType.PULL) > 0))
            {
               // Only FLOATING plus PULL with nothing else reaches here, because the mask removes
               // PULL and the rest must be exactly FLOATING. Worked: FLOATING|PULL matches, while
               // FLOATING|PULL|DRIVE leaves FLOATING|DRIVE and does not.
               loopError.ErrorType = CTErrorType.PULL;
               LocateOpenOnPulledNet(net, loopError, m_mode);
               errors.Add(loopError);
               continue;
            }
            else if ((error & CTErrorType.LVDS) > 0)
            {
               loopError.ErrorType = CTErrorType.LVDS;
               m_diffSignalAnalyser.SetupDiffSignalError(loopError);
               if (!m_diffSignalAnalyser.IsDiffSignalErrorDuplicate(errors, loopError))
               {
                  errors.Add(loopError);
               }
               continue;
            }
            else if((error & CTErrorType.SHORT) > 0)
            {
               loopError.ErrorType = CTErrorType.SHORT;
               // A SHORT bit with no located partner is still reported. Its ShortNets is null, so
               // CombineShorts never merges it into another error.
               loopError.ShortNets = null;
               errors.Add(loopError);
               continue;
            }
            // A net whose only error is FLOATING is dropped here. Everything else waits until all
            // direct reports are in.
            if (error != CTErrorType.FLOATING)
            {
               nonFatalShorts.Add(loopError);
            }
         }
         // Runs after the main loop so that shorts found on later nets can still claim this net.
         foreach (CTErrorInfo nonFatalLoopError in nonFatalShorts)
         {
            bool anyShortsInvolvingThisNetInResults = false;
            foreach (CTErrorInfo checkErrLoop in errors)
            {
               if (checkErrLoop.ShortNets != null && checkErrLoop.ShortNets.Contains(nonFatalLoopError.Net))
               {
                  anyShortsInvolvingThisNetInResults = true;
               }
            }
            if (!anyShortsInvolvingThisNetInResults)
            {
               // Ignore revisable errors for nets which are not shorted to due to being connected in AC pins.
               if (m_mode != CTMode.Dot6 || IsNetViableForACFaultDetection(nonFatalLoopError.Net, m_mode))
               {
                  if (LocateOpen(nonFatalLoopError.Net, nonFatalLoopError))
                  {
                     // FAULT: Finally check if nonmatching push/ pull can be possible non shorting open.
                     nonFatalLoopError.ErrorType = CTErrorType.OPEN;
                  }
                  else
                  {
                     // The net had an error but no shorts or opens were located.
                     nonFatalLoopError.ErrorType = CTErrorType.DRIVE;
                  }
                  errors.Add(nonFatalLoopError);
               }
            }
         }
         // Only Dot1 and Dot6 keep totals, and the value is replaced rather than added to.
         if (m_mode == CTMode.Dot1)
         {
            TotalDot1AnalysisTests = analysisTestNo;
         }
         else if(m_mode == CTMode.Dot6)
         {
            TotalDot6AnalysisTests = analysisTestNo;
         }
      }

      /// <summary>
      /// Take errors with a common linking (interconnected via implicit ShortNets linking) have the same link
      /// structure, but have the top level pin of the branches which the explicit link (i.e. that used to detect them)
      /// are not the base. e.g.
      /// If error a: b-shorts-a, and c-shorts-a, and error c: c-shorts-d, these would become 
      /// error a: b-shorts-a, and a-shorts-c and a-shorts-d, and error c: c-shorts-d
      /// These are two separate short errors because there are two core connections at  work, though if this done in the opposite order 
      /// the two conceptually separate errors would be placed together.
      /// </summary>
      internal static void CombineShorts(CTErrorList errors)
      {
         // For each SHORT error i, scans the later errors. A later SHORT whose ShortNets includes
         // error i's own net is merged into error i and removed: its nets are added without
         // duplicates, or its list is taken over when error i has none. Worked: error i on net a
         // with {b, a} and a later error with {a, c} become one error on a with {b, a, c}.
         int i, j;
         CTErrorInfo loopItem1, loopItem2;

         // The bound is read again on each iteration, so removals shorten the outer loop as well,
         // and an error merged away is never visited as error i.
         for (i = 0; i < errors.Count - 1; i++)
         {
            j = i + 1;
            loopItem1 = errors[i];
            if (loopItem1.ErrorType == CTErrorType.SHORT)
            {
               loopItem2 = errors[j];
               while (loopItem2 != null)
               {
                  // Non-SHORT errors, and SHORT errors without ShortNets, are stepped over and
                  // never merged.
                  if (loopItem2.ErrorType != CTErrorType.SHORT || loopItem2.ShortNets == null)
                  {
                     if (j < errors.Count - 1)
                     {
                        loopItem2 = errors[++j];
                     }
                     else
                     {
                        loopItem2 = null;
                     }
                     continue;
                  }

                  bool merged = false;
                  foreach (RTNetBase subNet in loopItem2.ShortNets)
                  {
                     if (loopItem1.Net == subNet)
                     {
                        if (loopItem1.ShortNets != null && loopItem1.ShortNets.Count > 0)
                        {

                           foreach(RTNetBase subNet2 in loopItem2.ShortNets)
                           {
                              if (!loopItem1.ShortNets.Contains(subNet2))
                              {
                              loopItem1.ShortNets.Add(subNet2);
                              }
                           }
                           loopItem2.ShortNets = loopItem1.ShortNets;
                        }
                        else
                        {
                           loopItem1.ShortNets = loopItem2.ShortNets;
                        }
                        loopItem2.ShortNets = null;
                        // Removing at j shifts the next error into slot j, so j is not advanced
                        // after a merge.
                        errors.RemoveAt(j);

                        if (errors.Count > j)
                        { // Continue from next element.
                           loopItem2 = errors[j];
                        }
                        else
                        {
                           loopItem2 = null;
                        }
                        merged = true;
                        break;
                     }
                  }
                  if (merged)
                  {
                     continue;
                  }
                  if (j < errors.Count - 1)
                  {
                     loopItem2 = errors[++j];
                  }
                  else
                  {
                     loopItem2 = null;
                  }
               }
            }
         }
      }

      /// <summary>
      /// If no JTAG pin of the net wrote in the first subtest of test testNo (index testNo * 4),
      /// the net gets a PULL bit both overall and for that test. Returns true in that case, so the
      /// caller moves on to the next test.
      /// </summary>
      private bool MarkPullErrorIfNoPinsWritten(CTNetInfo pinNetCT, uint testNo)
      {
         bool error = true;
         for (int j = 0; j < pinNetCT.JtagPins.Count; j++)
         {
            if (pinNetCT.JtagPins[j].ConnTest[m_mode] != null && pinNetCT.JtagPins[j].ConnTest[m_mode].Write != null && pinNetCT.JtagPins[j].ConnTest[m_mode].Write[testNo * 4] != CTValue.FLOAT_VALUE)
            {
               error = false;
               break;
            }
         }
         if (error)
         {
            pinNetCT.Error |= CTErrorType.PULL;
            pinNetCT.ErrorTests[testNo] |= CTErrorType.PULL;
         }
         return error;
      }

      /// <summary>
      /// Detects faults for the given test mode and runs the short analysis.
      /// </summary>
      public void DetectFaults(CTErrorList errors, CTMode mode)
      {
         int i;

         m_mode = mode;
         // Mode-specific instructions and scan timing are set here, and a Dot6 run restores Dot1
         // setup at the end, so the hardware is left in Dot1 setup after either mode.
         m_core.SetupInstructionsAndScanTiming(m_mode);

         uint testNo, subTestNo;
         int testCount;
         List<RTNetBase> activeNets = m_mode == CTMode.Dot1 ? m_core.AllActiveNets : m_core.AllActiveNetsInDot6Tests;
         for (i = 0; i < activeNets.Count; i++)
         {
            // The subtest count is picked per net. A mode other than Dot1 or Dot6 throws
            // ConnTestSetupException, but only once there is an active net to process.
            switch (m_mode)
            {
               case CTMode.Dot1:
                  testCount = m_core.TotalDot1Tests;
                  break;
               case CTMode.Dot6:
                  testCount = m_core.TotalDot6Tests;
                  break;
               default:
                  throw new ConnTestSetupException("Unexpected connection test mode");
            }
            RTNetBase currNet = activeNets[i];
            CTNetInfo pinNetCT = currNet.ConnTest[m_mode];
            if (pinNetCT != null)
            {
               // Both stuck flags start true and are cleared by the reads below: any DETECT1 read
               // clears Stuck0 and any other read clears Stuck1, so a net that read both levels
               // ends with neither flag set.
               pinNetCT.Stuck0 = true;
               pinNetCT.Stuck1 = true;

               // Fill in undriven values from complete driven tests on the pins.
               // Can't do this until here, as the write value Undriven may have been selected on another pin.
               foreach(IActivePin pin in pinNetCT.ActivePins)
               {
                  // Net write values that are still FLOAT_VALUE are filled from each output-ready
                  // pin in turn, so for each subtest the first pin with a non-float write sets the
                  // net's value.
                  CTPinInfo pinInfo = pin.ConnTest[m_mode];
                  if (pin.IsOutputReady)
                  {
                     for (testNo = 0; testNo < (testCount / 4); testNo++)
                     {
                        for (subTestNo = 0; subTestNo < 4; subTestNo++)
                        {
                           uint index = testNo * 4 + subTestNo;
                           if (pinNetCT.Write[index] == CTValue.FLOAT_VALUE)
                           {
                              pinNetCT.Write[index] = pinInfo.Write[index];
                           }
                        }
                     }
                  }
               }
               foreach (IActivePin pin in pinNetCT.ActivePins)
               {
                  CTPinInfo pinInfo = pin.ConnTest[m_mode];
                  RTNetBase actualAccessedNet;
                  // In Dot6, a pin whose net has a coupled net is judged against that coupled net.
                  // Errors below go to the coupled net's data, while the stuck flags, the net read
                  // values and the switch on Driven use this net's data.
                  if (m_mode != CTMode.Dot6 || (((RTNetBase)pin.Net).CoupledNet == null))
                  {
                     actualAccessedNet = pin.Net;
                  }
                  else
                  {
                     // Use this only if the Dot6x mode is being used.
                     // Amongst other things, we need to get the AC read data beneath it.
                     actualAccessedNet = ((RTNetBase)pin.Net).CoupledNet;
                  }
                  FloatValue pullType = currNet.Float;
                  CTNetInfo coupleNetInfo = actualAccessedNet.ConnTest[m_mode];

                  // Only route access readings for pins with a chance of being readable.
                  if (pin.IsInputReady || (pin.IsSelfMonitoringOutput && pin.IsOutputReady) || pin.IsAcInputReady)
                  {
                     // Each test's four subtests are summarised into the flags below. A test whose
                     // first subtest this pin read as FLOAT_VALUE is skipped entirely, including
                     // the AC and drive checks.
                     for (testNo = 0; testNo < (testCount / 4); testNo++)
                     {
                        // writerIsDriven survives only for reads 1,0,1,0 over subtests 0 to 3, and
                        // readerNorIsDriven only for 0,1,0,1. driving means some 1 was read, and
                        // nonFloater means some other value was read. Worked: reads 1,1,1,1 clear
                        // both pattern flags and set only driving.
                        bool readerNorIsDriven = true; // Defaults to faults.
                        bool writerIsDriven = true;
                        bool driving = false;
                        bool nonFloater = false;
                        bool driveEarly = true; // Foreign driver only drives in driven part of test.

                        if (pinInfo.Read[testNo * 4] != CTValue.FLOAT_VALUE)
                        {
                           for (subTestNo = 0; subTestNo < 4; subTestNo++)
                           {
                              uint index = testNo * 4 + subTestNo;
                              // Hands this pin's read for the subtest and the net's data to
                              // ConnTestCommon.UpdateNetReadValuesFromPin, once per subtest and
                              // before the AC comparison below reads pinNetCT.
                              ConnTestCommon.UpdateNetReadValuesFromPin(pinInfo, pinNetCT, index, pin.IsAcPin);

                              if (pinInfo.Read[index] == CTValue.DETECT1)
                              {
                                 driving = true;
                                 if ((subTestNo % 2) > 0)
                                 {
                                    writerIsDriven = false;
                                 }
                                 else
                                 {
                                    readerNorIsDriven = false;
                                 }
                                 // driveEarly stays true only for reads 0,0,1,1, because any 1 in
                                 // subtests 0 to 1 or any non-1 in subtests 2 to 3 clears it.
                                 if (subTestNo < 2)
                                 {
                                    driveEarly = false;
                                 }
                                 pinNetCT.Stuck0 = false;
                              }
                              else
                              {
                                 nonFloater = true;
                                 if ((subTestNo % 2) > 0)
                                 {
                                    readerNorIsDriven = false;
                                 }
                                 else
                                 {
                                    writerIsDriven = false;
                                 }
                                 if (subTestNo >= 2)
                                 {
                                    driveEarly = false;
                                 }
                                 pinNetCT.Stuck1 = false;
                              }

                              RTPin rtPin = pin as RTPin;
                              // For one half of a differential pair, LVDS is set when a relevant
                              // net was driven in this test and the partner pin read the same
                              // value in this subtest, provided
                              // IsDrivingPinViableAndDifferentialOnThisNet agrees. The three
                              // branches look for the drive first on the coupled data, then on the
                              // partner's net, then on either net's coupled net.
                              if (rtPin != null && rtPin.GroupedPin != null)
                              { // Both halves of a differential pair reading the same value on a driven net.
                                 if (coupleNetInfo.Driven[testNo] != CTNetDrive.UNDRIVEN)
                                 {
                                    if (pinInfo.Read != null && pinInfo.Read[index] != CTValue.FLOAT_VALUE && rtPin.GroupedPin.ConnTest[m_mode] != null && rtPin.GroupedPin.ConnTest[m_mode].Read != null
                                          && rtPin.GroupedPin.ConnTest[m_mode].Read[index] == pinInfo.Read[index])
                                    {
                                       if (IsDrivingPinViableAndDifferentialOnThisNet(actualAccessedNet, index, rtPin))
                                       {
                                          coupleNetInfo.Error |= CTErrorType.LVDS;
                                          // ErrorTests is assigned rather than OR-ed, so this
                                          // test's earlier bits are replaced by LVDS.
                                          coupleNetInfo.ErrorTests[testNo] = CTErrorType.LVDS;
                                       }
                                    }
                                 }
                                 else if (rtPin.GroupedPin.Net.ConnTest[m_mode] != null && rtPin.GroupedPin.Net.ConnTest[m_mode].Driven[testNo] != CTNetDrive.UNDRIVEN)
                                 {
                                    if (pinInfo.Read != null && pinInfo.Read[index] != CTValue.FLOAT_VALUE && rtPin.GroupedPin.ConnTest[m_mode] != null && rtPin.GroupedPin.ConnTest[m_mode].Read != null
                                       && rtPin.GroupedPin.ConnTest[m_mode].Read[index] == pinInfo.Read[index])
                                    {
                                       if (IsDrivingPinViableAndDifferentialOnThisNet(actualAccessedNet, index, rtPin))
                                       {
                                          coupleNetInfo.Error |= CTErrorType.LVDS;
                                          coupleNetInfo.ErrorTests[testNo] = CTErrorType.LVDS;
                                       }
                                    }
                                 }
                                 else if (((RTNetBase)rtPin.Net).CoupledNet != null && ((RTNetBase)rtPin.Net).CoupledNet.ConnTest[m_mode] != null && ((RTNetBase)rtPin.Net).CoupledNet.ConnTest[m_mode].Driven[testNo] != CTNetDrive.UNDRIVEN
                                    || ((RTNetBase)rtPin.GroupedPin.Net).CoupledNet != null && ((RTNetBase)rtPin.GroupedPin.Net).CoupledNet.ConnTest[m_mode] != null && ((RTNetBase)rtPin.GroupedPin.Net).CoupledNet.ConnTest[m_mode].Driven[testNo] != CTNetDrive.UNDRIVEN)
                                 {
                                    if (pinInfo.Read != null && pinInfo.Read[index] != CTValue.FLOAT_VALUE && rtPin.GroupedPin.ConnTest[m_mode] != null && rtPin.GroupedPin.ConnTest[m_mode].Read != null
                                          && rtPin.GroupedPin.ConnTest[m_mode].Read[index] == pinInfo.Read[index])
                                    {
                                       if (IsDrivingPinViableAndDifferentialOnThisNet(actualAccessedNet, index, rtPin))
                                       {
                                          coupleNetInfo.Error |= CTErrorType.LVDS;
                                          coupleNetInfo.ErrorTests[testNo] = CTErrorType.LVDS;
                                       }
                                    }
                                 }
                              }
                           }

                           // Runs only when the net has an AC read for this test's first subtest.
                           // If the four AC reads, compared as bytes, equal '0','0','1','1', the
                           // mismatch check is skipped. Otherwise any subtest whose DC read
                           // differs from its AC read marks OPEN.
                           if(pinNetCT.ReadAC[testNo * 4] != CTValue.FLOAT_VALUE)
                           {
                              // When the network is idle due to not being driven, the AC read line can cause errors due to oscillation.
                              // These errors must be eliminated.
                              bool readListenerNotSpecialOpenCase = true;
                              for (subTestNo = 0; subTestNo < 4; subTestNo++)
                              {
                                 uint index = testNo * 4 + subTestNo;
                                 if ((byte)pinNetCT.ReadAC[index] != (subTestNo / 2 % 2 > 0 ? '1' : '0'))
                                 {
                                    readListenerNotSpecialOpenCase = false;
                                 }
                              }
                              for (subTestNo = 0; subTestNo < 4; subTestNo++)
                              {
                                 uint index = testNo * 4 + subTestNo;
                                 // FAULT: Reading value did not agree over subtest.
                                 if (pinNetCT.Read[index] != CTValue.FLOAT_VALUE &&
                                       pinNetCT.Read[index] != pinNetCT.ReadAC[index]
                                       && !readListenerNotSpecialOpenCase)
                                 {
                                    pinNetCT.Error |= CTErrorType.OPEN;
                                    coupleNetInfo.ErrorTests[testNo] |= CTErrorType.OPEN;
                                 }
                              }
                           }

                           // The case follows this net's Driven value for the test, and each
                           // branch sets Error and the matching ErrorTests bit on the coupled data
                           // together.
                           switch (pinNetCT.Driven[testNo])
                           {
                              case CTNetDrive.UNDRIVEN:
                                 {
                                    // Do not disable testing of pin itself in AC mode, as this allows us to check if the pin is actually connected.
                                    if (pin.IsAcPin && (driveEarly || ((RTNetBase)pin.Net).CoupledNet != null && ((RTNetBase)pin.Net).CoupledNet.ConstantValue == DriveValue.None))
                                    {
                                       break;
                                    }
                                    // An alternating read in a test where nothing drove the net is
                                    // marked FLOATING.
                                    if (writerIsDriven || readerNorIsDriven)
                                    {
                                       coupleNetInfo.Error |= CTErrorType.FLOATING;
                                       coupleNetInfo.ErrorTests[testNo] |= CTErrorType.FLOATING;
                                    }
                                    // Power and ground nets stop here after a DRIVE check against
                                    // their supply level, using the stuck flags as they stand at
                                    // this point in the loop.
                                    if (actualAccessedNet.IsPowerGround)
                                    {
                                       // Power and ground nets must read their supply value.
                                       if ((actualAccessedNet.Category == NetCategory.IMPORTED_PWR_NET && !coupleNetInfo.Stuck1) ||
                                             (actualAccessedNet.Category == NetCategory.IMPORTED_GND_NET && !coupleNetInfo.Stuck0))
                                       {
                                          coupleNetInfo.Error |= CTErrorType.DRIVE;
                                          coupleNetInfo.ErrorTests[testNo] |= CTErrorType.DRIVE;
                                       }
                                       break;
                                    }
                                    // A pull-up net that read a 1, or a pull-down net that read a
                                    // non-1, is checked further. Constant nets get PULL only when
                                    // the read opposed their constant value, nets with logic
                                    // blocks are judged block by block, and any other net gets
                                    // PULL.
                                    if ((pullType == FloatValue.PullUp && driving) || (pullType == FloatValue.PullDown && nonFloater))
                                    {
                                       RTNet rtNet = actualAccessedNet as RTNet;
                                       if (actualAccessedNet.IsConstantNet)
                                       {
                                          // A constant net read the opposite of its constant value.
                                          if ((actualAccessedNet.ConstantValue == DriveValue.LogicHigh && nonFloater) ||
                                                (actualAccessedNet.ConstantValue == DriveValue.LogicLow && driving))
                                          {
                                             coupleNetInfo.Error |= CTErrorType.PULL;
                                             coupleNetInfo.ErrorTests[testNo] |= CTErrorType.PULL;
                                          }
                                          break;
                                       }
                                       if (rtNet != null && rtNet.LogicBlocks.Count > 0)
                                       {
                                          // For each block: stop if the block can produce the pull
                                          // level; mark PULL if it can produce neither level; mark
                                          // DRIVE if it can produce the other level and the read
                                          // did not alternate. After PULL or DRIVE the loop goes
                                          // on to further blocks.
                                          foreach (RTLogicBlock block in rtNet.LogicBlocks)
                                          {
                                             RTLogicBlockNode node = block.GetRTNode(rtNet);
                                             if (pullType == FloatValue.PullDown && block.ValueAvailable(node, TTPinVal.Low))
                                             {
                                                break;
                                             }
                                             if (pullType == FloatValue.PullUp && block.ValueAvailable(node, TTPinVal.High))
                                             {
                                                break;
                                             }
                                             if (!block.ValueAvailable(node, TTPinVal.Low) && !block.ValueAvailable(node, TTPinVal.High))
                                             {
                                                coupleNetInfo.Error |= CTErrorType.PULL;
                                                coupleNetInfo.ErrorTests[testNo] |= CTErrorType.PULL;
                                             }
                                             else if (!writerIsDriven && !readerNorIsDriven)
                                             {
                                                coupleNetInfo.Error |= CTErrorType.DRIVE;
                                                coupleNetInfo.ErrorTests[testNo] |= CTErrorType.DRIVE;
                                             }
                                          }
                                          break;
                                       }
                                       coupleNetInfo.Error |= CTErrorType.PULL;
                                       coupleNetInfo.ErrorTests[testNo] |= CTErrorType.PULL;
                                       break;
                                    }
                                    // For pull-up and pull-down nets the check above already
                                    // failed, so this break always applies to them. Only AC pins
                                    // on nets with neither pull type, on components that do not
                                    // ignore Dot6 stuck errors, go further. They get DRIVE unless
                                    // the grouped partner wrote in this test's first subtest.
                                    if (!pin.IsAcPin || pin.Component.IgnoreDot6StuckErrors || (pullType == FloatValue.PullUp && !driving) || (pullType == FloatValue.PullDown && !nonFloater))
                                    {
                                       break;
                                    }
                                    RTPin groupedPin = (pin as RTPin).GroupedPin;
                                    if (groupedPin != null && groupedPin.ConnTest[m_mode] != null && groupedPin.ConnTest[m_mode].Write != null && groupedPin.ConnTest[m_mode].Write[testNo * 4] != CTValue.FLOAT_VALUE)
                                    {
                                       break;
                                    }
                                    coupleNetInfo.Error |= CTErrorType.DRIVE;
                                    coupleNetInfo.ErrorTests[testNo] |= CTErrorType.DRIVE;
                                    break;
                                 }
                              case CTNetDrive.DRIVEN:
                                 {
                                    // In a driven test, a 0,1,0,1 read passes without error.
                                    // Otherwise, an output-ready pin that wrote in subtests 0 and
                                    // 1 gets SHORT, and a 1,0,1,0 read gets DRIVE. A constant read
                                    // gets DRIVE only when it clashes with the written levels and
                                    // the stuck or pull state, with no further check. A mixed read
                                    // on a net written in subtests 0 and 1 gets OPEN, or DRIVE for
                                    // an AC pin whose read was not 0,0,1,1.
                                    if (readerNorIsDriven)
                                    {
                                       break;
                                    }
                                    if (pin.IsOutputReady && pinInfo.Write[testNo * 4] != CTValue.FLOAT_VALUE && pinInfo.Write[testNo * 4 + 1] != CTValue.FLOAT_VALUE)
                                    {
                                       coupleNetInfo.Error |= CTErrorType.SHORT;
                                       coupleNetInfo.ErrorTests[testNo] |= CTErrorType.SHORT;
                                    }
                                    else if (writerIsDriven)
                                    {
                                       coupleNetInfo.Error |= CTErrorType.DRIVE;
                                       coupleNetInfo.ErrorTests[testNo] |= CTErrorType.DRIVE;
                                    }
                                    else if (driving ^ nonFloater)
                                    {
                                       // Check for outputs to driven line not being statically valued.
                                       bool nonFloaterDriven, floaterDriven;
                                       // Worked: the net was written 1 in one subtest
                                       // (floaterDriven) and 0 in another (nonFloaterDriven) while
                                       // the pin read a constant value, so nonFloaterDriven &&
                                       // floaterDriven gives DRIVE.
                                       GetNetDriveValues(coupleNetInfo, (int)testNo, out nonFloaterDriven, out floaterDriven);
                                       if (floaterDriven && coupleNetInfo.Stuck0 || nonFloaterDriven && coupleNetInfo.Stuck1 ||
                                             nonFloaterDriven && floaterDriven || floaterDriven && actualAccessedNet.Float == FloatValue.PullUp && coupleNetInfo.Stuck1 ||
                                                nonFloaterDriven && actualAccessedNet.Float == FloatValue.PullDown && coupleNetInfo.Stuck0)
                                       {
                                          coupleNetInfo.Error |= CTErrorType.DRIVE;
                                          coupleNetInfo.ErrorTests[testNo] |= CTErrorType.DRIVE;
                                       }
                                    }
                                    // FAULT: driven != read
                                    else if (coupleNetInfo.Write[testNo * 4] != CTValue.FLOAT_VALUE && coupleNetInfo.Write[testNo * 4 + 1] != CTValue.FLOAT_VALUE)
                                    {
                                       // Reached only by mixed reads that did not alternate, on a
                                       // net written in subtests 0 and 1.
                                       if (pin.IsAcPin && !driveEarly)
                                       {
                                          coupleNetInfo.Error |= CTErrorType.DRIVE;
                                          coupleNetInfo.ErrorTests[testNo] |= CTErrorType.DRIVE;
                                       }
                                       else
                                       {
                                          coupleNetInfo.Error |= CTErrorType.OPEN;
                                          coupleNetInfo.ErrorTests[testNo] |= CTErrorType.OPEN;
                                       }
                                    }
                                    break;
                                 }
                              case CTNetDrive.DRIVEN_INVERTED:
                                 {
                                    // Mirror of the driven case with the two patterns swapped:
                                    // 1,0,1,0 passes and 0,1,0,1 gets DRIVE.
                                    if (writerIsDriven)
                                    {
                                       break;
                                    }
                                    if (pin.IsOutputReady && pinInfo.Write[testNo * 4] != CTValue.FLOAT_VALUE && pinInfo.Write[testNo * 4 + 1] != CTValue.FLOAT_VALUE)
                                    {
                                       coupleNetInfo.Error |= CTErrorType.SHORT;
                                       coupleNetInfo.ErrorTests[testNo] |= CTErrorType.SHORT;
                                    }
                                    else if (readerNorIsDriven)
                                    {
                                       coupleNetInfo.Error |= CTErrorType.DRIVE;
                                       coupleNetInfo.ErrorTests[testNo] |= CTErrorType.DRIVE;
                                    }
                                    else if (driving ^ nonFloater)
                                    {
                                       // Check for outputs to driven line not being statically valued.
                                       bool nonFloaterDriven, floaterDriven;
                                       GetNetDriveValues(coupleNetInfo, (int)testNo, out nonFloaterDriven, out floaterDriven);
                                       if (floaterDriven && coupleNetInfo.Stuck0 || nonFloaterDriven && coupleNetInfo.Stuck1 ||
                                             nonFloaterDriven && floaterDriven || floaterDriven && actualAccessedNet.Float == FloatValue.PullUp && coupleNetInfo.Stuck1 ||
                                                nonFloaterDriven && actualAccessedNet.Float == FloatValue.PullDown && coupleNetInfo.Stuck0)
                                       {
                                          coupleNetInfo.Error |= CTErrorType.DRIVE;
                                          coupleNetInfo.ErrorTests[testNo] |= CTErrorType.DRIVE;
                                       }
                                    }
                                    // FAULT: driven != read
                                    else if (coupleNetInfo.Write[testNo * 4] != CTValue.FLOAT_VALUE && coupleNetInfo.Write[testNo * 4 + 1] != CTValue.FLOAT_VALUE)
                                    {
                                       if (pin.IsAcPin && !driveEarly)
                                       {
                                          coupleNetInfo.Error |= CTErrorType.DRIVE;
                                          coupleNetInfo.ErrorTests[testNo] |= CTErrorType.DRIVE;
                                       }
                                       else
                                       {
                                          coupleNetInfo.Error |= CTErrorType.OPEN;
                                          coupleNetInfo.ErrorTests[testNo] |= CTErrorType.OPEN;
                                       }
                                    }
                                    break;
                                 }
                              case CTNetDrive.MAXIMUM:
                                 {
                                    // FAULT: Pin read 1 when it could not write
                                    if (readerNorIsDriven || writerIsDriven)
                                    {
                                       coupleNetInfo.Error |= CTErrorType.DRIVE;
                                       coupleNetInfo.ErrorTests[testNo] |= CTErrorType.DRIVE;
                                    }
                                    else if (driving)
                                    {
                                       // A 1 read on a pull-up net whose data has NetIdle set
                                       // becomes a PULL error when no JTAG pin wrote in this test,
                                       // and the pin moves on to the next test.
                                       if (actualAccessedNet.Float == FloatValue.PullUp && coupleNetInfo.NetIdle)
                                       {
                                          bool markingPull = MarkPullErrorIfNoPinsWritten(coupleNetInfo, testNo);
                                          if (markingPull)
                                          {
                                             continue;
                                          }
                                       }
                                       // Otherwise, an output-ready pin that wrote in the first
                                       // subtest gets SHORT. A read that also held a non-1, or an
                                       // AC pin with a 0,0,1,1 read, gets OPEN, and anything else
                                       // gets DRIVE.
                                       if (pin.IsOutputReady && pinInfo.Write[testNo * 4] != CTValue.FLOAT_VALUE)
                                       {
                                          coupleNetInfo.Error |= CTErrorType.SHORT;
                                          coupleNetInfo.ErrorTests[testNo] |= CTErrorType.SHORT;
                                       }
                                       else if (nonFloater || driving && pin.IsAcPin && driveEarly)
                                       {
                                          coupleNetInfo.Error |= CTErrorType.OPEN;
                                          coupleNetInfo.ErrorTests[testNo] |= CTErrorType.OPEN;
                                       }
                                       else
                                       {
                                          coupleNetInfo.Error |= CTErrorType.DRIVE;
                                          coupleNetInfo.ErrorTests[testNo] |= CTErrorType.DRIVE;
                                       }
                                    }
                                    break;
                                 }
                              case CTNetDrive.MINIMUM:
                                 {
                                    // FAULT: Pin read 0 when it could not write
                                    if (writerIsDriven || readerNorIsDriven)
                                    {
                                       coupleNetInfo.Error |= CTErrorType.DRIVE;
                                       coupleNetInfo.ErrorTests[testNo] |= CTErrorType.DRIVE;
                                    }
                                    else if (nonFloater)
                                    {
                                       if (actualAccessedNet.Float == FloatValue.PullDown && coupleNetInfo.NetIdle)
                                       {
                                          bool markingPull = MarkPullErrorIfNoPinsWritten(coupleNetInfo, testNo);
                                          if (markingPull)
                                          {
                                             continue;
                                          }
                                       }
                                       if (pin.IsOutputReady && pinInfo.Write[testNo * 4] != CTValue.FLOAT_VALUE)
                                       {
                                          coupleNetInfo.Error |= CTErrorType.SHORT;
                                          coupleNetInfo.ErrorTests[testNo] |= CTErrorType.SHORT;
                                       }
                                       else if (driving || (pin.IsAcPin && driveEarly))
                                       {
                                          coupleNetInfo.Error |= CTErrorType.OPEN;
                                          coupleNetInfo.ErrorTests[testNo] |= CTErrorType.OPEN;
                                       }
                                       else
                                       {
                                          coupleNetInfo.Error |= CTErrorType.DRIVE;
                                          coupleNetInfo.ErrorTests[testNo] |= CTErrorType.DRIVE;
                                       }
                                    }
                                    break;
                                 }
                              default:
                                 break;
                           }
                        }
                     }
                  }
               }
            }
         }

         m_core.CheckAbort();
         // Classification runs only after every net's error bits are complete, because the short
         // searches compare each net with the data of the other nets.
         AnalyseFaults(errors);
         m_core.CheckAbort();
         // Merging runs after classification so that short errors found on different nets can be
         // linked through their ShortNets.
         CombineShorts(errors);

         // Dot6 analysis changed the instruction and timing setup, so it is put back to Dot1
         // afterwards.
         if (m_mode == CTMode.Dot6)
         {
            m_core.SetupInstructionsAndScanTiming(CTMode.Dot1);
         }
      }
   }
}
